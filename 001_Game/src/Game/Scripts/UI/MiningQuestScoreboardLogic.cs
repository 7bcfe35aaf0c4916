/*
 * Writes the mining quest's current/needed value on a text, refreshing it when a new tower is
 * reached or a block is destroyed. Init subscribes and draws once, and Clear removes both
 * subscriptions.
 */
using Game.Scripts.Controllers;
using GeneralPackage.Scripts.Controllers;
using SaveManagerPackage.Scripts.SaveStates;
using TMPro;

namespace Game.Scripts.UI
{
    public class MiningQuestScoreboardLogic
    {
        private TextMeshPro _text;
        private GeneralPackage.Scripts.Controllers.MiningQuest _miningQuest;

        private bool _isShow;
        
        private bool IsActive => _text.gameObject.activeInHierarchy;

        public void Init(bool isShow, TextMeshPro text)
        {
            _isShow = isShow;
            _text = text;
            
            GameEvents.MiningQuest.OnReachNewTower += UpdateView;
            GameEvents.Collected.OnAfterBlockDestroy += UpdateView;
            
            UpdateView();
        }

        private void UpdateView()
        {
            if (!_isShow)
            {
                return;
            }

            // The quest is looked up again on every refresh. While no mining quest is active,
            // nothing is written and the text keeps its old value.
            _miningQuest = QuestsController.IsAwake ? QuestsController.Instance.Quest as GeneralPackage.Scripts.Controllers.MiningQuest : null;
            if (_miningQuest == null)
            {
                return;
            }

            // An inactive text is skipped and keeps its old value until an event arrives while it
            // is visible.
            if (!IsActive)
            {
                return;
            }
            
            _text.text = $"{_miningQuest.CurrentItemValue}/{_miningQuest.NeedItemValue}";
        }

        public void Clear()
        {
            GameEvents.MiningQuest.OnReachNewTower -= UpdateView;
            GameEvents.Collected.OnAfterBlockDestroy -= UpdateView;
        }
    }
}
