using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts;
using UnityEngine;

namespace Game.Scripts.Clone.AI.Abilities
{
    public class AttackAbility : Ability, IBossAbility
    {
        private AttackAbilityData _data;
        
        private bool _isPlaying;
        public BossAIData BossData { get; private set; }

        public AttackAbility(AttackAbilityData data)
        {
            _data = data;
        }

        public override void Prepare()
        {
            base.Prepare();
            
            _cooldown = _data.Cooldown;
        }

        public override bool IsAvailable()
        {
            bool result;

            if (_isPlaying == false)
            {
                result = CanAttack();
            }
            else
            {
                result = IsPlay();
            }

            return result;
        }

        private bool CanAttack()
        {
            bool result;
            
            bool readyToUse = IsReadyToUse();
            
            if (readyToUse)
            {
                if (EnemyData.HasEnemy())
                {
                    Vector3 position = Data.PositionHolder.GetPosition();
                    float distanceToTarget = Vector3.Distance(
                        position, EnemyData.Enemy.PositionHolder.GetAttackPosition(position));
                    // The attack reaches out to the unit's attack distance from the point it attacks
                    // the enemy at. For example, with AttackDistance 2, a point 1.5 away is in range.
                    result = distanceToTarget < Data.TransformRotator.AttackDistance;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }
        
        public override bool IsPlay()
        {
            return _isPlaying;
        }

        public override void Play()
        {
            // The unit turns toward its enemy as the attack starts.
            Data.TransformRotator.LookTowards(
                EnemyData.Enemy.PositionHolder.GetPosition() - Data.PositionHolder.GetPosition());
            
            Data.AnimatorHolder.SetTrigger(_data.TriggerName);
            // The hit lands on the attack animation's event.
            _context.OnAttackAnim = OnAttackAnim;
            _context.OnEndAttackAnim = OnEndAttackAnim;

            _isPlaying = true;
        }

        /// <summary>
        /// Keeps the unit turned toward its enemy while the swing plays; nothing here ends the attack:
        /// _isPlaying and the cooldown are reset only in
        /// OnAttackAnim.
        /// </summary>
        public override void DoUpdate(float delta)
        {
            if (_isPlaying && EnemyData.HasEnemy())
            {
                Data.TransformRotator.LookTowards(
                    EnemyData.Enemy.PositionHolder.GetPosition() - Data.PositionHolder.GetPosition());
            }
        }

        private void OnAttackAnim()
        {
            if (EnemyData.HasEnemy())
            {
                // The enemy takes the unit's damage; units here have no knockback, so a hit is
                // damage alone.
                ITargetData unit = (ITargetData)Data;
                DamageManager.Damage(unit, EnemyData.Enemy, (unit as UnitData)?.HitEffectData, true);
                }
            
            _isPlaying = false;
            // The cooldown restarts when the hit lands, not when the attack is cast.
            _cooldown = _data.Cooldown;
        }
        
        /// <summary>
        /// The clip is over: its events no longer reach this ability.
        /// </summary>
        private void OnEndAttackAnim()
        {
            _context.OnAttackAnim = null;
            _context.OnEndAttackAnim = null;
        }

        public override void Clear(bool onDestroy)
        {
            base.Clear(onDestroy);
            
            _isPlaying = false;
        }
    }
}
