/*
 * Saved clone buff building state, adding a lock flag set from player presence.
 */
using System;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [Serializable]
    public class CloneBuffBuildingState : BuildingState
    {
        public bool Locked;
    }
}
