/*
 * Serialized trigger name and cooldown for a single-target attack; CreateImplementation wraps this
 * data in a new AttackAbility.
 */
using System;

namespace Game.Scripts.Clone.AI.Abilities
{
    [Serializable]
    public class AttackAbilityData : AbilityData
    {
        public string TriggerName;
        public float Cooldown;

        public override Ability CreateImplementation(AbilityUnitAI unitAI)
        {
            return new AttackAbility(this);
        }
    }
}
