using System;

namespace Game.Scripts.Clone.AI.Abilities
{
    [Serializable]
    public class AttackAbilityData : AbilityData
    {
        public string TriggerName;
        public float Cooldown;

        public override Ability CreateImplementation(AbilityUnitAI u)
        {
            return new AttackAbility(this);
        }
    }
}
