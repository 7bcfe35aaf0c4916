using System;
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace MapManagerPackage.Scripts.Conditions
{
    /// <summary>
    /// Tracks one or more conditions and reports readiness, completion or progress through the
    /// callbacks passed to Init.
    /// </summary>
    public class ConditionSubscriber : IClear
    {
        private List<ConditionData> _conditionDatas;
        private Action _conditionCompleted;
        private Action _conditionUpdated;
        private bool _isReady;
        private bool _wasComplete;
        
        public bool IsReady => _isReady;

        public void Init(ConditionData conditionData, Action conditionNotReady,
            Action conditionCompleted,
            Action conditionUpdated, bool clearOnDestroy = true)
        {
            // Wraps a single condition in a list so both overloads share one setup path.
            var singleList = new List<ConditionData> {conditionData};
            Init(singleList, conditionNotReady, conditionCompleted, conditionUpdated, clearOnDestroy);
        }

        public void Init(List<ConditionData> conditionDatas, Action conditionNotReady, Action conditionCompleted,
            Action conditionUpdated, bool clearOnDestroy = true)
        {
            _conditionDatas = conditionDatas;
            var collection = _conditionDatas.FindAll(x => x is SimpleDuringCondition);
            foreach (var item in collection)
            {
                ((SimpleDuringCondition) item).ConditionNotReady += conditionNotReady;
            }
            
            // Taken once at Init; later decides whether an update that is not ready fires the
            // completed or the updated callback.
            _wasComplete = _conditionDatas.IsAllCompleted();
            _conditionCompleted = conditionCompleted;
            _conditionUpdated = conditionUpdated;

            collection = _conditionDatas.FindAll(x => x is IOnConditionUpdated);
            foreach (var item in collection)
            {
                ((IOnConditionUpdated) item).ConditionUpdated = OnConditionUpdated;
            }
            // May invoke conditionCompleted at once when every condition is already ready.
            UpdateIsReady();
        }

        private void UpdateIsReady()
        {
            // Null entries count as ready, and an empty list is ready because All returns true on
            // no elements.
            var result = _conditionDatas.All(x => x.IsSafeReady());
            _isReady = result;
            if (result)
            {
                _conditionCompleted?.Invoke();
            }
        }

        private void OnConditionUpdated()
        {
            UpdateIsReady();
            // When not ready, a subscriber that was complete at Init still gets the completed
            // callback; otherwise it gets the updated one.
            if (!_isReady)
            {
                if (_wasComplete)
                {
                    _conditionCompleted?.Invoke();
                }
                else
                {
                    _conditionUpdated?.Invoke();
                }
            }
        }

        /// <summary>
        /// Can run before Init, while the list is still null; afterwards no callback fires.
        /// </summary>
        public void Clear()
        {
            if (_conditionDatas != null)
            {
                var collection = _conditionDatas.FindAll(x => x is SimpleDuringCondition);
                foreach (var item in collection)
                {
                    ((SimpleDuringCondition) item).ConditionNotReady -= _conditionUpdated;
                }
            }

            _conditionCompleted = null;
            _conditionUpdated = null;
        }
    }
}
