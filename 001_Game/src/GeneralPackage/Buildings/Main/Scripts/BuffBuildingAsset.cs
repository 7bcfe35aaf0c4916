/*
 * Asset of a buff building: the buff it sells and the delay before buying restarts.
 */
using Game.Scripts.Buffs;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [CreateAssetMenu(fileName = "BuffBuildingAsset", menuName = "Game/Buildings/BuffBuildingAsset")]
    public class BuffBuildingAsset : BuildingAsset
    {
        public BuffAsset BuffAsset;
        public float StartBuffTime;
    }
}
