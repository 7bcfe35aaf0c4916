/*
 * Editor-made data asset holding the settings a trigger-driven clone spawner reads: which clone to
 * make and for which side, how often, and what a spawn costs before and after the unlock
 * condition.
 */
using Game.Scripts.Clone;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    [CreateAssetMenu(fileName = "SpawnCloneByTriggerBuildingAsset",
        menuName = "Game/Buildings/SpawnCloneByTriggerBuildingAsset")]
    public class SpawnCloneByTriggerBuildingAsset : BuildingAsset
    {
        public ItemInstance SpawnCost;
        public Clone Prefab;
        public float SpawnInterval;
        public CloneSide CloneSide;
        public CloneTargetType CloneTargetType;
        [Space, SerializeReference] public ConditionData UnlockGeneralCostConditionData;
        public ItemInstance StartSpawnCost;
    }
}
