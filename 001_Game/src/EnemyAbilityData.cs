using System;
using System.Collections.Generic;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

[Serializable]
public abstract class EnemyAbilityData
{
    /// <summary>
    /// SerializeReference lets the conditions list hold mixed ConditionData subclasses.
    /// </summary>
    public float Weight;
    [SerializeReference] public List<ConditionData> ActiveConditions;

    /// <summary>
    /// Each subclass reports its own kind through this property.
    /// </summary>
    public abstract EnemyAbilityDataType Type { get; }
}
