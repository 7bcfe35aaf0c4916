using GeneralPackage.Scripts.Controllers;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Provides the icon shown by PlayerBuffUI.
    /// </summary>
    [CreateAssetMenu(fileName = "PlayerBuffAsset", menuName = "Game/Buffs/PlayerBuffAsset")]
    public class PlayerBuffAsset : BuffAsset, IGetBuffUIIcon
    {
        public float AddDamagePercent;
        public float AddMaxHpPercent;
        
        public CustomEffect BuffEffect;
        
        public Sprite BuffIcon;

        public Sprite GetBuffUIIcon() => BuffIcon;
    }
}
