/*
 * Drives a capsule building that stays locked until it is built. While locked, it redresses its
 * clone whenever the asset's upgrade condition calls back. Once built, it marks its saved state
 * unlocked, plays the unlock effect and shows the buff icon area. The armor logic under the armor
 * parent wears the current armor and weapons for the capsule's clone type.
 */
using System;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Controllers;
using MapManagerPackage.Scripts.Conditions;
using SaveManagerPackage.Scripts.SaveStates;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class CapsuleBuilding : Building<CapsuleBuildingState>
    {
        [SerializeField] 
        private Transform _armorParent;
        
        [SerializeField] 
        private CustomEffectData _unlockEffectData;
        
        [SerializeField]
        private CapsuleBuildingView _view;
        
        [SerializeField]
        private CloneTargetType _cloneTargetType;
        
        public CapsuleBuildingView View => _view;

        /// <summary>
        /// The type of the clones this capsule unlocks.
        /// </summary>
        public CloneTargetType CloneTargetType => _cloneTargetType;

        private CapsuleBuildingAsset CapsuleBuildingAsset => Asset as CapsuleBuildingAsset;
        
        private CapsuleBuildingAsset _capsuleBuildingAsset;
        
        private ConditionSubscriber _conditionSubscriber;

        private ArmorAndWeaponLogic _armorAndWeaponLogic;

        protected override void OnInit()
        {
            _view.Init(State);
            
            // A capsule saved as unlocked goes through OnUpgrade on every load, so its unlock
            // effect plays again.
            bool isUnlocked = State.IsUnlocked;
            if (isUnlocked)
                OnUpgrade();
            else
            {
                // The subscription exists only while the capsule is locked. CompleteBuilding and
                // Clear release it, and both tolerate it being null.
                Action updateCallback = UpdateCloneView;
                ConditionData conditionData = CapsuleBuildingAsset.UpgradeBuildingConditionData;
                _conditionSubscriber = new ConditionSubscriber(updateCallback, conditionData);
            }

            // The clone is set up after the unlock branch, so the UpdateCloneView inside OnUpgrade
            // finds no logic yet and is skipped by the null check; it is dressed here instead.
            _armorAndWeaponLogic = new ArmorAndWeaponLogic();
            _armorAndWeaponLogic.Init(_armorParent, null);
            UpdateCloneView();
        }
        
        protected override void CompleteBuilding()
        {
            _conditionSubscriber?.Clear();
            
            Unlock();
        }

        private void Unlock()
        {
            State.IsUnlocked = true;
            
            OnUpgrade();
        }
        
        private void OnUpgrade()
        {
            // OnInit reaches OnUpgrade without going through Unlock, so the flag is set here for
            // both paths.
            State.IsUnlocked = true;
            
            CustomEffect.Create(_unlockEffectData, _unlockEffectData.SpawnPoint.position, out _);
            
            UpdateCloneView();

            // Refreshing the view after the flag is set shows the buff icon parent.
            _view.UpdateView();
        }
        
        private void UpdateCloneView()
        {
            // The capsule wears the current gear of its clone type.
            _armorAndWeaponLogic?.SetEquipment(UpgradeController.Instance.GetCloneArmor(_cloneTargetType),
                UpgradeController.Instance.GetCloneWeapons(_cloneTargetType), _cloneTargetType);
        }
        
        protected override void Clear()
        {
            // The condition subscription is released before the base class clears the building.
            _conditionSubscriber?.Clear();
            base.Clear();
        }
    }
}
