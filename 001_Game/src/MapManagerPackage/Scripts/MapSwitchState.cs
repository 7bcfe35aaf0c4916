/*
 * Saved state holding the current scene as a string.
 */
using System;
using SaveManagerPackage.Scripts.SaveStates;

namespace MapManagerPackage.Scripts
{
    [Serializable]
    public class MapSwitchState : ISaveState
    {
        public string CurrentScene;
    }
}
