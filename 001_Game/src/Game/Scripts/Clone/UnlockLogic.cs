using System;
using System.Collections.Generic;
using Game.Scripts.Upgrades;
using MapManagerPackage.Scripts.Conditions;

namespace Game.Scripts.Clone
{
    public class UnlockLogic<T> : IClear
    {
        private T _currentData;
        private int _currentIndex;
        private GeneralUnlockData<T> _data;
        private Action _onUnlock;
        private bool _isInit;

        public T CurrentData => _currentData;

        /// <summary>
        /// Starts on Default, before any entry is unlocked.
        /// </summary>
        public UnlockLogic(GeneralUnlockData<T> data)
        {
            _data = data;
            _currentIndex = -1;
        }

        /// <summary>
        /// The entry at the data's current unlock index, Default while nothing is unlocked.
        /// </summary>
        public T GetCurrentData() => GetTargetByIndex(_data.CurrentUnlockIndex);

        /// <summary>
        /// Index -1 gives Default, any other index that entry of the data.
        /// </summary>
        public T GetTargetByIndex(int index) => index < 0 ? _data.Default : _data.Datas[index].New;

        /// <summary>
        /// The entry at the index as a one-item list.
        /// </summary>
        public List<T> GetTargetsByIndex(int index) => new List<T> { GetTargetByIndex(index) };

        /// <summary>
        /// Init runs only once; later calls are ignored even with different data or callbacks.
        /// </summary>
        public void Init(GeneralUnlockData<T> data, Action onUnlock)
        {
            if (_isInit == true)
            {
                return;
            }

            _isInit = true;
            _data = data;
            _onUnlock = onUnlock;
            
            // Every condition update may reach a further entry.
            ConditionManager.OnConditionUpdated += OnConditionUpdated;
            OnConditionUpdated();
        }

        private void OnConditionUpdated()
        {
            var wasUnlock = false;
            
            if (_data.HaveUnlockData)
            { 
                TryUnlockData(ref wasUnlock);
            }
            
            // The unlock callback fires only when unlock data existed and a skin was chosen.
            TryNotifyOnUnlock(wasUnlock);
        }

        private void TryUnlockData(ref bool wasUnlock)
        {
            // Takes the entry the conditions now reach, once, e.g. current index 2 selects skin 3 when its condition holds.
            int index = _data.CurrentUnlockIndex;

            if (index == _currentIndex)
                return;

            _currentIndex = index;
            _currentData = GetTargetByIndex(_currentIndex);
            wasUnlock = true;
        }

        private void TryNotifyOnUnlock(bool wasUnlock)
        {
            if (wasUnlock == false)
            {
                return;
            }
            
            _onUnlock?.Invoke();
        }

        public void Clear()
        {
            ConditionManager.OnConditionUpdated -= OnConditionUpdated;
        }
    }
}
