using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    public abstract class NeedActivateView : MonoBehaviour
    {
        /// <summary>
        /// Defaults to true; a value set in the inspector overrides it.
        /// </summary>
        [SerializeField] protected bool _isNeedActivate = true;

        private bool _wasShown;

        /// <summary>
        /// True while the view still waits for Show.
        /// </summary>
        public bool IsHide => _isNeedActivate && _wasShown == false;

        public abstract void Init();

        /// <summary>
        /// A view that needs no activation starts at once; the others stay switched off until
        /// Show.
        /// </summary>
        private void Awake()
        {
            if (_isNeedActivate == false)
                Init();
            else if (IsHide)
                gameObject.SetActive(false);
        }

        /// <summary>
        /// Switches the object on and starts the view.
        /// </summary>
        public void Show()
        {
            _wasShown = true;
            gameObject.SetActive(true);
            Init();
    }
}
}
