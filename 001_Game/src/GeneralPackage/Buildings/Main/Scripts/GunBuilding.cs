using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.UI;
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
        /// Shots and the per-frame update wait for the building to stand, and pause outside play.
        /// </summary>
        private bool CanShot => State.IsPlaced && GameModeManager.Mode == GameMode.Play;

        protected override void OnInit()
        {
            _gunBuildingAsset = (GunBuildingAsset)Asset;
            // The start-shot cost shows until the unlock condition brings in the shot cost.
            _changeCostLogic = new ChangeCostLogic();
            _changeCostLogic.Init(GunBuildingAsset.UnlockGeneralCostConditionData, GunBuildingAsset.StartShotCost,
                GunBuildingAsset.ShotCost, _gunBuildingView);
            _startShotLogic = new WaitTimeLogic(GunBuildingAsset.ReloadTime);
            // Watching the ad skips the rest of the reload.
            _adsButtonLogic = new AdsButtonLogic();
            _adsButtonLogic.Init(UIFactory.Instance.CreateAdsButton(_dummyAdsButton, out _), ForceStartShot,
                _adsPlayerChecker, CanShowAdsButton, Asset.Id, Asset.Id, Asset.Id, 0);
            _startBaseInfoLogic = new StartBaseInfoLogic();
            _startBaseInfoLogic.Init(new BaseInfoData { Icon = Asset.Sprite, CanShow = CanShowBaseInfo });
            _gunBuildingView.Init(_startShotLogic);
            // The reload timer starts at init, so the first shot waits a full reload.
            RestartShotLogic();
        }

        /// <summary>
        /// Skips everything while the gun is not placed or the game is not in Play, so the timer is
        /// frozen then.
        /// </summary>
        private void Update()
        {
            if (!CanShot)
            {
                return;
            }

            var deltaTime = Time.deltaTime;

            // The timer is advanced before the view reads IsDuringWait, so the view shows this
            // frame's state.
            TryUpdateStartShot(deltaTime);

            var isDuringShoot = _startShotLogic.IsDuringWait;

            UpdateHideObjects(isDuringShoot);
            // The time text shows the seconds left of the reload.
            var timeLeft = TimeSpan.FromSeconds((1 - _startShotLogic.GetProgress()) * GunBuildingAsset.ReloadTime);
            // The reload left is kept in the state, so a later start resumes it.
            State.ReloadTime = (long)timeLeft.TotalSeconds;
            _gunBuildingView.UpdateView(!isDuringShoot, InventoryManager.HasEnough(GunBuildingAsset.ShotCost), timeLeft.PrintTime());
            _adsButtonLogic.DoUpdate(deltaTime);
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

            if (!InventoryManager.HasEnough(GunBuildingAsset.ShotCost))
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
            _changeCostLogic.Show();
            _startShotLogic.StartTimer(GunBuildingAsset.ReloadTime, State.ReloadTime);
        }

        /// <summary>
        /// The timer is rearmed before the shot coroutine runs, so the next reload overlaps the
        /// shot animation.
        /// </summary>
        private void StartShot()
        {
            RestartShotLogic();
            StartCoroutine(Shot());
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
            // The shot still fires when payment fails; only the spend is skipped.
            if (InventoryManager.HasEnough(GunBuildingAsset.StartShotCost))
            {
                InventoryManager.Withdraw(GunBuildingAsset.StartShotCost);
            }
            
            _gunBuildingView.PlayMuzzleEffect();
            StatisticController.Instance.MakeGunShoot();
            yield return _gunMorpherSequence.SkipTime(GunBuildingAsset.StartShotTime);
            yield return _gunMorpherSequence.SkipTime(GunBuildingAsset.AoeEffectDelay);

            // Every enemy clone takes its max HP × percent / 100 / 100 × the shot cost count; for
            // example HP 1000, percent 50 and count 2 give 1000 × 50 / 10000 × 2 = 10.
            foreach (var enemy in CloneManager.GetClones().Where(clone => clone.Data.CloneSide != CloneSide.Player).ToList())
            {
                var damage = enemy.Data.Health.MaxHp * GunBuildingAsset.AutoAttackPercent / 100 / 100 *
                    (float)GunBuildingAsset.StartShotCost.Count;

            // Floor of 10 so a shot always deals some damage.
                enemy.Data.Health.Damage(null, Mathf.Max(10, damage), out _);
            }

            yield return _gunMorpherSequence.SkipTime(GunBuildingAsset.ShotAfterEffectDelay);
        }

        private void UpdateHideObjects(bool isDuringShoot)
        {
            foreach (var hideObject in _hideObjectsDuringShoot)
            {
                hideObject.SetActive(!isDuringShoot);
            }
        }

        /// <summary>
        /// The ad button is offered only when nothing is left to unlock: the building is placed.
        /// </summary>
        private bool CanShowAdsButton()
        {
            return State.IsPlaced;
        }

        /// <summary>
        /// Shown while the building is still to be placed, or once the shot cost has replaced the
        /// start-shot cost.
        /// </summary>
        private bool CanShowBaseInfo()
        {
            return !State.IsPlaced || _changeCostLogic.CurrentCost == GunBuildingAsset.ShotCost;
        }
    }
}
