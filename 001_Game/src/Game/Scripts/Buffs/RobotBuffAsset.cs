/*
 * Buff asset holding what the robot buff hands the player: armour and a weapon list to equip,
 * regen data, and two custom effects.
 */
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Controllers;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    [CreateAssetMenu(fileName = "RobotBuffAsset", menuName = "Game/Buffs/" + nameof(RobotBuffAsset))]
    public class RobotBuffAsset : BuffAsset
    {
        public Armor Armor;
        public List<Weapon> Weapons;
        public CustomEffect SpawnEffect;
        public RegenData RegenData;
        public CustomEffect DestroyEffect;
    }
}
