using Game.Scripts.Game;
using GeneralPackage.Scripts.Common.Analytics;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.Common.Utils;
using Game.Scripts.UI.IconsData;
using Game.Scripts.UI.ScreenCanvasSystem.CanvasLogics;
using GeneralPackage;
using SaveManagerPackage.Scripts.Configs;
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

            HudControllers.Instance.ScreenCanvasSystem.ShowScreen<FinishMatchScreen>();
            _isShow = true;
            UpdateView();
        }

        private void UpdateView()
        {
            // The kill count is the player side's total from the saved match state.
            var winState = SaveManager.GameState.MatchState.Player;

            _killsText.text = winState.Kills.ToString();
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

            HudControllers.Instance.ScreenCanvasSystem.HideCurrentScreen();
            _isShow = false;
        }

        private void OnNextMatchButtonClicked()
        {
            // Navigation, analytics and clearing the match rewards all run before Hide, so the
            // rewards are cleared before the screen closes.
            GameNavigation.Instance.GoToMatch(GameMode.Tutorial, true, true);
            LogicalButtonClick.TryGet()?.Send("FinishMatchUI");
            ProgressionMatchDataController.MatchState.ClearRewards();
            Hide();
        }

        private void OnDestroy()
        {
            _nextMatchButton.onClick.RemoveAllListeners();
        }
    }
}
