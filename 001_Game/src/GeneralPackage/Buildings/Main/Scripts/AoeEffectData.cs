using System;
using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Timing settings for an area effect; the fields here hold the delay, the repeat interval and
    /// how many times it repeats.
    /// </summary>
    [Serializable]
    public class AoeEffectData : CustomEffectData
    {
        public float Delay;
        public float RepeatTime;
        public int RepeatCount;
    }
}
