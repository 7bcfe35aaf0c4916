/*
 * Moves a drone each time MoveToTargetPosition is called, easing it toward a stored target half a
 * unit above that point and turning it through the rotator. SetPosition snaps both the transform
 * and the target, so the drone does not drift back to an older spot. StopMove pins the target to
 * wherever the drone stands. Init must supply the collider before GetAttackPosition is used, since
 * that call reads it directly.
 */
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public class DroneMove : MonoBehaviour, IPositionHolder, IGetPosition, IGetAttackPosition, ISetPosition
    {
        #region Serialized Fields

        [SerializeField] private float _moveSpeed;

        /// <summary>
        /// Sampled with the squared distance to the raised target; the result is squared again
        /// before it scales the speed.
        /// </summary>
        [SerializeField] private AnimationCurve _speedBySqrDistanceMultiplier;

        [SerializeField] private TransformRotator _transformRotator;

        #endregion

        #region Private Fields

        private Transform _transform;

        private Vector3 _targetPosition;

        private Collider _collider;

        #endregion

        #region Public Properties

        public TransformRotator TransformRotator => _transformRotator;
        /// <summary>
        /// Caches the component's transform on first read.
        /// </summary>
        public Transform GetTransform => _transform ??= transform;

        #endregion

        public Vector3 GetPosition() => GetTransform.position;

        public Vector3 TargetPosition
        {
            get => _targetPosition;
            set => _targetPosition = value;
        }

        #region MonoBehaviour

        public void Init(Collider collider)
        {
            _collider = collider;
        }

        #endregion

        #region Other

        public void StopMove()
        {
            _targetPosition = GetTransform.position;
        }

        public void MoveToTargetPosition()
        {
            Vector3 toPosition = new(_targetPosition.x, _targetPosition.y + 0.5f, _targetPosition.z);
            // Example: with the target 3 units away, sqrMagnitude is 9; if the curve returns 2
            // there, the speed is multiplied by 4.
            float speedScaleBySqrDistance =
                _speedBySqrDistanceMultiplier.Evaluate((toPosition - GetTransform.position).sqrMagnitude);

            // MoveTowards stops at toPosition rather than passing it, however large the step.
            GetTransform.position = Vector3.MoveTowards(GetTransform.position, toPosition,
                _moveSpeed * speedScaleBySqrDistance * speedScaleBySqrDistance * Time.deltaTime);

            // The vector passed runs from the target back to the drone.
            _transformRotator.LookTowards(GetTransform.position - toPosition);
        }

        private void Teleport(Vector3 toPosition)
        {
            GetTransform.position = toPosition;
        }

        public void SetPosition(Vector3 newPosition)
        {
            Teleport(newPosition);
            // With the target matched, the next move only lifts the drone the 0.5 offset instead
            // of pulling it back.
            _targetPosition = newPosition;
        }

        public Vector3 GetForward() => GetTransform.forward;

        public Vector3 GetAttackPosition(Vector3 from) => _collider.ClosestPoint(from);

        #endregion
    }
}
