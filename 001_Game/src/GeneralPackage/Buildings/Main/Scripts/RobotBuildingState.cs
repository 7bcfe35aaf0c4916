/*
 * Save state for robot buildings, adding nothing to the base building state.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using System;

    [Serializable]
    public class RobotBuildingState : BuildingState
    {
    }
}
