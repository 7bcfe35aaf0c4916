using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Utils;
using MapManagerPackage.Scripts.Conditions;
using System;
using Object = UnityEngine.Object;

namespace Game.Scripts.ArenaEvent
{
    /// <summary>
    /// Base class for timed arena events; the weight it exposes through IGetWeight drives random
    /// selection.
    /// </summary>
    public abstract class ArenaEvent : IGetWeight
    {
        private ConditionSubscriber _conditionSubscriber;
        private ArenaEventData _data;
        private bool _isActivate;
        /// <summary>
        /// Times how long an activated event runs before it is deactivated.
        /// </summary>
        private WaitTimeLogic _durationLogic;

        public ArenaEventData Data
        {
            get => _data;
            private set => _data = value;
        }

        /// <summary>
        /// Subclasses override this to block selection while they cannot start.
        /// </summary>
        public virtual bool IsReady => _isActivate == false && _conditionSubscriber.IsReady;
        public bool IsActivate => _isActivate;

        /// <summary>
        /// An event gets its data where the data creates it.
        /// </summary>
        protected ArenaEvent(ArenaEventData data)
        {
            Data = data;
            InitConditionSubscriber();
        }

        private void InitConditionSubscriber()
        {
            _conditionSubscriber = new ConditionSubscriber();
            _conditionSubscriber.Init(_data.ActivateCondition, null, null, null);
        }

        /// <summary>
        /// Starts the event for its duration; subclasses add what it brings into the arena.
        /// </summary>
        public virtual void Activate()
        {
            _isActivate = true;
            _durationLogic = new WaitTimeLogic(_data.Duration, Deactivate);
        }

        /// <summary>
        /// The owner calls this every frame with the frame's delta time.
        /// </summary>
        public void DoUpdate(float deltaTime)
        {
            if (_isActivate == false)
                return;

            // The duration may end the event; the rest of the frame's work is then skipped.
            _durationLogic.DoUpdate(deltaTime);

            if (_isActivate)
                OnUpdated(deltaTime);
        }

        protected virtual void OnUpdated(float deltaTime)
        {
        }

        public virtual void Deactivate()
        {
            _isActivate = false;
            _durationLogic?.Stop();
            Clear(false);
        }

        /// <summary>
        /// The onDestroy flag tells subclasses the scene is being destroyed, not just that the
        /// event ended.
        /// </summary>
        public virtual void Clear(bool onDestroy)
        {
            if (onDestroy)
                _conditionSubscriber.Clear();
        }

        public float GetWeight => _data.Weight;
    }
}
