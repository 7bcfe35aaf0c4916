/*
 * Data for a clone buff building: the buff it sells, and the wait that restarts after each
 * automatic buy.
 */
using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [CreateAssetMenu(fileName = "CloneBuffBuildingAsset", menuName = "Game/Buildings/CloneBuffBuildingAsset")]
    public class CloneBuffBuildingAsset : BuildingAsset
    {
        [Header("CloneBuffBuildingAsset")]
        public CloneBuffAsset BuffAsset;
        public float StartBuffTime;
    }
}
