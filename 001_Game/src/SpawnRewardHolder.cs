/*
 * Tracks one spawned reward pickup at a point for a limited lifetime. Start subscribes to the
 * pickup's destruction and starts the timer, and DoUpdate has to be called each frame after that.
 * The owner is told through OnEnd when the lifetime runs out or the pickup is destroyed. ForceEnd
 * instead destroys the pickup and grants the reward directly.
 */
using System;
using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Rewards;

using UnityEngine;

public class SpawnRewardHolder
{
    protected AbstractPickUpItem _pickUpItem;
    
    private float _lifeTime;

    private WaitTimeLogic _waitTimeLogic;
    public RewardData RewardData { get; private set; }
    public Transform Point { get; private set; }

    public Action<SpawnRewardHolder> OnEnd;

    public AbstractPickUpItem Item => _pickUpItem;

    public SpawnRewardHolder(AbstractPickUpItem pickUpItem, RewardData rewardData, Transform point, float lifeTime,
        Action<SpawnRewardHolder> onEnd)
    {
        _pickUpItem = pickUpItem;
        RewardData = rewardData;
        Point = point;
        _lifeTime = lifeTime;
        OnEnd = onEnd;
    }

    /// <summary>
    /// Starts the lifetime; the holder ends when it runs out or when its pickup is destroyed.
    /// </summary>
    public void Start()
    {
        // The subscription is made here rather than in the constructor, so a holder that is never
        // started does not react when its pickup is destroyed.
        _pickUpItem.OnDestroy += OnPickUpItemDestroy;
        _waitTimeLogic = new WaitTimeLogic(_lifeTime, OnLifeTimeEnd);
    }

    /// <summary>
    /// Throws if called before Start, since the timer is created there.
    /// </summary>
    public void DoUpdate(float deltaTime)
    {
        _waitTimeLogic.DoUpdate(deltaTime);
    }

    protected virtual bool NeedEnd() => false;

    public void End()
    {
        Clear();
        DoUpdate(_lifeTime);
    }

    public void ForceEnd()
    {
        Clear();
        RewardData.GiveReward();
    }


    public virtual void Clear()
    {
        UnityEngine.Object.Destroy(_pickUpItem.gameObject);
    }

    private void OnLifeTimeEnd()
    {
        OnEnd?.Invoke(this);
    }

    private void OnPickUpItemDestroy(AbstractPickUpItem pickUpItem)
    {
        Clear();
        OnEnd?.Invoke(this);
    }
}
