using System;
using Game.Scripts.Gameplay;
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
            // Assumes the unlock data is star-based; any other GeneralUnlockData subtype casts to
            // null and throws on the next line.
            var skinByStars = _data as GeneralUnlockByStarData<T>;

            // Takes the entry after the current index, e.g. current index 2 selects skin 3.
            _currentIndex = skinByStars.GetCurrentIndex() + 1;
            _currentData = skinByStars.GetSkin(_currentIndex);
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
        }
    }
}
