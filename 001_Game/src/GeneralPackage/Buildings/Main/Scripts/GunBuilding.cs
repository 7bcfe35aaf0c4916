using System;
using System.Collections;
using System.Collections.Generic;
using Game.Scripts.Clone;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.UI;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Gun building: after each reload it fires an area attack at every pooled enemy, charging the
    /// start-shot cost when the wallet allows, and offers an ad to skip the wait.
    /// </summary>
    public class GunBuilding : Building<GunBuildingState>
    {
        [SerializeField] private PlayerChecker _playerChecker;
        [SerializeField] private GunBuildingView _gunBuildingView;
        [SerializeField] private GunMorpherSequence _gunMorpherSequence;
        [SerializeField] private List<GameObject> _hideObjectsDuringShoot;
        
        [Header("Ads")]
        [SerializeField] private PlayerChecker _adsPlayerChecker;
        [SerializeField] private Transform _dummyAdsButton;
        
        private GunBuildingAsset _gunBuildingAsset;

        private WaitTimeLogic _startShotLogic;
        private ChangeCostLogic _changeCostLogic;
        private AdsButtonLogic _adsButtonLogic;
        private StartBaseInfoLogic _startBaseInfoLogic;

        private GunBuildingAsset GunBuildingAsset => _gunBuildingAsset;

        /// <summary>
        /// Shots and the per-frame update pause while the scaling flag is set in the game state.
        /// </summary>
        private bool CanShot => !MapManager.Instance.GameStateManager.GetVariable<bool>(VariableTypes.IsScaling);

        protected override void OnInit()
        {
            _gunBuildingAsset = AssetRepository.GetBuildingAssetByIndex<GunBuildingAsset>(BuildingData.AssetId,
                MapSaveData.SelectedVariantIndex);
            // Subtracts the time spent away since the last session, so a reload keeps counting
            // while the game is closed; the result is not clamped here.
            State.ReloadTime -= SaveSystem.LoadSessionTimeDiff();
            _changeCostLogic = new ChangeCostLogic(_playerChecker, GunBuildingAsset.ShotCost, _gunBuildingView);
            _startShotLogic = new WaitTimeLogic(GunBuildingAsset.ReloadTime);
            // Re-init can happen, so the previous ads logic is deinitialised before it is
            // replaced.
            if (_adsButtonLogic != null)
            {
                _adsButtonLogic?.Deinit();
            }
            // The fourth argument divides the saved reload time by the shot cost count; a zero
            // count would divide by zero.
            _adsButtonLogic = new AdsButtonLogic(_adsPlayerChecker, _dummyAdsButton, AdsFrequency.Desktop,
                () => State.ReloadTime, CanShowAdsButton,
                State.ReloadTime / GunBuildingAsset.ShotCost.Count,
                ForceStartShot);
            _startBaseInfoLogic = new StartBaseInfoLogic(_playerChecker, true, GunBuildingAsset.Name,
                Language.PointText, CanShowBaseInfo);
            // The reload timer starts at init, so the first shot waits a full reload.
            RestartShotLogic();
            RestartUpdate(Update);
        }

        /// <summary>
        /// Skips everything while the game is not running or while scaling, so the timer is frozen
        /// then.
        /// </summary>
        private void Update()
        {
            if (!MapManager.Instance.GameStateManager.IsRunning() || !CanShot)
            {
                return;
            }

            var deltaTime = Time.deltaTime;

            // The timer is advanced before the view reads IsDuringWait, so the view shows this
            // frame's state.
            TryUpdateStartShot(deltaTime);

            var isDuringShoot = _startShotLogic.IsDuringWait;

            UpdateHideObjects(isDuringShoot);
            _gunBuildingView.UpdateView(!isDuringShoot, State.HasItem(GunBuildingAsset.ShotCost), TimeString);
            _changeCostLogic.Update(isDuringShoot);
            _adsButtonLogic.Update();
            _startBaseInfoLogic.Update();
        }

        /// <summary>
        /// When the timer can no longer wait, a new reload starts only if the shot cost is
        /// affordable; otherwise the completion handler is detached so no shot fires unpaid.
        /// </summary>
        private void TryUpdateStartShot(float deltaTime)
        {
            if (!_startShotLogic.TryDecrementTime(deltaTime))
            {
                return;
            }

            if (!State.HasItem(GunBuildingAsset.ShotCost))
            {
                _startShotLogic.OnComplete -= StartShot;
                return;
            }

            // Removing before adding keeps exactly one StartShot subscription however often this
            // runs.
            _startShotLogic.OnComplete -= StartShot;
            _startShotLogic.OnComplete += StartShot;
            _startShotLogic.StartTimer(GunBuildingAsset.ReloadTime, State.ReloadTime);
        }

        /// <summary>
        /// Rearms the timer with a single StartShot subscription and refreshes the cost display as
        /// if a shot is in progress.
        /// </summary>
        private void RestartShotLogic()
        {
            _startShotLogic.OnComplete -= StartShot;
            _startShotLogic.OnComplete += StartShot;
            _changeCostLogic.Update(true);
            _startShotLogic.StartTimer(GunBuildingAsset.ReloadTime, State.ReloadTime);
        }

        /// <summary>
        /// The timer is rearmed before the shot coroutine runs, so the next reload overlaps the
        /// shot animation.
        /// </summary>
        private void StartShot()
        {
            RestartShotLogic();
            MapManager.Instance.CoroutineManager.Start(Shot());
        }

        /// <summary>
        /// The ad reward zeroes the remaining wait; it does nothing when no wait is running.
        /// </summary>
        private void ForceStartShot()
        {
            if (_startShotLogic.IsDuringWait)
            {
                _startShotLogic.SetTimeToZero();
            }
        }

        private IEnumerator Shot()
        {
            // The shot still fires when payment fails; only the spend effect and reload of items
            // are skipped.
            var canPay = State.TryPayItems(GunBuildingAsset.StartShotCost);

            if (canPay)
            {
                CreateEffect(GunBuildingAsset.StartShotCost.OnSpendEffect.effect, BuildingView.transform, isWorldSpace: true,
                    () => State.LoadItems
                    (GunBuildingAsset.StartShotCost, () => State.WalletCount, true));
            }
            
            MapManager.Instance.SoundManager.PlayFromAudioAssetSeveral("shot",
                GeneralSoundTypes.Gameplay);
            _gunBuildingView.PlayMuzzleEffect();
            yield return _gunMorpherSequence.SkipTime(GunBuildingAsset.StartShotTime);

            MapManager.Instance.UiManager.GetUiById(MapUiConst.IdLevelLocation)
                .CreateBildingDiffTop(GunBuildingAsset.MainIcon, () => State.GetWallet(), () => $"+{1}");
            yield return _gunMorpherSequence.SkipTime(GunBuildingAsset.AoeEffectDelay);

            var effectPrefab = MapManager.Instance.ProjectAssetStore.GetGeneralAoeEffect();
            var cloneTimeVariantRuntimeHp = TimeVariantManager
                .GetRuntimeByNameDucksId<CloneTimeVariantDuckRaidDataVersions, CloneTimeVariantRuntimeHp>
                    (ConstantKeysHolder.DdInstance.CloneTimeVariants.TimeVariantHp);

            // Damage is current HP × percent / 100 / 100 × the recalculated shot cost count; for
            // example HP 1000, percent 50 and count 2 give 1000 × 50 / 10000 × 2 = 10.
            var damage =
                cloneTimeVariantRuntimeHp.Current *
                GunBuildingAsset.AoeEffectSetting.AutoAttackPercent.Percent / 100 /
                100 *
                GunBuildingAsset.StartShotCost.RecalculateCount(
                    CloneRecalculatorHolder.StatToCount.RecalculateStat(GunBuildingAsset.StartShotCost.Count));

            // Floor of 10 so a shot always deals some damage.
            if (damage < 10)
            {
                damage = 10;
            }

            var waves = GunBuildingAsset.AoeEffectSetting.Waves;
            var enemyObjects = MapManager.Instance.PoolUnit.GetAllEnemies();
            var hitEnemyIds = new HashSet<string>();

            foreach (var enemy in enemyObjects)
            {
                hitEnemyIds.Add(enemy.Id);
            }

            var currentWaveIndex = 0;
            var indexWaveMap = new Dictionary<string, int>();

            // Every enemy receives the damage once here, before any wave effects run.
            foreach (var enemy in enemyObjects)
            {
                var cloneRuntimeTargets = enemy.CloneRuntimeTargets;

                cloneRuntimeTargets.ChangeStatByIndex("OnGunBuildingAoe", 0, BigDoubleFronSerializable
                    .FromInt(damage));
            }

            // Sorts waves from the largest target count to the smallest, and sorts the asset's
            // list in place.
            waves.Sort((wave1, wave2) => wave2.TargetCountInt.CompareTo(wave1.TargetCountInt));

            // With one wave there is nothing to filter, so all enemies get that single wave.
            if (waves.Count > 1)
            {
                foreach (var wave in waves)
                {
                    var removeIds = new HashSet<string>();
                    var targetCountInt = wave.TargetCountInt;

                    foreach (var enemyId in hitEnemyIds)
                    {
                        var indexWave = indexWaveMap.GetOrDefault(enemyId);
                        var currentWaveTargetCountInt = waves[indexWave].TargetCountInt;

                        // An enemy is dropped from this wave only if its recorded wave index is
                        // not past the current one and its recorded wave target count is below
                        // this wave's target count.
                        if (currentWaveIndex < indexWave || currentWaveTargetCountInt >= targetCountInt)
                        {
                            continue;
                        }

                        removeIds.Add(enemyId);
                    }

                    foreach (var removeId in removeIds)
                    {
                        hitEnemyIds.Remove(removeId);
                    }

                    // The map is rebuilt with index 0 for every remaining enemy, so the indexes
                    // from the previous wave are not kept.
                    indexWaveMap.Clear();
                    currentWaveIndex = 0;

                    foreach (var enemyId in hitEnemyIds)
                    {
                        indexWaveMap.SetOrAdd(enemyId, currentWaveIndex);
                    }

                    // Each wave animates the first targetCount enemies in pool order, clamped to
                    // the enemy count.
                    yield return StartAoeObjects(enemyObjects.GetRange(0, Math.Min(targetCountInt, enemyObjects.Count)),
                        effectPrefab, wave, currentWaveIndex);
                    currentWaveIndex++;
                }
            }
            else
            {
                yield return StartAoeObjects(enemyObjects, effectPrefab, waves[0], 0);
            }

            // After the waves, every pooled unit is marked dead, including non-enemies.
            for (var i = 0; i < MapManager.Instance.PoolUnit.GetAll().Length; i++)
            {
                var unit = MapManager.Instance.PoolUnit.GetAll()[i];
                unit.IsDead = true;
            }


            yield return _gunMorpherSequence.SkipTime(GunBuildingAsset.ShotAfterEffectDelay);
            // Blocks until the wave-completed flag is set, then clears it for the next shot.
            yield return new WaitUntil((() =>
                (MapManager.Instance.GameStateManager.GetVariable<bool>(VariableTypes.IsWaveCompleted))));
            State.SetGetWalletHandle(false);
            MapManager.Instance.GameStateManager.SetVariable(VariableTypes.IsWaveCompleted, false);
        }

        private void UpdateHideObjects(bool isDuringShoot)
        {
            foreach (var hideObject in _hideObjectsDuringShoot)
            {
                hideObject.SetActive(!isDuringShoot);
            }
        }

        /// <summary>
        /// The ad button is offered only when nothing is left to unlock.
        /// </summary>
        private bool CanShowAdsButton()
        {
            return !HasUnlockAble;
        }

        private bool CanShowBaseInfo()
        {
            return HasUnlockAble || HasActiveUnlockGeneralCost;
        }
    }
}
