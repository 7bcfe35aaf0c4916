/*
 * Keeps one pip per mini-quest of a quest view, cloning the first pip when more are needed, and
 * marks each pip as completed, current or not active.
 */
using System.Collections.Generic;
using GeneralPackage.Scripts.Controllers;
using UnityEngine;

namespace Game.Scripts.UI
{
    public class MiniQuestsProgressUI : MonoBehaviour
    {
        [SerializeField] private List<MiniQuestsProgressItemUI> _items = new List<MiniQuestsProgressItemUI>();

        private IQuestView _questView;

        public void SetContent(IQuestView questView)
        {
            _questView = questView;
            UpdateView();
        }

        public void UpdateView()
        {
            int count = _questView.GetMaxMiniQuestsCount();
            // The completed count is the index of the current pip; for example, 2 completed marks
            // pips 0 and 1 as completed and pip 2 as current.
            int currentCount = _questView.GetCompletedMiniQuestCount();
            // Pips are only ever added, never removed. For example, with 3 pips and 5 needed, two
            // clones of pip 0 join its parent. Any pips past count are hidden in the loop below.
            if (_items.Count < count)
            {
                int delta = count - _items.Count;
                for (int i = 0; i < delta; i++)
                {
                    // This needs at least one pip in the serialized list to clone from.
                    _items.Add(Instantiate(_items[0], _items[0].transform.parent));
                }
            }

            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].SetActive(i < count);
                _items[i].UpdateView(i == currentCount, i < currentCount);
            }
        }
    }
}
