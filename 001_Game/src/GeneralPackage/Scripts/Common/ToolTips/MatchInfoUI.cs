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
            _panelsPool = new FixedObjectPool<MatchInfoPanel>();
            _panelsPool.Init(_prefab, _parent, MaxInfoCount);
            _dataQueue = new Queue<MatchInfoData>();
            _delayLogic = new WaitTimeLogic();
        }
        
        /// <summary>
        /// The entry starts at the feed's start point and waits its turn.
        /// </summary>
        public void AddData(MatchInfoData data)
        {
            data.StartPosition = _startPoint.position;
            _dataQueue.Enqueue(data);
            TryShow();
        }

        /// <summary>
        /// The delay only starts when at least one entry is waiting.
        /// </summary>
        private void TryShow()
        {
            if (_dataQueue.Count > 0)
                StartDelay();
        }

        /// <summary>
        /// Shows the next entry on a free panel, then waits _delay before the next; with every
        /// panel in use the entry waits another delay.
        /// </summary>
        private void StartDelay()
        {
            if (_delayLogic.IsDuringWait)
                return;

            _delayLogic.Restart(TryShow, _delay);

            if (_panelsPool.TryGet(out MatchInfoPanel panel))
                panel.SetContent(_dataQueue.Dequeue());
        }
        
        private void Update()
        {
            _delayLogic?.DoUpdate(Time.deltaTime);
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
