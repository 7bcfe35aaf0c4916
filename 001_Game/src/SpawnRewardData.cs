/*
 * One weighted reward option: the pickup prefab to spawn and the reward it grants, with Weight
 * exposed for weighted random picks.
 */
using System;
using GeneralPackage.Items.Scripts.PickUpItems;
using GeneralPackage.Scripts.Common.Pool;
using GeneralPackage.Scripts.Rewards;
using GeneralPackage.Scripts.Common.Utils;

using UnityEngine;

[Serializable]
public class SpawnRewardData : IGetWeight
{
    public float Weight;
    public AbstractPickUpItem PickUpItemPrefab;

    [SerializeReference] public RewardData RewardData;
    public float GetWeight => Weight;
}
