using System;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Serializable so it can be saved; all data comes from BuildingState.
    /// </summary>
    [Serializable]
    public class SpawnCloneByTriggerBuildingState : BuildingState
    {
    }
}
