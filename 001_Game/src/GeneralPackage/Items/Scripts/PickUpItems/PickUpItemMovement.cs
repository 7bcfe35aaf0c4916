/*
 * Moves a pick-up item. Impulses on its rigidbody scatter it, and a DOTween move carries its
 * transform to a collector in a fixed time before a callback runs. SetActive switches only the
 * collider.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    public partial class PickUpItemMovement : MonoBehaviour
    {
        [SerializeField] private float forceLaunch;
        [SerializeField] private float _toCollectorTime;
        [SerializeField] private Rigidbody _rigidbody;
        [SerializeField] private Collider _collider;

        public void Launch(Vector3 direction)
        {
            // The collider is off only while the impulse is added and is back on before the call
            // returns.
            SetActive(false);
            _rigidbody.AddForce(direction * forceLaunch, ForceMode.Impulse);
            SetActive(true);
        }
        
        public void LaunchExplosion(Vector3 positionExplosion)
        {
            SetActive(false);
            // The explosion radius is 5 and the upward modifier is 2. A body farther than 5 from
            // the point gets no force.
            _rigidbody.AddExplosionForce(forceLaunch, positionExplosion, 5, 2, ForceMode.Impulse);
            SetActive(true);
        }
        
        public void LaunchRandom()
        {
            var randomDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f));
            SetActive(false);
            _rigidbody.AddForce(randomDirection * forceLaunch, ForceMode.Impulse);
            SetActive(true);
        }

        public void MoveToCollector(Vector3 toPosition, Action onMoveEnded)
        {
            // The tween moves the transform, not the rigidbody. The callback runs only when the
            // tween completes.
            transform.DOMove(toPosition, _toCollectorTime)
                .OnComplete(() => onMoveEnded?.Invoke());
        }

        /// <summary>
        /// Switches the item's collider, so it takes part in physics contacts or not.
        /// </summary>
        public void SetActive(bool isActive)
        {
            _collider.enabled = isActive;
    }
}
}
