using System;
using System.Collections.Generic;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

/// <summary>
/// Timed reward pickups of one arena: which rewards may spawn, how long to wait between spawns
/// and how long each pickup stays.
/// </summary>
[Serializable]
public class SpawnRewardsData
{
    public float minDelayTimeToSpawn;
    public float maxDelayTimeToSpawn;

    /// <summary>
    /// Seconds a spawned pickup stays before it is removed.
    /// </summary>
    public float timeRelevant;

    public List<SpawnRewardData> spawnRewardDatas;

    /// <summary>
    /// Once these hold, the pickups start to spawn: the quest's "available_ad_box" condition.
    /// </summary>
    [SerializeReference] public List<ConditionData> AvailableConditions;
}
