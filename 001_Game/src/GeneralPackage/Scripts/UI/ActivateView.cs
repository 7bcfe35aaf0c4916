using UnityEngine;

namespace GeneralPackage.Scripts.UI
{
    /// <summary>
    /// Base for views shown and hidden by switching their view object on and off. A view
    /// deactivated by SetActive(false) or by its conditions stays hidden even when Show is called.
    /// </summary>
    public class ActivateView : MonoBehaviour
    {
        [SerializeField] private CanvasGroup _view;

        /// <summary>
        /// True until SetActive(false) or a hide condition deactivates the view.
        /// </summary>
        public bool IsActivate { get; private set; } = true;

        protected CanvasGroup View => _view;

        /// <summary>
        /// Whether the view object is shown right now.
        /// </summary>
        protected bool IsShown => _view.gameObject.activeSelf;

        /// <summary>
        /// Subclasses that declare their own Awake replace this one, and OnInit is then not called.
        /// </summary>
        private void Awake()
        {
            OnInit();
        }

        /// <summary>
        /// Activates and shows the view, or deactivates and hides it.
        /// </summary>
        public void SetActive(bool isActivate)
        {
            IsActivate = isActivate;

            if (isActivate)
                Show();
            else
                Hide();
        }

        public void Show()
        {
            if (IsActivate == false)
                return;

            _view.gameObject.SetActive(true);
            OnShow();
        }

        public void Hide()
        {
            _view.gameObject.SetActive(false);
            OnHide();
        }

        /// <summary>
        /// Handlers for a condition subscriber: met shows the view, unmet hides it.
        /// </summary>
        protected void OnConditionShow() => SetActive(true);

        protected void OnConditionHide() => SetActive(false);

        /// <summary>
        /// Called once from Awake.
        /// </summary>
        protected virtual void OnInit()
        {
        }

        /// <summary>
        /// Called after each Show that makes the view visible.
        /// </summary>
        protected virtual void OnShow()
        {
        }

        /// <summary>
        /// Called after each Hide.
        /// </summary>
        protected virtual void OnHide()
        {
        }
    }
}
