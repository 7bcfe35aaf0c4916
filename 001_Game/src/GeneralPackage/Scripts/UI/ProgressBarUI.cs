using UnityEngine;
using UnityEngine.UI;

namespace GeneralPackage.Scripts.UI
{
    /// <summary>
    /// Bar whose fill image shows a progress from 0 to 1; subclasses may change how the fill
    /// reaches a new value.
    /// </summary>
    public class ProgressBarUI : MonoBehaviour
    {
        [SerializeField] protected Image _fillImage;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// A value of 0.25 fills a quarter of the bar.
        /// </summary>
        public void SetProgress(float value)
        {
            UpdateFillImage(value);
        }

        /// <summary>
        /// Shows the bar at the given progress, or hides it when isVisible is false.
        /// </summary>
        public void ToProgress(float value, bool isVisible)
        {
            if (isVisible)
            {
                Show();
                SetProgress(value);
            }
            else
            {
                Hide();
            }
        }

        protected virtual void UpdateFillImage(float value)
        {
            _fillImage.fillAmount = value;
        }
    }
}
