
namespace Game.Scripts.ArenaEvent
{
    /// <summary>
    /// Event that spawns a single illness zone for its duration.
    /// </summary>
    public class IllnessEvent : ArenaEvent
    {
        private IllnessZone _zone;
        private IllnessZoneEventData _data;

        public override void Activate()
        {
        }

        protected override void OnUpdated(float deltaTime)
        {
        }

        /// <summary>
        /// Removes the zone so it does not persist after the event ends.
        /// </summary>
        public override void Clear(bool onDestroy)
        {
        }
    }
}
