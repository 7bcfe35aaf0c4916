using System;
using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Common;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    /// <summary>
    /// Serializable save record of an active buff: when it ends and how strong it is.
    /// </summary>
    [Serializable]
    public class BuffState : ISaveState
    {
        public string Id;

        /// <summary>
        /// Unix time, in seconds, of the buff's last launch.
        /// </summary>
        public long LaunchTime;

        public long EndTime;

        public float Value;

        /// <summary>
        /// Set once the buff has ended, so it is not restored again.
        /// </summary>
        public bool Deactivated;

        public BuffStateData Data = new BuffStateData();

        /// <summary>
        /// The asset of the live buff written from this state; not saved.
        /// </summary>
        [NonSerialized]
        public BuffAsset Asset;

        /// <summary>
        /// Unix time, in seconds, at which the buff ends: launch time plus its duration.
        /// </summary>
        public long EndUnixTime => LaunchTime + Data.Time.Value;

        /// <summary>
        /// Seconds left until the end; no time is set once it has passed.
        /// </summary>
        public BuffTime ReloadTime => new BuffTime(Math.Max(0, EndUnixTime - TimeManager.TimeStamp));

        public BuffState()
        {
        }

        public BuffState(string id)
        {
            Id = id;
        }

        /// <summary>
        /// Stores the current health of the buffed unit.
        /// </summary>
        public void ChangeHp(float value)
        {
            Value = value;
    }
}
}
