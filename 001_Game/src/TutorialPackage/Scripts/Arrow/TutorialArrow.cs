/*
 * Moves and rotates an arrow that leads from the player toward a target. Init must run first to
 * cache the player and own transforms. SetContent sets the target and shows the view; Clear drops
 * the target and hides it. Each frame with a target, UpdatePosition works out an aim point along
 * the player-to-target line, places the arrow between an offset start point and that aim point,
 * then rotates it. Visibility is kept in _data.IsEnable, so repeated show or hide requests change
 * nothing.
 */
using UnityEngine;

namespace TutorialPackage.Scripts.Arrow
{
    public class TutorialArrow : MonoBehaviour
    {
        [SerializeField] private GameObject _view;

        [SerializeField] private float _moveSpeed;
        [SerializeField] private float _rotationSpeed;
        [SerializeField] private Vector3 _offsetFromPlayer;
        [SerializeField] private Vector3 _offsetFromTarget;

        /// <summary>
        /// Holds the shown state and gives the change-offset distance for each range.
        /// </summary>
        [SerializeField] private TutorialArrowData _data;

        private bool _isInit;
        
        private Transform _transform;
        private Transform _playerTransform;
        private Transform _viewTransform;
        
        private Transform _target;
        private TutorialArrowType _type;
        private TutorialArrowRange _range;

        /// <summary>
        /// Must run before any frame with a target, since UpdatePosition reads _playerTransform and
        /// _transform.
        /// </summary>
        public void Init(Transform playerTransform)
        {
            _isInit = true;
            _transform = transform;
            _playerTransform = playerTransform;
            _viewTransform = _view.transform;
        }

        public void SetContent(Transform target, TutorialArrowType type, TutorialArrowRange range)
        {
            _target = target;
            _type = type;
            _range = range;
            
            UpdateVisibility(true);
        }

        public void Clear()
        {
            _target = null;
            UpdateVisibility(false);
        }

        private void UpdateVisibility(bool isActive)
        {
            // The view is toggled only when the state actually changes; e.g. two SetContent calls
            // in a row activate it once.
            if (_data.IsEnable == isActive)
            {
                return;
            }

            _data.IsEnable = isActive;

            if (_data.IsEnable)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        private void Show()
        {
            _view.SetActive(true);
        }

        private void Hide()
        {
            _view.SetActive(false);
        }

        private bool IsShowType()
        {
            return _data.IsEnable;
        }

        private void Update()
        {
            UpdateMovement();
        }

        private void UpdateMovement()
        {
            UpdatePosition();
        }

        private void UpdatePosition()
        {
            // With no target (before SetContent or after Clear), the arrow keeps its last position
            // and rotation.
            if (_target == null)
            {
                return;
            }

            var targetPos = GetTargetPosition();

            // From here targetPos is the player-to-target vector, not a position.
            targetPos -= GetPlayerPosition();
            var position = GetPlayerPosition();
            var isNearTarget = IsNearTarget();
            var speedPosition = _moveSpeed * Time.deltaTime;
            // Near the target, the start point is raised by 2 units on Y above the player instead
            // of using the configured offset.
            var positionOffset = isNearTarget ? GetNearStartOffset() : _offsetFromPlayer;
            // Vector along the player-to-target direction with the length of _offsetFromTarget;
            // e.g. length 2 and a target 10 units right give (2,0,0).
            var offset = _offsetFromTarget.magnitude * targetPos / targetPos.magnitude;
            
            if (isNearTarget)
            {
                // Near the target, the arrow aims at the midpoint; a target 1 unit right gives an
                // offset of (0.5,0,0).
                offset = targetPos / 2f;
            }

            // A change distance of 0.01 or less turns the pull-back off.
            if (GetDistanceToTargetToChangeOffset() > 0.01f)
            {
                // When the offset is shorter than the change distance (e.g. 3), it is pulled back. For
                // example, an offset of 1 gives -2, so the final offset is -1 along the line.
                var currentOffset = offset.magnitude - GetDistanceToTargetToChangeOffset();
                // A positive or zero remainder keeps the offset unchanged.
                if (currentOffset > 0f)
                {
                    targetPos = position + offset;
                }
                else if (currentOffset < 0f)
                {
                    targetPos = position + offset + targetPos.normalized * currentOffset;
                }
                else
                {
                    targetPos = position + offset;
                }
            }
            else
            {
                targetPos = position + offset;
            }
            
            // The lerp factor is _moveSpeed * deltaTime, clamped to 1 by Vector3.Lerp; e.g. speed
            // 5 at 60 fps gives about 0.083. The start point is rebuilt from the player each
            // frame, so the arrow sits that fraction of the way to the aim point rather than
            // easing in over time.
            _transform.position = Vector3.Lerp(position + positionOffset, targetPos, speedPosition);
            
            UpdateRotation(isNearTarget);
        }

        private bool IsNearTarget()
        {
            var targetPosition = GetTargetPosition();
            var playerPosition = GetPlayerPosition();
            var distance = Vector3.Distance(targetPosition, playerPosition);
            
            // Near means within the length of _offsetFromTarget; e.g. length 3 and distance 2.5
            // count as near.
            return distance <= _offsetFromTarget.magnitude;
        }
        
        private void UpdateRotation(bool isForce)
        {
            // GetZRotation returns radians, so it is converted to degrees for the rotation about
            // Z.
            var targetRotation = Quaternion.AngleAxis(GetZRotation() * Mathf.Rad2Deg, Vector3.forward);
            var rotationForce = _rotationSpeed * Time.deltaTime;
            // Near the target the slerp factor is 1, so the arrow snaps to its angle; otherwise it
            // turns by _rotationSpeed * deltaTime per frame.
            _transform.localRotation = Quaternion.Slerp(_transform.localRotation, targetRotation, isForce ? 1f : rotationForce);
        }

        private Vector3 GetPlayerPosition()
        {
            return _playerTransform.localPosition;
        }
    
        private Vector3 GetTargetPosition()
        {
            return _target.localPosition;
        }

        private float GetDistanceToTargetToChangeOffset()
        {
            return _data.GetChangeOffsetDistance(_range);
        }

        private float GetZRotation()
        {
            // Angle is 0 when the arrow is straight above the player and -90 degrees when it is
            // directly to the player's right, so the arrow's local up points away from the player.
            return Mathf.Atan2(_playerTransform.position.x - _transform.position.x, _transform.position.y - _playerTransform.position.y);
        }

        private Vector3 GetDefaultStartOffset()
        {
            return new Vector3(0,-0.5f,0);
        }
        
        private Vector3 GetNearStartOffset()
        {
            return new Vector3(0f,2f,0);
        }
    }
}
