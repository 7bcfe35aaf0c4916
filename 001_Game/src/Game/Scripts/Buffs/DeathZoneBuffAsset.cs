/*
 * A data asset for the death-zone buff: the zone prefab spawned on the player and the data the
 * zone is initialized with.
 */
using Game.Scripts.ArenaEvent;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    [CreateAssetMenu(fileName = "DeathZoneBuffAsset", menuName = "Game/Buffs/DeathZoneBuffAsset")]
    public class DeathZoneBuffAsset : BuffAsset
    {
        public DeathZone DeathZonePrefab;
        public DeathZoneData DeathZoneData;
    }
}
