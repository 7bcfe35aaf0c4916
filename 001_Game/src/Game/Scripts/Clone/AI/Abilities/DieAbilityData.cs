using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Clone.AI.Abilities
{
    /// <summary>
    /// What a unit does as it dies: its instructions, played in list order.
    /// </summary>
    [Serializable]
    public class DieAbilityData : AbilityData
    {
        [SerializeReference] public List<AbilityInstruction> Instructions;

        public override Ability CreateImplementation(AbilityUnitAI unitAI)
        {
            return new DieAbility(this);
        }
    }
}
