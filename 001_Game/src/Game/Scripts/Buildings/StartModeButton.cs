/*
 * A UI button that starts its configured game mode when clicked. If a show condition is set, the
 * condition's subscriber drives ActivateView's show and hide callbacks.
 */
namespace Game.Scripts.Buildings
{
    using GeneralPackage.Scripts.UI;
    using MapManagerPackage.Scripts.Conditions;
    using UnityEngine;
    using UnityEngine.UI;

    public class StartModeButton : ActivateView
    {
        [SerializeField] private GameMode _startGameMode;
        
        [SerializeReference] private ConditionData _showCondition;

        [SerializeField] private Button _button;
        
        private ConditionSubscriber _showSubscriber;
        
        private void Awake()
        {
            // Without a condition no subscriber is created, and visibility is left to
            // ActivateView.
            if (_showCondition != null)
            {
                _showSubscriber = _showCondition.CreateConditionSubscriber();
                _showSubscriber.SubscribeTo(
                    OnConditionShow,
                    OnConditionHide);
            }
            
            _button.onClick.AddListener(OnButtonClicked);
        }

        private void OnButtonClicked()
        {
            GameModeManager.StartMode(_startGameMode);
        }

        private void OnDestroy()
        {
            _button.onClick.RemoveListener(OnButtonClicked);
            
            // The subscriber exists only when a condition was set in Awake.
            if (_showSubscriber != null)
                _showSubscriber.Clear();
        }
    }
}
