/*
 * A serializable record that pairs an unlock condition with the value of type T it unlocks, both
 * stored by reference.
 */
using System;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace Game.Scripts.Upgrades
{
    [Serializable]
    public class UnlockData<T> : Clone.IUnlockConditionDataHolder
    {
        [SerializeReference] public ConditionData UnlockConditionData;
        [SerializeReference] public T New;

        public ConditionData GetUnlockConditionData() => UnlockConditionData;
    }
}
