/*
 * A pooled feed entry. The pool injects itself when the panel is created, and SetContent writes
 * the text, shows the panel and starts its rise from the data's start position. When MoveUILogic
 * hides the panel at the end of the move, OnHide cancels the tween, drops the data and returns the
 * panel to the pool.
 */
using GeneralPackage.Scripts.UI;
using TMPro;

using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    public class MatchInfoPanel : ActivateView, IObjectPoolItem<MatchInfoPanel>
    {
        public TextMeshProUGUI _text;
        
        [SerializeField] private MoveUILogicData _moveData;

        private IReturnToObjectPool<MatchInfoPanel> _returnToObjectPool;
        private MatchInfoData _data;
        private MoveUILogic _moveUILogic;

        public void Inject(IReturnToObjectPool<MatchInfoPanel> returnToObjectPool)
        {
            _returnToObjectPool = returnToObjectPool;
        }

        /// <summary>
        /// The panel moves itself and hides at the end of its move.
        /// </summary>
        protected override void OnInit()
        {
            _moveUILogic = new MoveUILogic();
            _moveUILogic.Init(_moveData, transform, gameObject);
        }

        /// <summary>
        /// Needs Inject to have run; a panel made outside the pool has nowhere to return.
        /// </summary>
        public void Return()
        {
            Clear();
            _returnToObjectPool.Return(this);
        }

        public void SetContent(MatchInfoData data)
        {
            _data = data;
            _text.text = data.Text;
            Show();
            _moveUILogic.StartMove(data.StartPosition);
        }

        /// <summary>
        /// A hidden panel goes back to the pool.
        /// </summary>
        protected override void OnHide()
        {
            Return();
        }

        private void Clear()
        {
            _moveUILogic?.Clear();
            _data = null;
        }
        
        /// <summary>
        /// Cancels the running tween so it no longer calls into a destroyed panel.
        /// </summary>
        private void OnDestroy() => Clear();
    }
}
