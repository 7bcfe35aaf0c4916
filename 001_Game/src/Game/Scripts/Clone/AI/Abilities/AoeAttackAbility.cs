using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts;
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
        private bool _isCircleVisionPending;
        private AllKillUnitsInRadiusRule _damageRule;
        
        public BossAIData BossData { get; private set; }

        /// <summary>
        /// The ability keeps its own warning circle, made from the data's prefab when one is set.
        /// </summary>
        public AoeAttackAbility(AoeAttackAbilityData data)
        {
            _data = data;

            if (data.CircleVisionPrefab != null)
            {
                _circleVisionGO = Object.Instantiate(data.CircleVisionPrefab);
            }
        }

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
            _isCircleVisionPending = true;
        }

        public override bool IsAvailable()
        {
            bool result;

            bool readyToUse = IsReadyToUse();

            if (readyToUse && _isPlaying == false)
            {
                // A zero radius is treated as a melee attack, and the check box uses the unit's
                // attack distance, how far short of a target it stops, as its half-size. Any other
                // radius uses the large default, so any unit on the layer mask makes the ability
                // available.
                float distance = 9999999;
                
                bool isMelee = _data.Radius == 0;
                
                if(isMelee)
                {
                    distance = Data.TransformRotator.AttackDistance;
                }
                
                // Physics.CheckBox takes half-extents, so a distance d gives a box 2d wide around
                // the offset point.
                Transform unitTransform = Data.PositionHolder.GetTransform;
                result = Physics.CheckBox(unitTransform.position + _data.Offset, Vector3.one * distance, unitTransform.rotation, _data.LayerMask);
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
            // Nothing starts when the unit has no enemy; _isPlaying stays false, so the check is
            // tried again later.
            if (EnemyData.HasEnemy())
            {
                Transform unitTransform = Data.PositionHolder.GetTransform;

                Data.AnimatorHolder.SetTrigger(_data.TriggerName);
                Data.TransformRotator.LookTowards(EnemyData.Enemy.PositionHolder.GetPosition() - unitTransform.position);

                if (_circleVisionGO != null)
                {
                    // The offset is in local space, so the warning circle follows the boss's
                    // facing.
                    _circleVisionGO.transform.position = unitTransform.TransformPoint(_data.Offset);
                }
                
                // The damage rule is built when the attack is cast, centred on the unit's
                // transform. It is read at the moment of impact, so units that move in or out
                // before the delay ends are still counted.
                _damageRule = new AllKillUnitsInRadiusRule(unitTransform, _data.LayerMask, _data.Radius);
                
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
            // This counts down only while an attack is playing, so the circle runs for that cast.
            if (_isPlaying)
                _currentAoeDelay -= delta;
            
            if (_circleVision != null && _currentAoeDelay <= 0 && _isCircleVisionPending)
            {
                _circleVision.Run();

                _isCircleVisionPending = false;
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
            if (_data.KillEffect != null)
            {
                Object.Instantiate(_data.KillEffect).Play(Data.PositionHolder.GetPosition());
            }

            // Every unit caught takes the unit's damage; units here have no knockback, so a hit is
            // damage alone.
            ITargetData unit = (ITargetData)Data;
            
            foreach (Unit damageableUnit in _damageRule.GetUnitsInRadius())
            {
                DamageManager.Damage(unit, damageableUnit.Data, null, true);
            }
            
            _isPlaying = false;
            // The cooldown restarts only when the attack lands, not when it is cast.
            _cooldown = _data.Cooldown;
        }
        
        private void OnEndAttackAnim()
        {
            _currentAoeDelay = _data.AoeDelay;
            _startEffectDelay = _data.StartEffectDelay;
            _isCircleVisionPending = true;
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
