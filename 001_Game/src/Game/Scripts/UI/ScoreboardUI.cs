/*
 * Keeps a two-line scoreboard, one line for the player and one for the enemy, in step with the
 * game mode. Each qualifying mode change rebuilds the lines from the saved match state and starts
 * a delayed show. A rebuild clears the parent and the line list, instantiates one line per side
 * from the prefab, then sorts and numbers them. Once the panel is shown, kill and die events only
 * re-run that sorting and numbering. _lines is the list that SetContent fills and UpdateView
 * reorders.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using GeneralPackage;
using GeneralPackage.Scripts.Common.Extensions;
using GeneralPackage.Scripts.UI;
using SaveManagerPackage.Scripts.SaveStates;
using UnityEngine;

namespace Game.Scripts.UI
{
    /// <summary>
    /// Scoreboard with one line per side, rebuilt each time the game mode enters FullPause, Start
    /// or Play and hidden in any other mode.
    /// </summary>
    public class ScoreboardUI : ActivateView
    {        
        /// <summary>
        /// Lines are instantiated under this parent, and all of its children are removed on each
        /// rebuild.
        /// </summary>
        [SerializeField] private Transform _parent;
        [SerializeField] private ScoreboardLineUI _prefab;
        
        /// <summary>
        /// Seconds to wait after a mode change before showing. Zero or less is checked on the
        /// coroutine's first step, before any yield, so the panel shows at once.
        /// </summary>
        [SerializeField] private float _showDelay;
        
        /// <summary>
        /// Read again from the save on every rebuild.
        /// </summary>
        private MatchState _state;
        
        /// <summary>
        /// Lines in display order. UpdateView replaces the list with a sorted copy.
        /// </summary>
        private List<ScoreboardLineUI> _lines = new List<ScoreboardLineUI>();
        
        #region MonoBehaviour

        private void Awake()
        {
            // Subscribed in Awake rather than on show, so mode changes still reach the panel while
            // it is hidden. The handler is removed in OnDestroy.
            GameModeManager.OnModeUpdated += OnModeUpdated;
        }

        #endregion
        
        private void SetContent()
        {       
            _state = SaveManager.GameState.MatchState;
            
            // Without this, each rebuild would stack another pair of lines on the old ones.
            _parent.RemoveAllChildren(false);
            _lines.Clear();
            
            CreateLine(CloneSide.Player, _state.Player);
            CreateLine(CloneSide.Enemy, _state.Enemy);
            UpdateView();
        }
        
        private void CreateLine(CloneSide side, SideStatisticMatchState state)
        {
            var line = Instantiate(_prefab, _parent);
            line.SetContent(side, state);
            
            _lines.Add(line);
        }
        
        private void UpdateView()
        {
            // OrderBy is stable, with key 0 for the player and 1 for any other side. The player
            // line goes first and other lines keep their creation order, so [Enemy, Player]
            // becomes [Player, Enemy].
            _lines = _lines.OrderBy(line =>
            {
                if (line.Side == CloneSide.Player)
                    return 0;
                return 1;
            }).ToList();
            
            foreach (var line in _lines)
            {
                // Setting the sibling index makes the layout order follow the sorted list. The
                // place passed to the line is index + 1, so the player line gets 1 and the enemy
                // line gets 2.
                line.transform.SetSiblingIndex(
                    _lines.IndexOf(line)
                );
                line.UpdateView(_lines.IndexOf(line) + 1);
            }
        }

        /// <summary>
        /// Kills and deaths do not rebuild the lines. The existing lines are only re-sorted and
        /// renumbered.
        /// </summary>
        private void OnKill(CloneSide from, CloneSide to)
        {
            UpdateView();
        }
        
        private void OnDie(CloneSide from, CloneSide to)
        {
            UpdateView();
        }

        protected override void OnShow()
        {
            base.OnShow();
            
            // These events are subscribed when the panel is shown and removed in OnDestroy.
            Controllers.GameEvents.KillDieCloneActions.OnKill += OnKill;
            Controllers.GameEvents.KillDieCloneActions.OnDie += OnDie;
        }

        /// <summary>
        /// FullPause and Start also rebuild the content, but the delayed show below displays the
        /// panel only if the mode is Play when the delay ends.
        /// </summary>
        private void OnModeUpdated(GameMode mode)
        {
            // FullPause, Start and Play fall through to the rebuild. Every other mode hides the
            // panel and returns before anything is rebuilt.
            switch (mode)
            {
                case GameMode.FullPause:
                case GameMode.Start:
                case GameMode.Play:
                    break;
                
                default:
                    Hide();
                    return;
            }      
          
            SetContent();
            
            // Each qualifying mode change starts its own coroutine.
            StartCoroutine(ShowWithDelay(_showDelay));
        }

        private IEnumerator ShowWithDelay(float delay)
        {
            // Counts the delay down by frame time. The mode is checked only once, when the delay
            // runs out, and the coroutine ends whether or not it shows the panel. For example, a
            // 0.5 s delay at 60 fps waits about 30 frames.
            while(true)
            {
                if(delay > 0f)
                    delay -= Time.deltaTime;
                
                if(delay <= 0f)
                {
                    if (GameMode.Play == GameModeManager.Mode)
                        Show();
                    
                    break;
                }
                
                yield return null;
            }
        }

        private void OnDestroy()
        {
            GameModeManager.OnModeUpdated -= OnModeUpdated;

            Controllers.GameEvents.KillDieCloneActions.OnKill -= OnKill;
            Controllers.GameEvents.KillDieCloneActions.OnDie -= OnDie;
        }
    }
}
