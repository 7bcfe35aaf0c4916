using System;
using GeneralPackage.Scripts.Controllers;
using UnityEngine;

namespace Game.Scripts.Clone.AI.Abilities
{
    [Serializable]
    public class AoeAttackAbilityData : AbilityData
    {
        public string TriggerName;
        public float Cooldown;
        public int CloneCount;
        public float Radius;
        public float AoeDelay;
        public float StartEffectDelay;
        public CustomEffect KillEffect;
        
        public GameObject CircleVisionPrefab;
        
        /// <summary>
        /// Always returns null, so no ability instance is made from this data.
        /// </summary>
        public override Ability CreateImplementation(AbilityUnitAI u)
        {
            return null;
        }
    }
}
