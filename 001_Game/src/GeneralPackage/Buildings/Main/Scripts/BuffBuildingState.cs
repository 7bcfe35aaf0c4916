using System;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// State of <see cref="BuffBuilding"/>.
    /// </summary>
    [Serializable]
    public class BuffBuildingState : BuildingState
    {
    }
}
