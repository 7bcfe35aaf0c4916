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

        /// <summary>
        /// A bought potion: its buff starts, or, while it is on, is filled again to its whole
        /// duration.
        /// </summary>
        public void UpgradeBuffFill()
        {
            if (BuffController.Instance.TryGetBuff(this, out Buff buff))
                buff.SecondsToExpire = Duration;
            else
                BuffController.Instance.AddBuff(this);
        }
    }
}
