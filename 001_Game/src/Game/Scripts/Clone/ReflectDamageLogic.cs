using System.Collections;
using Game.Scripts.Clone.AI;
using GeneralPackage.Buildings.Main.Scripts;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public partial class ReflectDamageLogic
    {
        private ITargetData _from;
        private ReflectDamageData _data;

        /// <summary>
        /// The unit that reflects, and how much and how late it sends back.
        /// </summary>
        public void Init(ITargetData from, ReflectDamageData data)
        {
            _from = from;
            _data = data;
        }

        public void StartReflect(ITargetData target, float damage)
        {
            // Without reflect data nothing is reflected, and GetReflectDamage would dereference
            // null, so callers must not call it directly before data is set.
            if (_data == null)
            {
                return;
            }

            var reflectDamage = GetReflectDamage(damage);

            StartCoroutine(ReflectCoroutine(target, reflectDamage));
        }

        public float GetReflectDamage(float damage)
        {
            // The multiplier is a fraction: 20 damage with a multiplier of 0.25 reflects 5.
            return damage * _data.ReflectDamageMultiplier;
        }

        /// <summary>
        /// After the delay the attacker, if still alive, takes the reflected hit from the reflecting
        /// unit.
        /// </summary>
        private IEnumerator ReflectCoroutine(ITargetData target, float reflectDamage)
        {
            yield return new WaitForSeconds(_data.Delay);

            if (target.IsDead)
                yield break;

            if (_data.Effect != null)
                Instantiate(_data.Effect).Play(target.PositionHolder.GetPosition());

            DamageManager.Damage(_from, target, reflectDamage, null, false);
        }
    }
}
