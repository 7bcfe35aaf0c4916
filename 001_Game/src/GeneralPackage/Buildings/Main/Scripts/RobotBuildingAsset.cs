/*
 * Asset data for robot buildings: the buff they sell and the start time given to the buy logic.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using Game.Scripts.Buffs;
    using UnityEngine;

    [CreateAssetMenu(fileName = "RobotBuildingAsset", menuName = "Game/Buildings/RobotBuildingAsset")]
    public class RobotBuildingAsset : BuildingAsset
    {
        public RobotBuffAsset BuffAsset;

        public float StartBuffTime;
    }
}
