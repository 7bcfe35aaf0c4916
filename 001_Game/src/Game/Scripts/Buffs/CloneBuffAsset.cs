using GeneralPackage.Scripts.Controllers;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Configuration for CloneBuff; percent fields are whole percents, e.g. 25 for +25%.
    /// </summary>
    [CreateAssetMenu(fileName = "CloneBuffAsset", menuName = "Game/Buffs/CloneBuffAsset")]
    public class CloneBuffAsset : BuffAsset
    {
        public float AddDamagePercent;
        public float AddMaxHpPercent;
        public float AddMoveSpeedPercent;
        public float AddAttackSpeedPercent;
        
        /// <summary>
        /// Seconds a forced spawn skips of the countdown, and how long the spawn effect of a
        /// buffed spawn lasts.
        /// </summary>
        public float SpawnInterval;
        public float SpawnDuration;
        
        public CustomEffect BuffEffect;
        
        public GameObject BuffIconPrefab;
    }
}
