/*
 * Keeps an Animator and a Motion, both set in the inspector, on one component.
 */
using UnityEngine;

namespace Assets.MobileOptimizedWater.Scripts
{
    public class AnimationStarter : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Motion animation;
        public void Awake() {
            
        }
    }
}
