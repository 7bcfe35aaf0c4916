/*
 * Saved map from an id to its passive income item state, with a lookup that creates and stores an
 * entry for any id not yet present.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using System;
    using System.Collections.Generic;
    using SaveManagerPackage.Scripts.SaveStates;

    [Serializable]
    public class PassiveIncomeState : ISaveState
    {
        public Dictionary<string, PassiveIncomeItemState> PassiveIncomeStates = new Dictionary<string, PassiveIncomeItemState>();

        public PassiveIncomeItemState TryGetOrCreateNew(string id)
        {
            // The public field can be set to null from outside, so the dictionary is rebuilt
            // before use; a null id still throws from TryGetValue.
            PassiveIncomeStates ??= new Dictionary<string, PassiveIncomeItemState>();

            if (!PassiveIncomeStates.TryGetValue(id, out var state))
            {
                state = new PassiveIncomeItemState();
                PassiveIncomeStates.Add(id, state);
            }

            return state;
        }
    }
}
