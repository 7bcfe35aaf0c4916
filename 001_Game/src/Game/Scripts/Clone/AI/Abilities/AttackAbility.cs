using Game.Scripts.Clone.Context;
using GeneralPackage.Scripts;
using GeneralPackage.Scripts.Custom;
using UnityEngine;

namespace Game.Scripts.Clone.AI.Abilities
{
    public class AttackAbility : Ability, IBossAbility
    {
        private AttackAbilityData _data;
        
        private bool _isPlaying;
        public BossAIData BossData { get; private set; }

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
                if (_context.Target.HaveTarget)
                {
                    float distanceToTarget = Vector3.Distance(
                        _context.Unit.transform.position, _context.Unit.AttackTargetPosition);
                    // The attack reaches out to the target's distance plus its attack radius. For
                    // example, with Distance 2 and AttackRadius 1.5, a target 3 away is in range.
                    result = distanceToTarget < _context.Target.Distance + _context.Target.AttackRadius;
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
            // The property names are inverted: when the target should be watched, the data's own
            // angle is used, otherwise the target's rotation angle.
            float attackRotationAngle = !_data.DoNotLookTargetWhileAttack? 
                _data.AttackRotationAngle : _context.Target.RotationAngle;
            
            // The angle passed is 360 minus the attack angle; for example, an attack angle of 30
            // gives 330.
            _context.Unit.RotateTo(_context.Unit.EnemyPosition, 360 - attackRotationAngle);
            _context.Unit.ForceUpLookByTarget();

            if(_context.Context.BossData.AttackEventController.TryGetUnit(
                _data.AreaTag, out Unit unit, _context.Unit) )
            {
                _context.UpdateLookTargetPosition(unit.transform.position);
            }
            
            _context.Unit.Animator.SetTrigger(_data.TriggerName);

            _isPlaying = true;
        }

        /// <summary>
        /// Empty, so nothing here ends the attack; _isPlaying and the cooldown are reset only in
        /// OnAttackAnim.
        /// </summary>
        public override void DoUpdate(float delta)
        {
            
        }

        private void OnAttackAnim()
        {
            DependencyInjection.DependencyContainer.TryGet(out EntityManager entityManager);
            
            if (_context.Context.BossData.AttackEventController.TryGetUnit(
                    _data.AreaTag, out Unit unit, _context.Unit) )
            {
                entityManager.CreateEffect(_data.HitEffect, _context.Unit.transform.position);

                // The else branch also runs for hostile units that are not damageable, which can
                // destroy a static part even in hostile mode.
                if (unit is IDamageable damageable && _data.IsFriendly == false)
                {
                    damageable.Damage(conditionDie:true, isIgnoreDefense:true, damage:_data.Attack);
                    unit.ApplyKnockback(_context.Unit.transform.forward, _data.KnockbackPower);
                    unit.ApplyKnockdownTime(_data.DelayAfterKnockback);
                }
                else
                {
                    if (unit is MovableStaticPart staticPart)
                    {
                        staticPart.Init(null);
                        staticPart.DestroySelf();
                    }
                    
                    if (unit is IDamageable damageable1)
                    {
                        damageable1.Damage(_data.Attack);
                    }   
                }
            }
            
            
            _isPlaying = false;
            // The cooldown restarts when the hit lands, not when the attack is cast.
            _cooldown = _data.Cooldown;
        }
        
        private void OnEndAttackAnim()
        {
        }

        public override void Clear(bool onDestroy)
        {
            base.Clear(onDestroy);
            
            _isPlaying = false;
        }
    }
}
