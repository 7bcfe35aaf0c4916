/*
 * Saved set of completed mining object keys; duplicate keys are stored once.
 */
using System;
using System.Collections.Generic;

namespace SaveManagerPackage.Scripts.SaveStates
{
    [Serializable]
    public class MiningObjectsState : ISaveState
    {
        public HashSet<string> CompletedMiningObjects;
    }
}
