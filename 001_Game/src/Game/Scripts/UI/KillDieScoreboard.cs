/*
 * Shows one side's kill and death counts from the saved match state on world-space text, with an
 * optional mining quest readout underneath. Awake hooks quest completion, and Init picks the
 * side's statistics object and subscribes to the kill and die events. Each of these events redraws
 * both numbers from that one stored state object. OnDestroy removes every subscription and clears
 * the mining logic.
 */
using Game.Scripts.Clone;
using Game.Scripts.Controllers;
using GeneralPackage;
using GeneralPackage.Scripts.Controllers;
using SaveManagerPackage.Scripts.SaveStates;
using TMPro;
using UnityEngine;

namespace Game.Scripts.UI
{
    public class KillDieScoreboard : MonoBehaviour, IPostInit
    {
        [SerializeField] private CloneSide _cloneSide;
        [SerializeField] private TextMeshPro _killText;
        [SerializeField] private TextMeshPro _dieText;
        
        [Header("Mining")]
        [SerializeField] private bool _isShowMiningInfo;
        [SerializeField] private TextMeshPro _miningText;
        
        private SideStatisticMatchState _state;
        private MiningQuestScoreboardLogic _miningQuestScoreboardLogic;

        private void Awake()
        {
            // This subscribes in Awake, before Init sets _state; a quest completing first would
            // make UpdateView read a null _state. OnDestroy unsubscribes.
            QuestsController.Instance.OnComplete += UpdateView;
        }

        public void Init()
        {
            // The player's side has its own counts; every other side shares the enemy counts.
            _state = _cloneSide == CloneSide.Player
                ? SaveManager.GameState.MatchState.Player
                : SaveManager.GameState.MatchState.Enemy;
            // Both numbers are drawn at once, so the board is correct before the first kill or die
            // event arrives.
            _killText.text = _state.Kills.ToString();
            _dieText.text = _state.Deaths.ToString();

            if (_isShowMiningInfo)
            {
                // The ??= reuses an existing logic object rather than making a new one when Init
                // runs again.
                _miningQuestScoreboardLogic ??= new MiningQuestScoreboardLogic();
                _miningQuestScoreboardLogic.Init(true, _miningText);
            }
            
            GameEvents.KillDieCloneActions.OnKill += OnKill;
            GameEvents.KillDieCloneActions.OnDie += OnDie;
        }

        /// <summary>
        /// The from and to sides are ignored. Any kill anywhere redraws, because the numbers are
        /// read from _state and not from the event.
        /// </summary>
        private void OnKill(CloneSide from, CloneSide to)
        {
            UpdateView();
        }
        
        private void OnDie(CloneSide from, CloneSide to)
        {
            UpdateView();
        }

        private void UpdateView()
        {
            _killText.text = _state.Kills.ToString();
            _dieText.text = _state.Deaths.ToString();
        }

        private void OnDestroy()
        {
            GameEvents.KillDieCloneActions.OnKill -= OnKill;
            GameEvents.KillDieCloneActions.OnDie -= OnDie;
            // Unsubscribing only while QuestsController is awake means Instance is not reached
            // after the controller is gone.
            if (QuestsController.IsAwake)
                QuestsController.Instance.OnComplete -= UpdateView;
            // The mining logic exists only when mining info was shown, so ?. skips Clear
            // otherwise.
            _miningQuestScoreboardLogic?.Clear();
        }
    }
}
