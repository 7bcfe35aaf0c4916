/*
 * Does nothing until Init, which builds the damage rule from the zone data and starts a
 * WaitTimeLogic polled from Update. Each time that timer fires, Damage applies the rule and spawns
 * every configured effect at the zone's position. All spawned effects are kept in one list and
 * stopped when the object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;

namespace Game.Scripts.ArenaEvent
{
    public class IllnessZone : MonoBehaviour
    {
        [SerializeField] private List<CustomEffectData> _customEffectDatas;

        private IllnessZoneData _data;
        private AllDamageByIllnessZoneRule _damageRule;
        private WaitTimeLogic _damageTimeLogic;
        private List<CustomEffect> _effects;

        public void Init(IllnessZoneData data)
        {
            _data = data;
            _damageRule = new AllDamageByIllnessZoneRule(data);
            StartDamageTimeLogic();
        }

        private void StartDamageTimeLogic()
        {
            // The first hit comes DamageInterval seconds after Init: a cooldown of 2 set at time
            // 10 ends at 12.
            _damageTimeLogic = new WaitTimeLogic(_data.DamageInterval, _data.DamageInterval + Time.time, Damage);
            _effects = new List<CustomEffect>();
        }

        private void Update()
        {
            // The null check keeps Update idle until Init has created the timer.
            _damageTimeLogic?.OnUpdate();
        }

        private void Damage()
        {
            _damageRule.Proceed();
            foreach (CustomEffectData data in _customEffectDatas)
            {
                // Effects build up over the zone's lifetime, with each hit adding one per entry in
                // _customEffectDatas.
                _effects.Add(CustomEffect.Create(data, transform.position, out CustomEffectComponents _));
            }
        }

        private void Clear()
        {
            foreach (CustomEffect effect in _effects)
            {
                effect.Stop();
            }
        }

        private void OnDestroy()
        {
            Clear();
        }
    }
}
