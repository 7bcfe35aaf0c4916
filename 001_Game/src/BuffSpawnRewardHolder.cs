/*
 * A spawned reward holder that also ends once the player gains this reward's buff. The constructor
 * subscribes to the buff controller's buff-added event, each added buff sets the flag that NeedEnd
 * reports, and Clear unsubscribes before the base class clears the pickup.
 */
using System;
using System.Linq;
using Game.Scripts.Buffs;

using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

public class BuffSpawnRewardHolder : SpawnRewardHolder
{
    private GiveBuffRewardData _giveBuffRewardData;
    private bool _needEnd;

    public BuffSpawnRewardHolder(AbstractPickUpItem pickUpItem, GiveBuffRewardData rewardData, Transform point,
        float lifeTime, Action<SpawnRewardHolder> onEnd) : base(pickUpItem, rewardData, point, lifeTime, onEnd)
    {
        _giveBuffRewardData = rewardData;
        // The subscription lasts for the holder's whole life, so Clear has to run to remove it.
        BuffController.Instance.OnBuffAdded += OnBuffAdded;
    }

    public override void Clear()
    {
        BuffController.Instance.OnBuffAdded -= OnBuffAdded;
        base.Clear();
    }

    protected override bool NeedEnd() => _needEnd;

    private void OnBuffAdded(BuffAsset buffAsset)
    {
        // Ends only when the added buff's Id matches this reward's buff; any other buff resets the
        // flag to false.
        _needEnd = _giveBuffRewardData.BuffAsset != null && buffAsset.Id == _giveBuffRewardData.BuffAsset.Id;
    }
}
