using System;
using System.Collections.Generic;
using Game.Scripts.Clone.AI.Abilities;

namespace Game.Scripts.Clone.AI
{
    public class AbilityUnitAI
    {
        private Ability _currentAbility;
        public Action OnCurrentAbilityChanged;
        
        public Action OnAttackAnim;
        public Action OnEndAttackAnim;
        
        private List<Ability> _abilities;
        private IAbilityUnitData _data;

        public IAbilityUnitData Data => _data;
        
        public void Init(List<AbilityData> datas, IAbilityUnitData data)
        {
            _data = data;
            CreateAbilities(datas);
        }

        private void CreateAbilities(List<AbilityData> datas)
        {
            _abilities = new List<Ability>();
            
            datas.ForEach(data =>
            {
                // Each ability is created against this AI and the unit view's wave attacker, then
                // initialised before its scroll scales are set.
                var ability = data.GetAbility(this, _data.UnitView.WaveAttacker);
                
                ability.Init();
                
                ability.Data.SetScrollScale(_data.UnitAttackScale);
                ability.Data.SetScrollSizeScale(_data.UnitScrollSizeScale);
                
                _abilities.Add(ability);
            });
        }

        public void PostInit()
        {
            // Abilities are cleared on death; PostInit must run once only, or Clear is subscribed
            // twice.
            _data.OnDie += Clear;
            PlayAI();
        }

        private void PlayAI()
        {
            // All abilities start their cooldown with the unit's attack interval, so none is ready
            // right away.
            _abilities.ForEach(a=>a.CoolDown.Start(_data.UnitAttack.Interval));
        }

        public void DoUpdate(float deltaTime)
        {
            // The first ready ability in list order wins, so list order is priority; the found
            // target is discarded here.
            var newAbility = _abilities.Find(ability => ability.IsReady(out var target));
            
            // The change event fires also when switching to null, meaning no ability is ready.
            if (_currentAbility != newAbility)
            {
                _currentAbility = newAbility;
                OnCurrentAbilityChanged?.Invoke();
            }
            
            if (_currentAbility == null)
            {
                return;
            }

            // A ready ability still updates only while the unit is able to attack.
            if (_data.UnitAttack.IsCanAttack())
            {
                _currentAbility.DoUpdate(deltaTime);
            }
        }

        public void Clear()
        {
            _abilities.ForEach(ability => ability.Clear());
        }
    }
}
