using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Fills or empties an enemy side's radial image over a duration.
    /// </summary>
    public class EnemySideAnimator : MonoBehaviour
    {
        [SerializeField] private Image _radialImage;
        [SerializeField] private float _showDuration;

        private Coroutine _navigate;

        public float ShowDuration => _showDuration;
        public bool CurrentPlaying { get; private set; }
        public float CurrentDuration { get; private set; }

        /// <summary>
        /// A force of 1 fills the image, 0 empties it; a new call replaces one still running.
        /// </summary>
        public void SetRadialNavigateForce(float force, float duration)
        {
            if (_navigate != null)
                StopCoroutine(_navigate);

            _navigate = StartCoroutine(Navigate(force, duration));
        }

        private IEnumerator Navigate(float force, float duration)
        {
            CurrentPlaying = true;
            CurrentDuration = duration;
            float from = _radialImage.fillAmount;

            for (float time = 0; time < duration; time += Time.deltaTime)
            {
                _radialImage.fillAmount = Mathf.Lerp(from, force, time / duration);
                yield return null;
            }

            _radialImage.fillAmount = force;
            CurrentPlaying = false;
        }
    }
}
