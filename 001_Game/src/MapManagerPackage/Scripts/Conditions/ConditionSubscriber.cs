using System;
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Scripts.Common;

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
        private Action _conditionNotReady;
        private bool _isReady;
        private bool _wasComplete;
        
        public bool IsReady => _isReady;

        /// <summary>
        /// Starts with no conditions; add them with SubscribeTo before subscribing.
        /// </summary>
        public ConditionSubscriber()
        {
            _conditionDatas = new List<ConditionData>();
        }

        /// <summary>
        /// Tracks the conditions at once, so IsReady is current; callbacks can be added later.
        /// </summary>
        public ConditionSubscriber(List<ConditionData> conditionDatas)
        {
            Init(conditionDatas);
        }

        /// <summary>
        /// Tracks one condition; conditionCompleted runs each time it reports ready, at once if it
        /// already is.
        /// </summary>
        public ConditionSubscriber(Action conditionCompleted, ConditionData conditionData)
        {
            Init(conditionData, null, conditionCompleted, null);
        }

        public void Init(List<ConditionData> conditionDatas)
        {
            Init(conditionDatas, null, null, null);
        }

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
            _conditionNotReady = conditionNotReady;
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
            // Every later ConditionManager.UpdateCondition re-checks this subscriber; removed first
            // so a second Init does not subscribe twice.
            ConditionManager.OnConditionUpdated -= OnConditionUpdated;
            ConditionManager.OnConditionUpdated += OnConditionUpdated;
            // May invoke conditionCompleted at once when every condition is already ready.
            UpdateIsReady();
        }

        /// <summary>
        /// Adds a condition to the ones the next subscribe will track.
        /// </summary>
        public void SubscribeTo(ConditionData conditionData)
        {
            _conditionDatas.Add(conditionData);
        }

        /// <summary>
        /// Starts tracking the added conditions: conditionCompleted runs when all are ready,
        /// conditionNotReady when an update finds them not ready.
        /// </summary>
        public void SubscribeTo(Action conditionCompleted, Action conditionNotReady)
        {
            Init(_conditionDatas, conditionNotReady, conditionCompleted, conditionNotReady);
        }

        /// <summary>
        /// Adds a callback for when the conditions are ready; returns this subscriber for chaining.
        /// </summary>
        public ConditionSubscriber AddAction(Action action)
        {
            _conditionCompleted += action;
            return this;
        }

        /// <summary>
        /// Starts tracking with the callbacks added so far; they run at once if the conditions
        /// already hold.
        /// </summary>
        public void Subscribe()
        {
            Init(_conditionDatas, null, _conditionCompleted, _conditionUpdated);
        }

        /// <summary>
        /// Marks the subscriber ready from outside, e.g. once the rewarded video it waits for was
        /// watched, and runs the completed callbacks.
        /// </summary>
        public void Complete()
        {
            _isReady = true;
            _conditionCompleted?.Invoke();
        }

        /// <summary>
        /// Re-reads the conditions for owners that poll every frame. The completed callbacks run
        /// only on the call where the conditions become ready, so one of them may call Update again.
        /// </summary>
        public void Update(float deltaTime)
        {
            var wasReady = _isReady;
            _isReady = _conditionDatas.All(x => x.IsSafeReady());
            if (_isReady && !wasReady)
            {
                _conditionCompleted?.Invoke();
            }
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
                    ((SimpleDuringCondition) item).ConditionNotReady -= _conditionNotReady;
                }
            }

            ConditionManager.OnConditionUpdated -= OnConditionUpdated;
            _conditionCompleted = null;
            _conditionUpdated = null;
        }
    }
}
