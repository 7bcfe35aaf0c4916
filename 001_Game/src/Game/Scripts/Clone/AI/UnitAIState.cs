using System;
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    /// <summary>
    /// Base for one AI state; each subclass is picked by its Type, so no two states in a unit's
    /// list should share a Type.
    /// </summary>
    [Serializable]
    public abstract class UnitAIState
    {
        public abstract UnitActionType Type { get; }

        public const string IdleAnimName = "Idle";
        public const string RunAnimName = "Run";
        public const string DieAnimName = "Die";
        public const string InitAnimName = "Init";

        [SerializeField] protected string _startStateAnimName;

        protected UnitAI _context;

        protected UnitAIData Data => _context.Data;
        protected CloneEnemyData EnemyData => Data.CloneEnemyData;

        /// <summary>
        /// Must be called before Start or DoUpdate, since Data and EnemyData read through the
        /// context.
        /// </summary>
        public virtual void Init(UnitAI context)
        {
            _context = context;
        }

        public abstract void Start();
        public virtual void End()
        {
        }

        /// <summary>
        /// Called when the unit is reset, separately from End; use it to restore visuals or state
        /// changed while running.
        /// </summary>
        public virtual void Clear()
        {
        }

        public abstract void DoUpdate(float delta);

        protected void StopMove()
        {
            Data.MoveAgent.StopMove();
        }

        protected virtual void UpdatePosition()
        {
        }

        /// <summary>
        /// Takes the unit's nearest enemy when it stands within the detect radius of the point;
        /// otherwise the enemy is left as it was.
        /// </summary>
        protected bool TrySetNearestEnemy(Vector3 point)
        {
            ITargetData enemy = Data.GetNearestEnemy();

            if (enemy == null || AIUnitUtils.IsNear(enemy.PositionHolder.GetPosition(), point, Data.DetectRadius) == false)
                return false;

            Data.SetEnemy(enemy);
            return true;
    }
}
}
