namespace Game.Scripts.Buffs
{
    using GeneralPackage.Items.Scripts.PickUpItems;
    using GeneralPackage.Scripts.Common;

    /// <summary>
    /// Runtime buff that pairs its asset with a saved state holding the end time.
    /// </summary>
    public abstract class Buff
    {
        public BuffAsset BuffAsset => _buffAsset;
        public BuffState State => _state;
        
        private BuffAsset _buffAsset;
        protected BuffState _state;
        
        public abstract bool IsFinished { get; }

        /// <summary>
        /// End time is a Unix timestamp taken from the state.
        /// </summary>
        public long GetEndTime() => _state.EndUnixTime;

        /// <summary>
        /// A buff that is not always on is over once its time has run out.
        /// </summary>
        public bool IsExpired => _buffAsset.IsAlways == false && SecondsToExpire <= 0;
        
        /// <summary>
        /// Seconds left until the end time; setting it moves the launch time so the buff ends that
        /// many seconds from now and keeps its duration.
        /// </summary>
        public long SecondsToExpire
        {
            get => _state.EndUnixTime - TimeManager.TimeStamp;
            set => _state.LaunchTime = TimeManager.TimeStamp + value - _state.Data.Time.Value;
        }
        
        /// <summary>
        /// Moves the buff onto another asset with the same id, keeping its state.
        /// </summary>
        public void SetNewAsset(BuffAsset buffAsset)
        {
            _buffAsset = buffAsset;
            _state.Asset = buffAsset;
        }

        public abstract void Activate();
        public abstract void Deactivate();
    }
}
