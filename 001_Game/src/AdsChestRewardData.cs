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
}
