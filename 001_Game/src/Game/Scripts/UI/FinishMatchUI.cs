using Game.Scripts.Buildings;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Common.Utils;
using AnalyticsPackage.Scripts;
using GeneralPackage;
using SaveManagerPackage.Scripts.SaveStates;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI
{
    /// <summary>
    /// End-of-match screen that shows the kill total and sends the player on to the next match.
    /// </summary>
    public class FinishMatchUI : Singleton<FinishMatchUI>
    {
        [SerializeField] private TextMeshProUGUI _killsText;
        [SerializeField] private Button _nextMatchButton;
        /// <summary>
        /// The screen object switched on by Show and off by Hide.
        /// </summary>
        [SerializeField] private CanvasGroup _screen;

        private bool _isShow;

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            _nextMatchButton.onClick.AddListener(OnNextMatchButtonClicked);
        }

        /// <summary>
        /// The _isShow guard keeps repeated Show calls from pushing the screen more than once.
        /// </summary>
        public void Show()
        {
            if (_isShow)
            {
                return;
            }

            _screen.gameObject.SetActive(true);
            _isShow = true;
            UpdateView();
        }

        private void UpdateView()
        {
            // The kill count is the player side's total from the saved match state.
            _killsText.text = SaveManager.GameState.MatchState.Player.Kills.ToString();
        }

        /// <summary>
        /// HideCurrentScreen closes whatever screen is on top, so the guard stops it closing an
        /// unrelated screen when this one is not shown.
        /// </summary>
        public void Hide()
        {
            if (!_isShow)
            {
                return;
            }

            _screen.gameObject.SetActive(false);
            _isShow = false;
        }

        private void OnNextMatchButtonClicked()
        {
            // Clearing the match rewards, analytics and navigation all run before Hide, so the
            // rewards are cleared before the screen closes (leaving Finish mode hides it too).
            SaveManager.GameState.MatchState.ClearRewards();
            ProxyAnalytics.SendButtonClick("FinishMatchUI");
            GameModeManager.StartMode(GameMode.Play);
            Hide();
        }

        private void OnDestroy()
        {
            _nextMatchButton.onClick.RemoveAllListeners();
        }
    }
}
