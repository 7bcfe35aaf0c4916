using Game.Scripts.DependencyInjection;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts;
using GeneralPackage.Scripts.Custom;
using UnityEngine;

namespace Game.Scripts.Clone.AI.Abilities
{
    public class AoeAttackAbility : Ability, IBossAbility
    {
        private AoeAttackAbilityData _data;
        private GameObject _circleVisionGO;

        private AoeCircleVision _circleVision;
        private bool _isPlaying;
        private float _currentAoeDelay;
        private float _startEffectDelay;
        private bool _wasShowStartEffect;
        private AllKillUnitsInRadiusRule _damageRule;
        
        public BossAIData BossData { get; private set; }

        public override void Prepare()
        {
            base.Prepare();
            
            // The ability starts on a full cooldown, so it cannot fire right after it is prepared.
            _cooldown = _data.Cooldown;

            if (_circleVisionGO != null)
            {
                _circleVision = _circleVisionGO.GetComponent<AoeCircleVision>();
            }
            
            if (_circleVision != null)
            {
                _circleVision.Init(_data.Radius, _data.AoeDelay);
            }
            
            _currentAoeDelay = _data.AoeDelay;
            _startEffectDelay = _data.StartEffectDelay;
            // True here means the warning circle is still waiting to be shown for the current
            // cast.
            _wasShowStartEffect = true;
        }

        public override bool IsAvailable()
        {
            bool result;

            bool readyToUse = IsReadyToUse();

            if (readyToUse && _isPlaying == false)
            {
                // A zero radius is treated as a melee attack, and the check box uses the navmesh
                // stopping distance as its half-size. Any other radius uses the large default, so
                // any unit on the layer mask makes the ability available.
                float distance = 9999999;
                
                bool isMelee = _data.Radius == 0;
                
                if(isMelee)
                {
                    distance = _context.Target.NavMesh.stoppingDistance;
                }
                
                // Physics.CheckBox takes half-extents, so a distance d gives a box 2d wide around
                // the offset point.
                result = Physics.CheckBox(_context.Unit.transform.position + _data.Offset, Vector3.one * distance, _context.Unit.transform.rotation, _context.Context.BossData.AttackEventController.CurrentLayerMask);
            }
            else
            {
                // While the ability is playing or cooling down, it reports as available only while
                // it is still playing.
                result = IsPlay();
            }

            return result;
        }

        public override bool IsPlay()
        {
            return _isPlaying;
        }

        public override void Play()
        {
            // Nothing starts when no unit is found for the area tag; _isPlaying stays false, so
            // the check is tried again later.
            if (_context.Context.BossData.AttackEventController.TryGetUnit(
                    _data.AreaTag, out Unit unit, _context.Unit) == true)
            {
                _context.Unit.Animator.SetTrigger(_data.TriggerName);
                _context.Unit.RotateTo(unit.transform.position, isShouldRotation: true);
                _context.UpdateLookTargetPosition(unit.transform.position);

                if (_circleVisionGO != null)
                {
                    // The offset is in local space, so the warning circle follows the boss's
                    // facing.
                    _circleVisionGO.transform.position = _context.Unit.transform.TransformPoint(
                        _data.Offset);
                }
                
                // The damage rule is built when the attack is cast, centred on the unit's
                // transform. It is read at the moment of impact, so units that move in or out
                // before the delay ends are still counted.
                _damageRule = new AllKillUnitsInRadiusRule(
                    _context.Unit.transform, _context.Context.BossData.AttackEventController.CurrentLayerMask, _data.Radius);
                
                _isPlaying = true;
            }
        }

        public override void DoUpdate(float delta)
        {
            UpdateAoeCircleVision(delta);
            TryStartEffect(delta);
        }

        private void UpdateAoeCircleVision(float delta)
        {
            // This counts down every frame, even when no attack is playing, so the circle can run
            // before an attack is cast.
            _currentAoeDelay -= delta;
            
            if (_circleVision != null && _currentAoeDelay <= 0 && _wasShowStartEffect)
            {
                _circleVision.Run();

                _wasShowStartEffect = false;
            }
        }

        private void TryStartEffect(float delta)
        {
            if (_isPlaying == true)
            {
                // The effect fires when this reaches zero or below. For example, with
                // StartEffectDelay 1.5 at 60 fps, it fires after about 90 frames.
                _startEffectDelay -= delta;
                
                if(_startEffectDelay <= 0)
                {
                    // Damage is applied first; after that the delays are reset for the next cast.
                    OnAttackAnim();
                    OnEndAttackAnim();
                }
            }
        }
        
        private void OnAttackAnim()
        {
            // The return value is not checked, so entityManager is used even if the lookup failed.
            DependencyContainer.TryGet(out EntityManager entityManager);

            if (_data.KillEffect != null)
            {
                entityManager.CreateEffect(
                            _data.KillEffect, _context.Unit.transform.position);
            }
            
            foreach (Unit damageableUnit in _damageRule.Activate())
            {
                if (_data.IsFriendly == false)
                {
                    if (damageableUnit is IDamageable damageable)
                    {
                        damageable.Damage(conditionDie:true, isIgnoreDefense:true, damage:_data.Attack);
                    }
                    
                    damageableUnit.ApplyKnockback(_context.Unit.transform.forward, _data.KnockbackPower);
                    damageableUnit.ApplyKnockdownTime(_data.DelayAfterKnockback);
                }
                else
                {
                    // In friendly mode, static parts are destroyed with a spawn effect, and
                    // anything damageable still takes plain damage, without knockback.
                    if (damageableUnit is MovableStaticPart staticPart)
                    {
                        entityManager.CreateEffect(_context.Data.SpawnEffect, staticPart.transform.position);

                        staticPart.Init(null);
                        staticPart.DestroySelf();
                    }
                    
                    if (damageableUnit is IDamageable damageable)
                    {
                        damageable.Damage(_data.Attack);
                    }
                }
            }
            
            _isPlaying = false;
            // The cooldown restarts only when the attack lands, not when it is cast.
            _cooldown = _data.Cooldown;
        }
        
        private void OnEndAttackAnim()
        {
            _currentAoeDelay = _data.AoeDelay;
            _startEffectDelay = _data.StartEffectDelay;
            _wasShowStartEffect = true;
        }

        public override void Clear(bool onDestroy)
        {
            base.Clear(onDestroy);
            
            _isPlaying = false;
            
            // The circle object is destroyed only on final teardown; an ordinary clear keeps it
            // for reuse.
            if (onDestroy)
            {
                ClearCircleVision();
            }
        }

        private void ClearCircleVision()
        {
            if (_circleVision != null)
            {
                GameObject.Destroy(_circleVision.gameObject);
                
                _circleVision = null;
            }
        }
    }
}
