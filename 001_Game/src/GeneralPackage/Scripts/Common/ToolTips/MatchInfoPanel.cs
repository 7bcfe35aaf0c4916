using GeneralPackage.Scripts.UI;
using TMPro;

using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// Feed panel taken from a pool; the injected return hook is how it goes back to the pool.
    /// </summary>
    public class MatchInfoPanel : ActivateView, IObjectPoolItem<MatchInfoPanel>
    {
        public TextMeshProUGUI _text;
        
        [SerializeField] private MoveUILogicData _moveData;

        private IReturnToObjectPool<MatchInfoPanel> _returnToObjectPool;
        private MatchInfoData _data;
        private MoveUILogic _moveUILogic;

        /// <summary>
        /// Must be called before Return so the panel knows which pool to go back to.
        /// </summary>
        public void Inject(IReturnToObjectPool<MatchInfoPanel> returnToObjectPool)
        {
            _returnToObjectPool = returnToObjectPool;
        }

        public void Return()
        {
            
        }

        public void SetContent(MatchInfoData data)
        {
            
        }

        protected override void OnHide()
        {
            
        }

        private void Clear()
        {
            
        }
        
        /// <summary>
        /// Clear runs on destroy so a panel destroyed outside the pool still releases what it
        /// holds.
        /// </summary>
        private void OnDestroy() => Clear();
    }
}
