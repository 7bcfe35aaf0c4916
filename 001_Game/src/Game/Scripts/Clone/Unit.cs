/*
 * Base behaviour shared by units. It wires armour and weapon logic to the unit's data, sets up
 * optional trigger animations, plays a death effect and keeps one buff effect at a time. It tears
 * these down when destroyed. Subclasses supply the data and call the protected init steps. Armour
 * logic must exist before Clear runs, since Clear uses it. The attack animation events are empty
 * hooks for subclasses to override.
 */
using System.Collections.Generic;
using Game.Scripts.Clone.AI;
using Game.Scripts.Clone.AI.Abilities;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Controllers;
using TestPlayerMovementPackage.Scripts.Player;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public abstract class Unit : MonoBehaviour, IUnitAnimEvents
    {
        [SerializeField] protected Transform _armorParent;
        [SerializeField] private CustomEffectData _dieEffectData;
        [SerializeField] private Transform _buffEffectParent;
        [SerializeField] private Transform _buffEffectPoint;
        [SerializeField] private Vector3 _buffEffectScale;
        [SerializeField] protected Transform _healthBarPoint;
        [SerializeField] private Transform _centerPoint;
        [SerializeField] protected Collider _collider;
        [SerializeField] private List<TriggerAnimationData> _triggerAnimationDatas;

        protected UnitArmorAndWeaponLogic _armorAndWeaponLogic;
        private CustomEffect _buffEffect;
        protected GameObject _healthCanvas;

        public abstract UnitData Data { get; }
        public AbstractEnemyData EnemyData => Data.EnemyData;

        /// <summary>
        /// Binds the logic to the armour parent and then gives it the data, which also hands the
        /// data its weapons holder.
        /// </summary>
        protected virtual void InitArmorAndWeaponLogic()
        {
            var armorLogic = new UnitArmorAndWeaponLogic();
            armorLogic.Init(_armorParent, this);
            armorLogic.SetData(Data);
            _armorAndWeaponLogic = armorLogic;
        }

        /// <summary>
        /// The unit's trigger holder, when it has one, sets its triggers on the unit's animator.
        /// </summary>
        protected void InitTriggerAnimator()
        {
            // A unit without a TriggerAnimatorHolder component skips this. The animator is the
            // first one found on the unit or its children.
            if (TryGetComponent(out TriggerAnimatorHolder triggerAnimatorHolder))
            {
                triggerAnimatorHolder.Init(GetComponentInChildren<Animator>(), _triggerAnimationDatas);
            }
        }

        public virtual void AttackAnim()
        {
        }

        public virtual void EndAttackAnim()
        {
        }
        
        protected void PlayDieEffect()
        {
            var effect = _dieEffectData.GetCustomEffect(false);

            effect.gameObject.SetActive(true);
            
            // The effect is placed at the centre point plus the data's offset, so a centre of
            // (0,1,0) with an offset of (0,0.5,0) gives (0,1.5,0).
            effect.Play(_centerPoint.position + _dieEffectData.Offset);
            effect.transform.localScale = _dieEffectData.Scale;
        }

        public void PlayBuffEffect(CustomEffect buffEffect, bool isSave)
        {
            // Only one buff effect is kept: any earlier one is hidden, not destroyed, before the
            // new one is made.
            StopBuffEffect();
            
            var effect = Instantiate(buffEffect, _buffEffectParent);
            
            effect.Init(_buffEffectPoint.position);
            effect.Play();
            // A saved buff gets extra lifetime equal to the die effect's lifetime; otherwise zero
            // is added.
            effect.AddLifetime(isSave ? _dieEffectData.Lifetime : 0);

            _buffEffect = effect;
            
            effect.SetHolder(transform);
            // The prefab's own scale is multiplied per axis by the unit's buff scale, so (2,2,2)
            // times (0.5,1,0.5) gives (1,2,1).
            effect.transform.localScale =
                Vector3.Scale(effect.transform.localScale, _buffEffectScale);
        }

        public void StopBuffEffect()
        {
            // Nothing is hidden if no buff was ever played.
            if (_buffEffect == null)
            {
                return;
            }
            
            _buffEffect.gameObject.SetActive(false);
        }

        protected virtual void UpdateCollider(bool enabled)
        {
            _collider.enabled = enabled;
        }

        /// <summary>
        /// Runs the same teardown as an explicit Clear when the object is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            Clear();
        }

        /// <summary>
        /// Stops coroutines, destroys the health canvas if there is one, and clears the armour and
        /// weapon logic. Overrides can add their own steps to this.
        /// </summary>
        protected virtual void Clear()
        {
            StopAllCoroutines();

            if (_healthCanvas != null)
            {
                Destroy(_healthCanvas.gameObject);
            }

            _armorAndWeaponLogic.Clear();
        }
    }
}
