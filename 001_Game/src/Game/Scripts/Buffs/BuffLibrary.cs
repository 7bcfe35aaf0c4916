using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Every buff asset of the game, so saved buffs can be found again by id.
    /// </summary>
    public class BuffLibrary : ScriptableObject
    {
        public List<BuffAsset> List;
    }
}
