using System;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

[Serializable]
public class AdsChestRewardData
{
    /// <summary>
    /// SerializeReference lets the field hold any ConditionData subclass.
    /// </summary>
    [SerializeReference] public ConditionData Condition;
    public int Value;
    /// <summary>
    /// Scales the offered reward, e.g. 1.5 turns 10 gems into 15.
    /// </summary>
    public float multiplierReward = 1;
    /// <summary>
    /// Weight of this data in the random pick of the chest's reward.
    /// </summary>
    public float chanceReverse = 1;
}
