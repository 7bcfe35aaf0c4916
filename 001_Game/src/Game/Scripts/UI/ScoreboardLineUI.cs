using Game.Scripts.Clone;
using Game.Scripts.Common.ColorConfigData;
using Game.Scripts.Core.Utils;
using Game.Scripts.Game;
using GeneralPackage.Scripts.Common.Analytics;
using SaveManagerPackage.Scripts.SaveStates;
using TMPro;
using UnityEngine;

namespace Game.Scripts.UI
{
    /// <summary>
    /// One scoreboard row showing rank, name in the side's colour, and kills.
    /// </summary>
    public class ScoreboardLineUI : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _orderText;
        [SerializeField] private TextMeshProUGUI _nameText;
        [SerializeField] private TextMeshProUGUI _killText;
        [SerializeField] private TextMeshProUGUI _moneyText;

        [SerializeField] private Color _playerColor;

        private SideStatisticMatchState _state;
        private CloneSide _side;

        public void SetContent(CloneSide side, SideStatisticMatchState state)
        {
            _nameText.text = side.Name;
            _nameText.color = side.Color;
            _state = state;

            _side = side;
        }

        /// <summary>
        /// Order is printed as given, for example 1 becomes "#1".
        /// </summary>
        public void UpdateView(int order)
        {
            _orderText.text = $"#{order}";
            
            _killText.text = _state.Kills.ToString();

            var debugAnalyticsManager = DebugLogAnalyticsManager.TryGet();
            // When the debug analytics manager exists, the logged kill count replaces the live
            // value; SideId must be a valid key into TopInFinishInfo.
            if (debugAnalyticsManager != default)
            {
                _killText.text = debugAnalyticsManager.CurrentLogModel.FinishInfo.TopInFinishInfo[_side.Data.SideId].KillAccumulator.ToString();
            }
        }

        /// <summary>
        /// This always returns the live value, even when the display shows the debug value.
        /// </summary>
        public int GetKills()
        {
            return _state.Kills;
        }
    }
}
