/*
 * Saved reload seconds left and current health of the building's mining object.
 */
using System;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [Serializable]
    public class MiningObjectBuildingState : BuildingState
    {
        public float ReloadTime;
        public float CurrentMiningObjectHp;
    }
}
