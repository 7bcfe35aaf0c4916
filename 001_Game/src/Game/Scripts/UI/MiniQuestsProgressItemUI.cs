/*
 * Draws one mini-quest pip in one of three looks: current, completed, or not active.
 */
using GeneralPackage.Scripts.UI;
using UnityEngine;

namespace Game.Scripts.UI
{
    public class MiniQuestsProgressItemUI : ActivateView
    {
        [SerializeField] private GameObject _currentMiniQuestView;
        [SerializeField] private GameObject _completedMiniQuestView;
        [SerializeField] private GameObject _notActiveMiniQuestView;
        
        public void UpdateView(bool isCurrent, bool isCompleted)
        {
            _currentMiniQuestView.SetActive(isCurrent);
            _completedMiniQuestView.SetActive(isCompleted);
            // Not active is shown only when the pip is neither current nor completed.
            _notActiveMiniQuestView.SetActive(!isCurrent && !isCompleted);
        }
    }
}
