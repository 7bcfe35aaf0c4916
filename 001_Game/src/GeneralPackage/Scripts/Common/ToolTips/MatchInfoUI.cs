using System.Collections.Generic;
using GeneralPackage.Scripts.Common.Singleton;
using GeneralPackage.Scripts.UI;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// Queues feed entries and shows them through a pool capped at MaxInfoCount, spaced by _delay.
    /// </summary>
    public class MatchInfoUI : Singleton<MatchInfoUI>
    {
        [SerializeField] private int MaxInfoCount;
        [SerializeField] private float _delay;
        [SerializeField] private Transform _parent;
        [SerializeField] private Transform _startPoint;
        [SerializeField] private MatchInfoPanel _prefab;

        private FixedObjectPool<MatchInfoPanel> _panelsPool;
        private WaitTimeLogic _delayLogic;
        private Queue<MatchInfoData> _dataQueue;

        public void Init()
        {
            
        }
        
        public void AddData(MatchInfoData data)
        {
            
        }

        /// <summary>
        /// The delay only starts when at least one entry is waiting.
        /// </summary>
        private void TryShow()
        {
            if (_dataQueue.Count > 0)
                StartDelay();
        }

        private void StartDelay()
        {
            
        }
        
        private void Update()
        {
            
        }
        
        /// <summary>
        /// Clears the pool when this object is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            _panelsPool.Clear();
        }
    }
}
