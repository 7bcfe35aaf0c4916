/*
 * A saved map from a pick-up item's save id to its state. TryGetOrCreateNew returns the stored
 * state or adds a new one, so repeated calls with one id share one object.
 */
using System;
using System.Collections.Generic;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    [Serializable]
    public class PickUpItemsState : ISaveState
    {
        public Dictionary<string, PickUpItemState> PickUpItemStates = new Dictionary<string, PickUpItemState>();
        
        public PickUpItemState TryGetOrCreateNew(string id)
        {
            if (PickUpItemStates.TryGetValue(id, out var result))
            {
                return result;
            }
            
            result = new PickUpItemState(id);
            PickUpItemStates.Add(id, result);
            return result;
        }
    }
}
