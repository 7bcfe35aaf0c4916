using System;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.Main.Scripts;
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
        public const string AttackAnimName = "Attack";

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

        /// <summary>
        /// Sends the unit on to the resolver's next position.
        /// </summary>
        protected virtual void UpdatePosition()
        {
            Data.MoveAgent.Agent.isStopped = false;
            Data.MoveAgent.TargetPosition = Data.Resolver.GetNextPosition();
        }

        /// <summary>
        /// Whether the enemy stands within the attack radius of the weapon the unit holds.
        /// </summary>
        protected bool IsEnemyInReach()
        {
            Weapon weapon = Data.WeaponsHolder.CurrentWeapon;

            return weapon != null && AIUnitUtils.IsNear(
                EnemyData.Enemy.PositionHolder.GetPosition(), Data.MoveAgent.transform.position, weapon.AttackRadius);
        }

        /// <summary>
        /// Starts a swing of the held weapon; its hit lands on the clip's attack event.
        /// </summary>
        protected void PlayAttack()
        {
            Weapon weapon = Data.WeaponsHolder.CurrentWeapon;

            Data.AnimatorHolder?.SetTrigger(weapon != null && weapon.UseAnotherAttackAnimationTrigger
                ? weapon.NewAttackAnimationTrigger
                : AttackAnimName);
        }

        /// <summary>
        /// The swing's hit: the enemy takes the unit's damage while it is still in reach.
        /// </summary>
        protected void TryHitEnemy()
        {
            if (EnemyData.HasEnemy() && IsEnemyInReach())
            {
                DamageManager.Damage(Data, EnemyData.Enemy, Data.HitEffectData, true);
            }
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
