/*
 * Saved state of the health regen building, with nothing beyond the base state.
 */
using System;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [Serializable]
    public class HealthRegenBuildingState : BuildingState
    {
    }
}
