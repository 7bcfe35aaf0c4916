using UnityEngine;

namespace GeneralPackage.Scripts.UI.ResourceCounter
{
    /// <summary>
    /// Bar that shows current over max health and follows a point of its unit. A bar set to hide
    /// without damage stays invisible unless a subclass shows it in OnLateUpdate.
    /// </summary>
    public class HealthBar : MonoBehaviour
    {
        [SerializeField] private ProgressBarUI _progressBar;
        [SerializeField] protected CanvasGroup _canvasGroup;

        protected float _current;
        protected float _max;
        protected bool _hideOnNoDamage;

        private Transform _followPoint;
        private bool _isWorldCanvas;

        /// <summary>
        /// A world canvas bar takes the point's position; a screen canvas bar takes the point's
        /// position on screen.
        /// </summary>
        public virtual void Init(Transform followPoint, bool hideWithoutDamage, bool isWorldCanvas)
        {
            _followPoint = followPoint;
            _hideOnNoDamage = hideWithoutDamage;
            _isWorldCanvas = isWorldCanvas;
        }

        /// <summary>
        /// Stores the values and fills the bar by their ratio, e.g. 30 of 120 fills a quarter.
        /// </summary>
        public virtual void OnValueUpdated(float current, float max)
        {
            _current = current;
            _max = max;
            _progressBar.SetProgress(current / max);
        }

        public void DestroyHealthBar()
        {
            Destroy(gameObject);
        }

        private void LateUpdate()
        {
            // A bar never given a point stays where it was placed.
            if (_followPoint != null)
            {
                transform.position = _isWorldCanvas
                    ? _followPoint.position
                    : Camera.main.WorldToScreenPoint(_followPoint.position);
            }

            if (_hideOnNoDamage)
                _canvasGroup.alpha = 0f;

            OnLateUpdate(Time.deltaTime);
        }

        /// <summary>
        /// Called every LateUpdate after the bar has moved.
        /// </summary>
        protected virtual void OnLateUpdate(float deltaTime)
        {
        }
    }
}
