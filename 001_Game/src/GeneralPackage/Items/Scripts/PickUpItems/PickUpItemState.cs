/*
 * Save record for one pickup: its Id, which the second constructor sets, and whether it has been
 * collected.
 */
using System;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    [Serializable]
    public class PickUpItemState : ISaveState
    {
        public string Id;
        public bool IsCollected;

        public PickUpItemState()
        {
        }

        public PickUpItemState(string id)
        {
            Id = id;
    }
}
}
