/*
 * Spins the object every frame by rotateVector degrees per second, scaled by frame time. It turns
 * around its own axes or the world axes, as rotateSpace chooses.
 */
using UnityEngine;

namespace EpicToonFX
{
    public class ETFXRotation : MonoBehaviour
    {
        [Header("Rotate axises by degrees per second")]
        public Vector3 rotateVector;

        public enum spaceEnum
        {
            Local,
            World
        }

        public spaceEnum rotateSpace;

        private void Start()
        {
        }

        private void Update()
        {
            transform.Rotate(rotateVector * Time.deltaTime,
                rotateSpace == spaceEnum.Local ? Space.Self : Space.World);
        }
    }
}
