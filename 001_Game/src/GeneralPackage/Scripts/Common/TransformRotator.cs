using UnityEngine;

namespace GeneralPackage.Scripts.Common
{
    /// <summary>
    /// Turns its transform about the up axis toward a direction; AttackDistance is how far short of
    /// a target the unit carrying it stops to attack.
    /// </summary>
    public class TransformRotator : MonoBehaviour
    {
        [SerializeField] private float _attackDistance;
        [SerializeField] private float _rotationSpeed = 720f;

        public float AttackDistance => _attackDistance;

        /// <summary>
        /// Rotates at most _rotationSpeed degrees per second toward the direction, flattened onto
        /// the ground plane; a zero direction leaves the rotation as it is.
        /// </summary>
        public void LookTowards(Vector3 direction)
        {
            direction.y = 0;

            if (direction == Vector3.zero)
            {
                return;
            }

            var target = Quaternion.LookRotation(direction);
            transform.rotation =
                Quaternion.RotateTowards(transform.rotation, target, _rotationSpeed * Time.deltaTime);
        }
    }
}
