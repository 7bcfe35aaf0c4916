/*
 * Buff asset naming a bonus weapon; its UI icon is read from that weapon's Icon, and its extra
 * text is a fixed string.
 */
using Game.Scripts.Upgrades;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    [CreateAssetMenu(fileName = "PlayerWeaponBuffAsset", menuName = "Game/Buffs/" + nameof(PlayerWeaponBuffAsset))]
    public class PlayerWeaponBuffAsset : BuffAsset, IGetBuffUIIcon
    {
        public Weapon BonusWeapon;
        public Sprite BuffUIIcon;

        public Sprite GetBuffUIIcon() => BonusWeapon.Icon;

        public override string GetAdditionalText() => "Balance: Level++";
    }
}
