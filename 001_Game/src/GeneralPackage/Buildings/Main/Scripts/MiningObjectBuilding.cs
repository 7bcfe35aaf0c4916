using System.Linq;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Mining;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Mining object building: a damageable object whose HP persists; once it dies it reloads
    /// before it is shown again.
    /// </summary>
    public class MiningObjectBuilding : Building<MiningObjectBuildingState>
    {
        [SerializeField] private MiningObjectBuildingView _view;
        [SerializeField] private MiningObject _miningObject;
        
        private MiningObjectBuildingAsset _miningObjectBuildingAsset;
        private GetProgressHolder _reloadProgressHolder;
        private StartBaseInfoLogic _startBaseInfoLogic;

        private MiningObjectBuildingAsset MiningObjectBuildingAsset => _miningObjectBuildingAsset;
        private bool CanShowMiningObject => State.CurrentMiningObjectHp > 0;
        private bool IsDuringReload => State.ReloadTime > 0;

        protected override void OnInit()
        {
            _miningObjectBuildingAsset = AssetRepository.GetBuildingAssetByIndex<MiningObjectBuildingAsset>(
                BuildingData.AssetId,
                MapSaveData.SelectedVariantIndex);
            // Offline time is subtracted from the reload, then clamped at 0 so the reload cannot
            // go negative.
            State.ReloadTime -= SaveSystem.LoadSessionTimeDiff();
            State.ReloadTime = Mathf.Max(0, State.ReloadTime);
            _reloadProgressHolder = new GetProgressHolder(GetReloadProgress);
            var cloneTimeSpeedMultiplier =
                TimeVariantManager
                    .GetRuntimeByNameDucksId<CloneTimeVariantDuckRaidDataVersions,
                        CloneTimeVariantRuntimeSpeedMultiplier>
                        (TimeVariantDuck.PropertyKey);
            var cloneTimeMiningVariantRuntimeHpMiners = TimeVariantManager
                .GetRuntimeByNameDucksId<CloneTimeVariantDuckRaidDataVersions,
                    CloneTimeVariantRuntimeHpMiners>
                    (TimeVariantDuck.HpMinersKey);
            var cloneTimeMiningVariantRuntimeHp = TimeVariantManager
                .GetRuntimeByNameDucksId<CloneTimeVariantDuckRaidDataVersions,
                    CloneTimeVariantRuntimeHp>
                    (TimeVariantDuck.HpKey);
            // Melee weapon ids are captured once at init; the lambda returns this same list later.
            var meleeWeaponIds = DuckCollections.WeaponDuckCollection.Items
                .Where(x => x.WeaponAsset.Type is WeaponType.Melle).Select(x => x.Id).ToList();
            _view.Init(_reloadProgressHolder);
            _startBaseInfoLogic = new StartBaseInfoLogic(_view, true, MiningObjectBuildingAsset.BaseInfoIcon, string.Empty, 
                CanShowBaseInfo);
            _miningObject.Init(IndexTarget.Mining, MiningObjectBuildingAsset.Name, AssetStore.DamageableLayer,
                AssetStore.Walls, AssetStore.BaseAssetInfoStorage, () => MapManager.Instance.PoolUnit.Count,
                cloneTimeSpeedMultiplier.Speed.Current, cloneTimeMiningVariantRuntimeHpMiners.Current,
                cloneTimeMiningVariantRuntimeHp.Current, AssetStore.DoubleDataStorage, AssetStore.FloatDataStorage,
                SensoryCreate, () => BuildingData.Index, () => meleeWeaponIds);
            // Removing before adding avoids duplicate handlers when init runs again.
            _miningObject.HealthBase.OnGetDamage -= OnMiningObjectGetDamage;
            _miningObject.HealthBase.OnGetDamage += OnMiningObjectGetDamage;
            _miningObject.HealthBase.OnDie -= OnDieMiningObject;
            _miningObject.HealthBase.OnDie += OnDieMiningObject;
            // Shown at init only when saved HP is positive.
            TryShowMiningObject();
            RestartUpdate(Update);
        }

        private void Update()
        {
            if (!MapManager.Instance.GameStateManager.IsRunning())
            {
                return;
            }

            var deltaTime = Time.deltaTime;

            if (_miningObject.gameObject.activeSelf)
            {
                _miningObject.UpdateSelfState(deltaTime);
            }

            // With zero HP the reload never ticks, so a dead object stays hidden by this loop.
            if (State.CurrentMiningObjectHp <= 0)
            {
                return;
            }

            if (IsDuringReload)
            {
                // The cast to long truncates a sub-second delta to 0, so this subtraction has no
                // effect at normal frame rates.
                State.ReloadTime -= (long)deltaTime;

                // Shows the object once the reload reaches zero.
                if (!IsDuringReload)
                {
                    TryShowMiningObject();
                }
            }

            _view.UpdateView(IsDuringReload, TimeString);
            _startBaseInfoLogic.Update();
        }

        private void TryShowMiningObject()
        {
            if (!CanShowMiningObject)
            {
                return;
            }

            ShowMiningObject();
        }

        private void ShowMiningObject()
        {
            // Showing also restarts the reload to its full length.
            State.ReloadTime = MiningObjectBuildingAsset.ReloadTime;
            _miningObject.Show();
            _miningObject.HealthBase.SetCurrentHp(State.CurrentMiningObjectHp);
        }

        private void OnMiningObjectGetDamage(ITargetData from, float damage)
        {
            // Mirrors live HP into the state so it is saved.
            State.CurrentMiningObjectHp = _miningObject.HealthBase.CurrentHp;
        }

        private void OnDieMiningObject(ITargetData from)
        {
            // Death zeroes the HP and starts a full reload.
            State.CurrentMiningObjectHp = 0;
            State.ReloadTime = MiningObjectBuildingAsset.ReloadTime;
        }

        private float GetReloadProgress()
        {
            // Fraction of the reload done; for example 30 left of 120 gives 0.75. A zero asset
            // reload time gives a NaN or infinite result.
            return (1 - State.ReloadTime / (MiningObjectBuildingAsset.ReloadTime * 1f));
        }

        protected override void OnHideAll()
        {
            _miningObject.Hide();
        }

        /// <summary>
        /// Handlers are cleared before base cleanup so a cleared building gets no more damage
        /// callbacks.
        /// </summary>
        protected override void Clear()
        {
            ClearMiningObject();
            base.Clear();
        }

        private void ClearMiningObject()
        {
            _miningObject.HealthBase.OnGetDamage = null;
            _miningObject.HealthBase.OnDie = null;
        }

        private bool CanShowBaseInfo()
        {
            return HasUnlockAble || HasActiveUnlockGeneralCost;
        }
    }
}
