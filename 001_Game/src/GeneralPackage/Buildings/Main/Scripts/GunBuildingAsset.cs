using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [CreateAssetMenu(fileName = "GunBuildingAsset", menuName = "Game/Buildings/GunBuildingAsset")]
    public class GunBuildingAsset : BuildingAsset
    {
        public ItemInstance ShotCost;
        /// <summary>
        /// Reload duration; it is also the upper limit passed to the timer.
        /// </summary>
        public long ReloadTime;
        public float StartShotTime;
        public float AoeEffectDelay;
        public float ShotAfterEffectDelay;
        
        [Space, SerializeReference]
        public ConditionData UnlockGeneralCostConditionData;
        
        /// <summary>
        /// Cost charged when a shot starts; its count also scales damage.
        /// </summary>
        public ItemInstance StartShotCost;

        /// <summary>
        /// Share of an enemy's max HP a shot deals, in hundredths of a percent per start-shot item.
        /// </summary>
        public float AutoAttackPercent;
    }
}
