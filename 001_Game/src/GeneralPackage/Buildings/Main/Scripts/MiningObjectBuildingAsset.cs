/*
 * Config for the mining building: the reload seconds after its object dies, and the base info
 * icon.
 */
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [CreateAssetMenu(fileName = "MiningObjectBuildingAsset", menuName = "Game/Buildings/MiningObjectBuildingAsset")]
    public class MiningObjectBuildingAsset : BuildingAsset
    {
        public long ReloadTime;
        public Sprite BaseInfoIcon;
    }
}
