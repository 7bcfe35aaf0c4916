/*
 * Runs a building whose mining object dies and comes back. The object's health and the reload left
 * are kept in the saved state, so a later start resumes them. Damage events copy the object's
 * current HP into the state, and death sets HP to 0 and starts the asset's reload. Update counts
 * the reload down in Play mode only; when it reaches zero, Update refills HP to the maximum and
 * respawns the object. The view reads reload progress through a progress holder wrapping
 * GetReloadProgress.
 */
using System;
using Game.Scripts.Buildings;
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
    public class MiningObjectBuilding : Building<MiningObjectBuildingState>
    {
        [SerializeField] private MiningObjectBuildingView _view;
        [SerializeField] private MiningObject _miningObject;
        
        private MiningObjectBuildingAsset _miningObjectBuildingAsset;
        private GetProgressHolder _reloadProgressHolder;
        private StartBaseInfoLogic _startBaseInfoLogic;

        private MiningObjectBuildingAsset MiningObjectBuildingAsset => _miningObjectBuildingAsset;
        /// <summary>
        /// The object is shown only with positive saved HP; 0 marks it as dead or never filled.
        /// </summary>
        private bool CanShowMiningObject => State.CurrentMiningObjectHp > 0;
        private bool IsDuringReload => State.ReloadTime > 0;

        protected override void OnInit()
        {
            _miningObjectBuildingAsset = (MiningObjectBuildingAsset)Asset;
            // The saved reload is clamped at 0 so it cannot go negative.
            State.ReloadTime = Math.Max(0, State.ReloadTime);
            _reloadProgressHolder = new GetProgressHolder(GetReloadProgress);
            _view.Init(_reloadProgressHolder);
            _startBaseInfoLogic = new StartBaseInfoLogic();
            _startBaseInfoLogic.Init(new BaseInfoData { Icon = MiningObjectBuildingAsset.BaseInfoIcon, CanShow = CanShowBaseInfo });
            _miningObject.Init();
            TryShowMiningObject();
        }

        /// <summary>
        /// A new building's object comes with its full health.
        /// </summary>
        protected override void OnBuildingComplete()
        {
            base.OnBuildingComplete();

            // A saved living object or a running reload keeps its saved values; only a building
            // with neither gets a full-health object.
            if (State.CurrentMiningObjectHp > 0 || IsDuringReload)
                return;

            State.CurrentMiningObjectHp = _miningObject.Data.Health.MaxHp;
            TryShowMiningObject();
        }

        private void Update()
        {
            if (GameModeManager.Mode != GameMode.Play)
            {
                return;
            }

            var deltaTime = Time.deltaTime;

            // A living object has no reload; a dead one counts its reload down.
            if (State.CurrentMiningObjectHp > 0)
            {
                return;
            }

            if (IsDuringReload)
            {
                State.ReloadTime -= deltaTime;

                // Shows the object once the reload reaches zero, with its full health.
                if (!IsDuringReload)
                {
                    // The countdown can overshoot below zero; setting it back to 0 keeps the
                    // progress at exactly 1 and the timer text at zero.
                    State.ReloadTime = 0;
                    State.CurrentMiningObjectHp = _miningObject.Data.Health.MaxHp;
                    TryShowMiningObject();
                }
            }

            // Runs on every frame with a dead object, including the frame the reload ends, which
            // then hides the time and bar.
            _view.UpdateView(IsDuringReload, TimeSpan.FromSeconds(State.ReloadTime).PrintTime());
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
            // The object is respawned with the saved HP rather than full health, so a damaged
            // object comes back damaged.
            _miningObject.StartRespawn(0, State.CurrentMiningObjectHp);
            // Unsubscribing before subscribing keeps each handler attached once, however often the
            // object is shown.
            _miningObject.Data.Health.OnGetDamage -= OnMiningObjectGetDamage;
            _miningObject.Data.Health.OnGetDamage += OnMiningObjectGetDamage;
            _miningObject.Data.Health.OnDie -= OnDieMiningObject;
            _miningObject.Data.Health.OnDie += OnDieMiningObject;
        }

        private void OnMiningObjectGetDamage(ITargetData from, float damage)
        {
            State.CurrentMiningObjectHp = _miningObject.Data.Health.CurrentHp;
        }

        private void OnDieMiningObject(ITargetData from)
        {
            State.CurrentMiningObjectHp = 0;
            State.ReloadTime = MiningObjectBuildingAsset.ReloadTime;
        }

        private float GetReloadProgress()
        {
            // Example: a reload of 30 with 12 s left gives 1 - 12/30 = 0.6; the state's float
            // makes this a float division.
            return 1 - State.ReloadTime / MiningObjectBuildingAsset.ReloadTime;
        }

        protected override void OnHideAll()
        {
            _miningObject.ForceHide();
        }

        protected override void Clear()
        {
            ClearMiningObject();
            base.Clear();
        }

        private void ClearMiningObject()
        {
            // Setting the events to null removes every handler, not only this building's.
            _miningObject.Data.Health.OnGetDamage = null;
            _miningObject.Data.Health.OnDie = null;
        }

        private bool CanShowBaseInfo()
        {
            // Shown while the building is still to be placed.
            return !State.IsPlaced;
        }
    }
}
