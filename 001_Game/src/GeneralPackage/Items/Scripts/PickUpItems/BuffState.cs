using System;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    /// <summary>
    /// Serializable save record of an active buff: when it ends and how strong it is.
    /// </summary>
    [Serializable]
    public class BuffState : ISaveState
    {
        public long EndTime;

        public float Value;
    }
}
