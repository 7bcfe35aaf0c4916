namespace GeneralPackage.Buildings.Main.Scripts
{
    using Game.Scripts.Buffs;
    using Game.Scripts.Clone;
    using Game.Scripts.Upgrades;
    using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
    using GeneralPackage.Scripts.Common;
    using GeneralPackage.Scripts.Rewards;
    using MapManagerPackage.Scripts.Conditions;
    using UnityEngine;

    /// <summary>
    /// Barracks that spawns clones on a timer, with a longer or shorter first wait.
    /// </summary>
    public class SpawnCloneBuilding : Building<SpawnCloneBuildingState>
    {
        [SerializeField]
        private Transform _spawnPoint;

        [SerializeField]
        private ParticleSystem _spawnEffect;

        /// <summary>
        /// Effect sequence played with the particle effect when a clone spawns.
        /// </summary>
        [SerializeField]
        private GunMorpherSequence _spawnEffectSequence;

        private SpawnCloneBuildingAsset _spawnCloneBuildingAsset;

        private SpawnCloneLogic _spawnCloneLogic;

        /// <summary>
        /// Player-side spawn data passed to the spawn logic for each clone.
        /// </summary>
        private PlayerSpawnCloneData _spawnCloneData;

        private SpawnCloneBuildingAsset SpawnCloneBuildingAsset => _spawnCloneBuildingAsset;

        private PlayerSpawnCloneData SpawnCloneData => _spawnCloneData;

        protected override void OnInit()
        {
        }

        /// <summary>
        /// Reacts to added buffs so later clones spawn with the new effect.
        /// </summary>
        private void OnBuffAdded(BuffAsset buffAsset)
        {
        }

        private void Update()
        {
        }

        /// <summary>
        /// Spawning begins only once construction is done.
        /// </summary>
        protected override void OnBuildingComplete()
        {
        }

        /// <summary>
        /// Clone buff given from outside, applied to clones spawned afterwards.
        /// </summary>
        public void SetBuffAsset(CloneBuffAsset cloneBuffAsset)
        {
        }

        protected override void Clear()
        {
        }
    }
}
