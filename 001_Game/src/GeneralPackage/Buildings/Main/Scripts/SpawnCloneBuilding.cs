/*
 * Spawns clones of one target type from a placed building while the game is in Play mode. Init
 * builds the player spawn data through the clone factory, gathers the capsule building states of
 * the same type and gates spawning on all of them being unlocked. The spawn logic also gets the
 * asset's unlock condition and the maximum clone count from the general settings. Every buff
 * addition reapplies the active clone buff, and Clear undoes the subscription and clears the
 * logic.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    using System.Collections.Generic;
    using System.Linq;
    using Game.Scripts.Buffs;
    using Game.Scripts.Buildings;
    using Game.Scripts.Clone;
    using Game.Scripts.Upgrades;
    using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
    using GeneralPackage.Scripts.Common;
    using GeneralPackage.Scripts.Rewards;
    using MapManagerPackage.Scripts.Conditions;
    using UnityEngine;

    public class SpawnCloneBuilding : Building<SpawnCloneBuildingState>
    {
        [SerializeField]
        private Transform _spawnPoint;

        [SerializeField]
        private ParticleSystem _spawnEffect;

        [SerializeField]
        private GunMorpherSequence _spawnEffectSequence;

        private SpawnCloneBuildingAsset _spawnCloneBuildingAsset;

        private SpawnCloneLogic _spawnCloneLogic;

        private PlayerSpawnCloneData _spawnCloneData;

        private SpawnCloneBuildingAsset SpawnCloneBuildingAsset => _spawnCloneBuildingAsset;

        private PlayerSpawnCloneData SpawnCloneData => _spawnCloneData;

        /// <summary>
        /// Spawns the clones of its type, for free, up to the settings' count of them, once its
        /// condition holds and every capsule of its type is unlocked.
        /// </summary>
        protected override void OnInit()
        {
            _spawnCloneBuildingAsset = (SpawnCloneBuildingAsset)Asset;
            _spawnCloneData = CloneFactory.CreatePlayerSpawnCloneData(SpawnCloneBuildingAsset.Prefab, SpawnCloneBuildingAsset.CloneSide,
                SpawnCloneBuildingAsset.CloneTargetType, _spawnPoint, _spawnEffect, SpawnCloneBuildingAsset.SpawnInterval,
                SpawnCloneBuildingAsset.FirstSpawnInterval);

            // The list is taken once, at init; capsules of this type that appear later are not
            // part of the gate.
            List<IGetUnlocked> capsules = CloneBuffController.Instance.CapsuleBuildings
                .Where(capsule => capsule.CloneTargetType == SpawnCloneBuildingAsset.CloneTargetType)
                .Select(capsule => (IGetUnlocked)capsule.State).ToList();
            // TrueForAll on an empty list returns true, so with no capsules of this type the gate
            // is open.
            System.Func<bool> canStartSpawn = () => capsules.TrueForAll(capsule => capsule.GetIsUnlocked);

            _spawnCloneLogic = new SpawnCloneLogic();
            // The same gate is passed for both predicate slots.
            _spawnCloneLogic.Init(SpawnCloneData, SpawnCloneBuildingAsset.UnlockSpawnConditionData, _spawnEffectSequence,
                canStartSpawn, canStartSpawn, null, null, true,
                GeneralSettings.Instance.GetMaxCloneCount(SpawnCloneBuildingAsset.CloneTargetType));

            BuffController.Instance.OnBuffAdded += OnBuffAdded;
            // Called once by hand so that a clone buff already active before the subscription is
            // applied at once; the argument is not read.
            OnBuffAdded(null);
        }

        private void OnBuffAdded(BuffAsset buffAsset)
        {
            // The added buff itself is ignored; the controller's active clone buff is looked up,
            // and if there is none the spawn logic keeps its current buff.
            if (BuffController.Instance.TryGetActiveCloneBuffAsset(out var cloneBuffAsset))
                SetBuffAsset(cloneBuffAsset);
        }

        private void Update()
        {
            // Spawn timers only run for a placed building in Play mode, so they pause outside it.
            if (State.IsPlaced == false || GameModeManager.Mode != GameMode.Play)
                return;

            _spawnCloneLogic.DoUpdate(Time.deltaTime);
        }

        protected override void OnBuildingComplete()
        {
            base.OnBuildingComplete();
        }

        public void SetBuffAsset(CloneBuffAsset cloneBuffAsset)
        {
            _spawnCloneLogic.SetBuffAsset(cloneBuffAsset);
        }

        protected override void Clear()
        {
            // Unsubscribing stops the controller from calling into a cleared building.
            BuffController.Instance.OnBuffAdded -= OnBuffAdded;
            // The logic is null if Clear runs before OnInit.
            _spawnCloneLogic?.Clear();
            base.Clear();
        }
    }
}
