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
        public virtual bool IsReady { get; }
        public bool IsActivate => _isActivate;

        private void InitConditionSubscriber()
        {
        }

        public virtual void Activate()
        {
        }

        /// <summary>
        /// The owner calls this every frame with the frame's delta time.
        /// </summary>
        public void DoUpdate(float deltaTime)
        {
        }

        protected virtual void OnUpdated(float deltaTime)
        {
        }

        public virtual void Deactivate()
        {
        }

        /// <summary>
        /// The onDestroy flag tells subclasses the scene is being destroyed, not just that the
        /// event ended.
        /// </summary>
        public virtual void Clear(bool onDestroy)
        {
        }

        public float GetWeight { get; }
    }
}
