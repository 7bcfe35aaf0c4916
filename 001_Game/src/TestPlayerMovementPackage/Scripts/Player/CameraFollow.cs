/*
 * Moves this object toward a per-game-mode target each physics step. A mode change picks the
 * matching entry from the serialized list, and FixedUpdate eases the position toward that entry's
 * target plus its offset.
 */
using System.Collections.Generic;
using Game.Scripts.Buildings;
using UnityEngine;

namespace TestPlayerMovementPackage.Scripts.Player
{
    /// <summary>
    /// Order 1 runs this after scripts left at the default order 0.
    /// </summary>
    [DefaultExecutionOrder(1)]
    public class CameraFollow : MonoBehaviour
    {
        [SerializeField] private List<CameraFollowData> _datas;
        
        private Transform cameraTransform;
        private bool _isMovingToPoint;
        private CameraFollowData _currentData;

        private void Awake()
        {
            GameModeManager.OnModeUpdated += UpdateData;
        }

        private void UpdateData(GameMode gameMode)
        {
            // Find returns the first entry for the mode, or null when none matches.
            _currentData = _datas.Find(d => d.GameMode == gameMode);
        }

        private void FixedUpdate()
        {
            // A mode without an entry, or no mode yet, leaves the camera where it is.
            if (_currentData == null)
                return;

            // The Lerp factor is Speed times the step: with Speed 5 and a 0.02 s step, each step
            // covers 10% of the remaining gap.
            transform.position = Vector3.Lerp(transform.position, 
                _currentData.Target.position + _currentData.Offset, 
                _currentData.Speed * Time.fixedDeltaTime);
        }

        private void OnDestroy()
        {
            GameModeManager.OnModeUpdated -= UpdateData;
        }
    }
}
