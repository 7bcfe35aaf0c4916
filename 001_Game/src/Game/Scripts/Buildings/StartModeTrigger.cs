/*
 * A trigger that asks to start its configured mode when the PlayerChecker reports the player
 * entering. The start goes through SceneCanvasManager's unlock popup: the first callback starts
 * the mode and the second does nothing.
 */
namespace Game.Scripts.Buildings
{
    using System.Collections.Generic;
    using GeneralPackage.Scripts.UI;
    using MapManagerPackage.Scripts.Conditions;
    using UI;
    using UnityEngine;

    public class StartModeTrigger : ActivateView
    {
        [SerializeField] private GameMode _startGameMode;
        
        [SerializeReference] private List<ConditionData> _showConditions;

        [SerializeField] private PlayerChecker _checker;
        
        private ConditionSubscriber _showSubscriber;
        
        private void Awake()
        {
            if (_showConditions != null)
            {
                // Every listed condition is added to one subscriber. The show and hide callbacks
                // are registered only after all of them.
                _showSubscriber = new ConditionSubscriber();
                
                foreach (var item in _showConditions)
                {
                    _showSubscriber.SubscribeTo(item);
                }

                _showSubscriber.SubscribeTo(
                    OnConditionShow,
                    OnConditionHide);
            }
            
            // Entering is not gated by whether this view is shown; the popup is requested on every
            // reported entry.
            _checker.OnPlayerEnter += OnPlayerEnter;
        }

        private void OnPlayerEnter()
        {
            SceneCanvasManager.Instance.UnlockPopupAction(
                () => { GameModeManager.StartMode(_startGameMode); },
                () => { });
        }

        private void OnDestroy()
        {
            _checker.OnPlayerEnter -= OnPlayerEnter;
            
            if (_showSubscriber != null)
                _showSubscriber.Clear();
        }
    }
}
