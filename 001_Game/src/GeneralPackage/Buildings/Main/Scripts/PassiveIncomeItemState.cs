using System;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Serializable save record of the income value currently reached.
    /// </summary>
    [Serializable]
    public class PassiveIncomeItemState : ISaveState
    {
        public double CurrentIncome;
    }
}
