using System.Collections;
using Game.Scripts.Clone.AI;

namespace Game.Scripts.Clone
{
    public partial class ReflectDamageLogic
    {
        private ITargetData _from;
        private ReflectDamageData _data;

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

        private IEnumerator ReflectCoroutine(ITargetData target, float reflectDamage)
        {
            yield return null;
        }
    }
}
