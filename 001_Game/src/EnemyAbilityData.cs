/*
 * Abstract serializable base holding a weight, a polymorphic ConditionData list, and each
 * subclass's reported type.
 */
using System;
using System.Collections.Generic;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

[Serializable]
public abstract class EnemyAbilityData
{
    public float Weight;
    [SerializeReference] public List<ConditionData> ActiveConditions;

    public abstract EnemyAbilityDataType Type { get; }
}
