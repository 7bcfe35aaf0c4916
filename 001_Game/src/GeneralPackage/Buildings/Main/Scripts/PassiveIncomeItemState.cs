using System;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Serializable save record of the income value currently reached, the amount waiting in the
    /// holder and the state of its collect trigger.
    /// </summary>
    [Serializable]
    public class PassiveIncomeItemState : ISaveState
    {
        public double CurrentIncome;
        /// <summary>
        /// Amount accumulated since the last collection, before the collect multiplier.
        /// </summary>
        public float LastResourceHolderCount;
        public CollectMultiplierType CollectMultiplierType = CollectMultiplierType.One;
        public bool IsShowIncomeTrigger;
        public bool IsShowMaxInfo;
        /// <summary>
        /// How far ahead the show-trigger timer starts, in seconds.
        /// </summary>
        public float StartSecondsBeforeTrigger;
    }
}
