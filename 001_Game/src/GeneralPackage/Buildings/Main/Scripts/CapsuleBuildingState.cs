/*
 * Saved capsule state; the view reads its unlock flag through IGetUnlocked.
 */
using System;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [Serializable]
    public class CapsuleBuildingState : BuildingState, IGetUnlocked
    {
        public bool IsUnlocked;
        
        public bool GetIsUnlocked => IsUnlocked;
    }
}
