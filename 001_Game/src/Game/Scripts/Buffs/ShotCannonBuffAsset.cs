/*
 * Buff asset for the cannon shot buff; it adds no fields.
 */
using UnityEngine;

namespace Game.Scripts.Buffs
{
    [CreateAssetMenu(fileName = "ShotCannonBuffAsset", menuName = "Game/Buffs/" + nameof(ShotCannonBuffAsset))]
    public class ShotCannonBuffAsset : BuffAsset
    {
    }
}
