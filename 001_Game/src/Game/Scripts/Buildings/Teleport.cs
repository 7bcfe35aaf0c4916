/*
 * Moves any object with a TeleportBeacon that enters this trigger to _toPoint. It spawns the
 * optional effects, sets the unit's teleport destination to this teleport's type, and raises
 * OnTeleported. When a progress bar is assigned, the player must stay inside for
 * GeneralSettings.PlayerTeleportTime seconds first; leaving earlier cancels the wait. Activation
 * comes from the listed show conditions, subscribed in OnInit.
 */
namespace Game.Scripts.Buildings
{
    using System;
    using System.Collections.Generic;
    using GeneralPackage.Scripts.UI;
    using GeneralPackage.Scripts.Common;
    using GeneralPackage.Scripts.Common.SceneLoadner;
    using GeneralPackage.Scripts.Controllers;
    using Game.Scripts.Clone;
    using MapManagerPackage.Scripts.Conditions;
    using UnityEngine;
    using Object = UnityEngine.Object;

    public class Teleport : ActivateView
    {
        public Transform ToPoint => _toPoint;

        [SerializeField] private Transform _toPoint;

        [SerializeReference] private List<ConditionData> _showConditions;

        [SerializeField] private TeleportDestinationType _teleportDestinationType;

        [SerializeField] private ParticleSystem _fromEffect;
        [SerializeField] private ParticleSystem _toEffect;

        [SerializeField] private ProgressBarUI _progressBarUI;
        
        private ConditionSubscriber _showSubscriber;

        private TeleportBeacon _playerBeacon;

        /// <summary>
        /// Seconds the waiting player has spent in the trigger. It is reset to zero each time a
        /// wait starts.
        /// </summary>
        private float _currentPlayerTeleportTime;

        public Action<TeleportBeacon> OnTeleported;
        
        protected override void OnInit()
        {
            if (_showConditions != null)
            {
                _showSubscriber = new ConditionSubscriber();
                
                foreach (var item in _showConditions)
                {
                    _showSubscriber.SubscribeTo(item);
                }

                _showSubscriber.SubscribeTo(
                    OnConditionShow,
                    OnConditionHide);
            }
        }

        private void OnDestroy()
        {
            _showSubscriber?.Clear();
        }
        
        private void OnTriggerEnter(Collider other)
        {
            if (other.TryGetComponent(out TeleportBeacon beacon) == false)
                return;
            
            // Entry passes if this teleport is activated, or if the player's current destination
            // equals this teleport's type. The check reads the Player's data even when the
            // entering beacon belongs to another unit.
            if (IsActivate == false && Object.FindObjectOfType<Player>().Data.TeleportDestinationType != _teleportDestinationType)
                return;

            TeleportObject(beacon);
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.TryGetComponent(out TeleportBeacon beacon) == false)
                return;

            if (_playerBeacon == beacon)
                EndTeleportPlayer();
        }
        
        private void TeleportObject(TeleportBeacon beacon)
        {
            // The first time the player arrives, TryStartTeleportPlayer starts a wait and returns
            // false when a progress bar exists. Update later calls back with _playerBeacon; that
            // beacon equals the field, so it skips this branch and teleports.
            if (beacon.Unit is Player && beacon != _playerBeacon)
            {
                if (TryStartTeleportPlayer(beacon) == false)
                {
                    return;
                }            
                
            }
            
            if (_toEffect != null)
                Instantiate(_toEffect, _toPoint.position, _toPoint.rotation);
            
            // The departure effect is spawned before the move, so it marks where the unit left
            // from.
            if (_fromEffect != null)
                Instantiate(_fromEffect, beacon.transform.position, beacon.transform.rotation);

            if (_toPoint != null)
                beacon.transform.position = _toPoint.position;

            // The unit is now at this teleport's destination, which the places there follow.
            beacon.Unit.Data.SetTeleportDestinationType(_teleportDestinationType);
            // Listeners get the beacon after it has been moved and its destination set.
            OnTeleported?.Invoke(beacon);
        }

        private void Update()
        {
            if (_playerBeacon != null)
            {
                UpdateTeleportPlayer(Time.deltaTime);
            }
        }

        private bool TryStartTeleportPlayer(TeleportBeacon beacon)
        {
            if (_progressBarUI != null)
            {
                _playerBeacon = beacon;
                _currentPlayerTeleportTime = 0;
                _progressBarUI.Show();

                return false;
            }

            return true;
        }

        private void UpdateTeleportPlayer(float deltaTime)
        {
            _currentPlayerTeleportTime += deltaTime;

            // For example, with PlayerTeleportTime 2 and frames of 0.5 s, progress goes 0.25, 0.5,
            // 0.75, 1.0, and the teleport happens on the fourth frame.
            float progress = _currentPlayerTeleportTime / GeneralSettings.Instance.PlayerTeleportTime;
            _progressBarUI.SetProgress(progress);

            if (progress >= 1)
            {
                _progressBarUI.Hide();
                TeleportObject(_playerBeacon);
                // Cleared only after TeleportObject. During that call the beacon still equals
                // _playerBeacon, so no new wait is started.
                _playerBeacon = null;
            }
        }

        private void EndTeleportPlayer()
        {
            // Without a progress bar no wait is ever started, so there is nothing to cancel.
            if (_progressBarUI != null)
            {
                _playerBeacon = null;
                _progressBarUI.Hide();
            }
        }
    }
}
