using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public abstract class NeedActivateView : MonoBehaviour
    {
        /// <summary>
        /// Defaults to true; a value set in the inspector overrides it.
        /// </summary>
        [SerializeField] protected bool _isNeedActivate = true;

        public abstract void Init();

        private void Awake() { }
    }
}
