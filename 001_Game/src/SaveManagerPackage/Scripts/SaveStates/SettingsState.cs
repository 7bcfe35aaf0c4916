/*
 * Saved switches for whether music and sound are turned on.
 */
using System;

namespace SaveManagerPackage.Scripts.SaveStates
{
    [Serializable]
    public class SettingsState : ISaveState
    {
        public bool IsMusicActive;
        public bool IsSoundActive;
    }
}
