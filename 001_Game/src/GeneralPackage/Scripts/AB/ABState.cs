/*
 * Serializable save state that stores two keyword group strings, one per group.
 */
using System;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Scripts.AB
{
    [Serializable]
    public class ABState : ISaveState
    {
        public string MaxSdkKeywordABGroup;
        public string MaxSdkKeywordADGroup;
    }
}
