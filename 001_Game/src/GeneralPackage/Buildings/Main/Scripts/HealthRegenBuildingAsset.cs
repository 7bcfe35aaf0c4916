/*
 * Editor-created asset holding the base regen data that the health regen building hands to its
 * regen logic.
 */
using Game.Scripts.Clone;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [CreateAssetMenu(fileName = "HealthRegenBuildingAsset", menuName = "Game/Buildings/HealthRegenBuildingAsset")]
    public class HealthRegenBuildingAsset : BuildingAsset
    {
        public RegenData BaseRegenData;
    }
}
