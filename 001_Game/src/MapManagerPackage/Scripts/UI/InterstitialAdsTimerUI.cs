using GeneralPackage.Scripts.Common.Singleton;
using TMPro;
using UnityEngine;

namespace MapManagerPackage.Scripts.UI
{
    public class InterstitialAdsTimerUI : Singleton<InterstitialAdsTimerUI>
    {
        [SerializeField] TextMeshProUGUI _text;

        [SerializeField] int _addTime;

        /// <summary>
        /// Seconds still to count down; Show supplies the starting value.
        /// </summary>
        float _currentLeftTime;

        /// <summary>
        /// Hiding here means the countdown stays off screen until Show is called.
        /// </summary>
        void Awake()
        {
            Hide();
        }

        public void Show(float leftTime)
        {
        }

        public void Hide()
        {
        }

        void Update()
        {
        }

        void UpdateView(float deltaTime)
        {
        }
    }
}
