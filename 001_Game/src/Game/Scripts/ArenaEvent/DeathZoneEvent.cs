using System.Collections.Generic;

namespace Game.Scripts.ArenaEvent
{
    /// <summary>
    /// Runs several moving death zones at once, one element per entry in the data.
    /// </summary>
    public class DeathZoneEvent : ArenaEvent
    {
        private DeathZoneEventData _data;
        private List<DeathZoneEventElement> _zones;

        /// <summary>
        /// Overrides base readiness so a zone event cannot start while its zones are still active.
        /// </summary>
        public override bool IsReady { get; }

        public override void Activate()
        {
        }

        private void CreateDeathZoneEventElement(DeathZoneEventElementData data)
        {
        }

        protected override void OnUpdated(float deltaTime)
        {
        }

        /// <summary>
        /// Each zone element must be cleared so spawned zone objects do not outlive the event.
        /// </summary>
        public override void Clear(bool onDestroy)
        {
        }
    }
}
