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
        /// How far from the unit the attack's check and warning circle sit, and the layers of the
        /// units the attack can reach.
        /// </summary>
        public Vector3 Offset;
        public LayerMask LayerMask;
        
        public override Ability CreateImplementation(AbilityUnitAI unitAI)
        {
            return new AoeAttackAbility(this);
        }
    }
}
