using System;
using Game.Scripts;
using GeneralPackage.Scripts.Inventory;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// Start step run once per shown tip; _isStarted guards against starting twice.
    /// </summary>
    public class StartBaseInfoLogic
    {
        private BaseInfoData _data;
        private bool _isStarted;

        /// <summary>
        /// Raised when the shown tip's collection is completed.
        /// </summary>
        public Action OnComplete;

        /// <summary>
        /// Income per second the tip shows.
        /// </summary>
        public double IncomePerSecond { get; private set; }

        /// <summary>
        /// Amount collected so far that the tip shows.
        /// </summary>
        public float CountCollecting { get; private set; }

        public void UpdateIncomePerSecondItems(double incomePerSecond)
        {
            IncomePerSecond = incomePerSecond;
        }

        public void UpdateCountCollecting(float countCollecting)
        {
            CountCollecting = countCollecting;
        }

        /// <summary>
        /// Ends the current start without raising OnComplete, so the next start can run.
        /// </summary>
        public void ForceEndOnComplete()
        {
            _isStarted = false;
        }

        /// <summary>
        /// Hands the collected items to the inventory and queues a tip with their icon, which the
        /// base info controller moves across the screen.
        /// </summary>
        public void StartMoving(ItemInstance itemInstance)
        {
            InventoryManager.AddToItem(itemInstance);
            CountCollecting = 0;

            if (BaseInfoController.IsAwake)
                BaseInfoController.Instance.AddData(new BaseInfoData { Icon = itemInstance.ItemAsset.Sprite, CanShow = () => true });
        }
        
        public void Init(BaseInfoData data)
        {
            _data = data;
            _isStarted = false;
        }

        /// <summary>
        /// Starts once while the tip can show, completing it: e.g. the income collected as the player steps on
        /// its point. The next start waits for ForceEndOnComplete.
        /// </summary>
        public void TryStart()
        {
            if (_isStarted || _data == null || _data.CanShow() == false)
                return;

            _isStarted = true;
            OnComplete?.Invoke();
        }

        public void Clear()
        {
            _data = null;
            _isStarted = false;
        }
    }
}
