/*
 * Shows a countdown of whole seconds in a text. It runs on unscaled time, so it keeps counting
 * while Time.timeScale is 0. The text's enabled flag also serves as the running flag.
 */
using GeneralPackage.Scripts.Common.Singleton;
using TMPro;
using UnityEngine;

namespace MapManagerPackage.Scripts.UI
{
    public class InterstitialAdsTimerUI : Singleton<InterstitialAdsTimerUI>
    {
        [SerializeField] TextMeshProUGUI _text;

        [SerializeField] int _addTime;

        float _currentLeftTime;

        void Awake()
        {
            Hide();
        }

        public void Show(float leftTime)
        {
            // For example, leftTime 2.5 and _addTime 1 give 3.5, which shows as 4.
            _currentLeftTime = leftTime + _addTime;
            _text.enabled = true;
            // A delta of 0 draws the text at once without using up any time.
            UpdateView(0);
        }

        public void Hide()
        {
            _currentLeftTime = 0;
            _text.enabled = false;
        }

        void Update()
        {
            // Unscaled time keeps the countdown going while StopGame has paused the game.
            if (_text.enabled)
                UpdateView(Time.unscaledDeltaTime);
        }

        /// <summary>
        /// Counts down in whole seconds and hides at zero.
        /// </summary>
        void UpdateView(float deltaTime)
        {
            _currentLeftTime -= deltaTime;

            if (_currentLeftTime <= 0)
            {
                Hide();
                return;
            }

            _text.text = Mathf.CeilToInt(_currentLeftTime).ToString();
        }
    }
}
