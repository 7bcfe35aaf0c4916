/*
 * Asset data for clone spawners: the clone prefab, side and target type, the regular and first
 * spawn intervals, and the condition for spawning to start.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using Game.Scripts.Clone;
    using MapManagerPackage.Scripts.Conditions;
    using UnityEngine;

    [CreateAssetMenu(fileName = "SpawnCloneBuildingAsset", menuName = "Game/Buildings/SpawnCloneBuildingAsset")]
    public class SpawnCloneBuildingAsset : BuildingAsset
    {
        public Clone Prefab;

        public float SpawnInterval;

        public CloneSide CloneSide;

        public CloneTargetType CloneTargetType;

        /// <summary>
        /// SerializeReference lets this field hold any ConditionData subclass picked in the asset.
        /// </summary>
        [SerializeReference]
        public ConditionData UnlockSpawnConditionData;

        public float FirstSpawnInterval;
    }
}
