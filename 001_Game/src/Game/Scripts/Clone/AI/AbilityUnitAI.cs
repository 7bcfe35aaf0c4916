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
                // Each ability is created against this AI, then initialised with it as its context.
                var ability = data.CreateImplementation(this);
                
                ability.Init(this);
                
                _abilities.Add(ability);
            });
        }

        public void PostInit()
        {
            // Abilities are cleared on death; PostInit must run once only, or Clear is subscribed
            // twice.
            _data.OnDie += OnDie;
            PlayAI();
        }

        private void PlayAI()
        {
            // All abilities start their cooldown, so none is ready right away.
            _abilities.ForEach(a=>a.Prepare());
        }

        private void OnDie(ITargetData from)
        {
            Clear();
        }

        public void DoUpdate(float deltaTime)
        {
            // The unit takes the nearest enemy in its reach, and keeps its enemy while an ability
            // plays.
            if (_currentAbility == null || _currentAbility.IsPlay() == false)
            {
                _data.EnemyData.SetEnemy(_data.IsNearEnemy() ? _data.GetNearestEnemy() : null);
            }

            // The first ready ability in list order wins, so list order is priority.
            _abilities.ForEach(ability => ability.DoUpdateCooldown(deltaTime));

            var newAbility = _abilities.Find(ability => ability.IsAvailable());
            
            // The change event fires also when switching to null, meaning no ability is ready.
            if (_currentAbility != newAbility)
            {
                _currentAbility = newAbility;
                // A newly chosen ability starts playing unless it already is.
                if (_currentAbility != null && _currentAbility.IsPlay() == false)
                {
                    _currentAbility.Play();
                }
                OnCurrentAbilityChanged?.Invoke();
            }
            
            if (_currentAbility == null)
            {
                return;
            }

            // A ready ability still updates only while the unit is able to attack.
            if (_data.Health.IsDie == false)
            {
                _currentAbility.DoUpdate(deltaTime);
            }
        }

        public void Clear()
        {
            _abilities.ForEach(ability => ability.Clear(false));
        }
    }
}
