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
        
        public CustomEffect BuffEffect;
        
        public GameObject BuffIconPrefab;
    }
}
