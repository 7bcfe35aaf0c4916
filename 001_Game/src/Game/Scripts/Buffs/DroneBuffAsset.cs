/*
 * A data asset for the drone buff: the prefab, armor, weapons, regen settings and teleport type
 * that DroneBuff passes to the drone it spawns.
 */
using System.Collections.Generic;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Settings the buff spawns its drone with.
    /// </summary>
    [CreateAssetMenu(fileName = "DroneBuffAsset", menuName = "Game/Buffs/DroneBuffAsset")]
    public class DroneBuffAsset : BuffAsset
    {
        public Drone Prefab;

        /// <summary>
        /// Armor.MaxHp also becomes the drone's base max HP.
        /// </summary>
        public Armor Armor;

        public List<Weapon> Weapons;

        public RegenData RegenData;

        public TeleportDestinationType TeleportDestinationType;
    }
}
