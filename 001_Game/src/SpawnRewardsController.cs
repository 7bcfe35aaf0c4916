/*
 * Spawns pickup rewards at fixed points once a quest condition holds. When that condition fires, a
 * random-delay timer starts, and its end calls OnWaitTrySpawnEnd. That method draws a weighted
 * reward, takes the first free point, creates the pickup through the factory and wraps it in a
 * holder that occupies the point. Holders are updated every frame, and when one ends it is removed
 * and its pickup destroyed. A failed spawn retries after one second, while a success waits a new
 * random delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Common.WeightRandom;
using GeneralPackage.Scripts.Controllers;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Rewards;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

public class SpawnRewardsController : Singleton<SpawnRewardsController>
{
    [SerializeField] private SpawnRewardPoints _rewardPoints;
    /// <summary>
    /// Comes from the same quest as the condition subscriber and supplies the delays, weights and
    /// each holder's relevance time.
    /// </summary>
    private SpawnRewardsData _rewardsDatas;
    /// <summary>
    /// Live holders; each occupies one reward point until it ends and is removed.
    /// </summary>
    private LinkedList<SpawnRewardHolder> _holders = new LinkedList<SpawnRewardHolder>();
    /// <summary>
    /// Null until the condition first fires, so Update runs no timer before then.
    /// </summary>
    private WaitTimeLogic _trySpawnWaitTimeLogic;
    private ConditionSubscriber _activateConditionSubscriber;

    public void Init()
    {
        CreateSpawnRewardPoints();
        
        TryFindDatas();
    }
    
    private void Update()
    {
        float deltaTime = Time.deltaTime;
        
        _trySpawnWaitTimeLogic?.DoUpdate(deltaTime);
        
        UpdateHolders(deltaTime);
    }
    
    private void OnDestroy()
    {
        // Ends every live holder so none keeps running after the controller is gone.
        // A copy, because an ending holder removes itself from the list.
        foreach (SpawnRewardHolder holder in _holders.ToList())
        {
            holder.End();
        }

        _activateConditionSubscriber?.Clear();
    }

    private void CreateSpawnRewardPoints()
    {
        _rewardPoints.Init();
    }

    /// <summary>
    /// Takes the first quest (arena map) that has an "available_ad_box" condition subscriber; later
    /// quests are not checked, and with no match nothing is ever scheduled.
    /// </summary>
    private void TryFindDatas()
    {
        List<QuestAsset> questAssets = ConfigsController.Instance.UnlocalizedProject.QuestAssets;
        
        foreach (QuestAsset questAsset in questAssets)
        {
            if (ConditionManager.TryGetConditionSubscriber("available_ad_box", questAsset.Id, out var conditionSubscriber))
            {
                _activateConditionSubscriber = conditionSubscriber;
                _rewardsDatas = questAsset.SpawnRewardsDatas;
                break;
            }
        }
        
        // The condition's first firing starts the spawn timer with a random delay; it fires again
        // on every condition update (each coin change) while it holds, which leaves the timer be.
        _activateConditionSubscriber?.AddAction(() =>
        {
            if (_trySpawnWaitTimeLogic != null)
                return;
            float timeToWait = UnityEngine.Random.Range(_rewardsDatas.minDelayTimeToSpawn, _rewardsDatas.maxDelayTimeToSpawn);
            _trySpawnWaitTimeLogic = new WaitTimeLogic(timeToWait, OnWaitTrySpawnEnd);
            _holders = new LinkedList<SpawnRewardHolder>();
        });
        _activateConditionSubscriber?.Subscribe();
    }

    private void UpdateHolders(float deltaTime)
    {
        // A copy, because a holder whose time runs out removes itself from the list.
        foreach (SpawnRewardHolder holder in _holders.ToList())
        {
            holder.DoUpdate(deltaTime);
        }
    }

    private bool TrySpawnReward()
    {
        SpawnRewardData spawnRewardData = TryGetRandomReward();
        
        if (spawnRewardData == null)
        {
            return false;
        }

        Transform dummy = GetFreeDummy();

        // Every point is taken by a live holder.
        if (!dummy)
        {
            return false;
        }
        
        AbstractPickUpItem pickUpItem = CreatePickUpItem(spawnRewardData, dummy);
        
        if (!pickUpItem)
        {
            return false;
        }
        
        // The holder gets the relevance time from the datas and OnHolderEnd as its end callback.
        SpawnRewardHolder holder = CreateSpawnRewardHolder(pickUpItem, spawnRewardData.RewardData, dummy);
        
        // Listed before Start, so the point already counts as taken while the holder runs.
        _holders.AddLast(holder);
        
        holder.Start();
        
        return true;
    }

    private void OnWaitTrySpawnEnd()
    {
        if (!TrySpawnReward())
        {
            // Any failure, whether no reward was drawn, no point was free or no item was created,
            // retries after 1 second.
            _trySpawnWaitTimeLogic.Start(1);
            return;
        }

        // A success waits a fresh random delay; for example, min 20 and max 40 give any float from
        // 20 to 40, both ends included.
        float timeToWait = UnityEngine.Random.Range(_rewardsDatas.minDelayTimeToSpawn, _rewardsDatas.maxDelayTimeToSpawn);
        _trySpawnWaitTimeLogic.Start(timeToWait);
    }

    private SpawnRewardData TryGetRandomReward()
    {
        WeightRandom<SpawnRewardData> weightRandom = new WeightRandom<SpawnRewardData>();
        // Each data weighs by its GetWeight; an empty list draws nothing and the caller retries.
        weightRandom.AddElementsRange(_rewardsDatas.spawnRewardDatas, data => data.GetWeight);

        SpawnRewardData[] randomElements = weightRandom.GetRandomElements(1);
        
        return randomElements.Length > 0 ? randomElements[0] : null;
    }

    private SpawnRewardHolder CreateSpawnRewardHolder(AbstractPickUpItem pickUpItem, RewardData rewardData, Transform dummy)
    {
        return new SpawnRewardHolder(pickUpItem, rewardData, dummy, _rewardsDatas.timeRelevant, OnHolderEnd);
    }

    private AbstractPickUpItem CreatePickUpItem(SpawnRewardData spawnRewardData, Transform point)
    {
        // The factory places the prefab at the point's position and rotation and hands it the
        // reward data.
        return PickUpItemFactory.CreateItem(spawnRewardData.PickUpItemPrefab, point.position, point.rotation, spawnRewardData.RewardData);
    }

    /// <summary>
    /// Returns the first free point in list order.
    /// </summary>
    private Transform GetFreeDummy()
    {
        foreach (Transform dummy in _rewardPoints.Points)
        {
            if (IsDummyFree(dummy))
            {
                return dummy;
            }
        }

        return null;
    }

    private bool IsDummyFree(Transform dummy)
    {
        // With no holders, every point is free.
        return _holders.All(i => i.Point != dummy);
    }

    private bool IsRewardFree(RewardData rewardData)
    {
        return _holders.All(i => i.RewardData != rewardData);
    }

    private void OnHolderEnd(SpawnRewardHolder holder)
    {
        // Removes the holder, freeing its point, then destroys the pickup's game object.
        _holders.Remove(holder);
        
        Destroy(holder.Item.gameObject);
    }
}
