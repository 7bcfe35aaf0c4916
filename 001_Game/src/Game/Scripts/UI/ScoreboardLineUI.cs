/*
 * One row of a match scoreboard for a side. SetContent fixes the side, its name, its name colour
 * and its statistics object. UpdateView then writes the rank and the kill count from that object,
 * and GetKills returns the same count.
 */
using Game.Scripts.Clone;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.ToolTips;
using SaveManagerPackage.Scripts.SaveStates;
using TMPro;
using UnityEngine;

namespace Game.Scripts.UI
{
    public class ScoreboardLineUI : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _orderText;
        [SerializeField] private TextMeshProUGUI _nameText;
        [SerializeField] private TextMeshProUGUI _killText;
        [SerializeField] private TextMeshProUGUI _moneyText;

        [SerializeField] private Color _playerColor;

        private SideStatisticMatchState _state;
        private CloneSide _side;

        public CloneSide Side => _side;

        /// <summary>
        /// The name is the one the match feed uses, in the side's name colour.
        /// </summary>
        public void SetContent(CloneSide side, SideStatisticMatchState state)
        {
            // The name comes from MatchInfoController and the colour from GeneralSettings, both
            // looked up once by side.
            _nameText.text = MatchInfoController.Instance.GetName(side);
            _nameText.color = GeneralSettings.Instance.GetNameColor(side);
            _state = state;

            _side = side;
        }

        /// <summary>
        /// SetContent must run first, since this reads _state. For example, order 1 shows as "#1".
        /// </summary>
        public void UpdateView(int order)
        {
            _orderText.text = $"#{order}";
            
            _killText.text = _state.Kills.ToString();
        }

        /// <summary>
        /// The live kill count of the side.
        /// </summary>
        public int GetKills()
        {
            return _state.Kills;
        }
    }
}
