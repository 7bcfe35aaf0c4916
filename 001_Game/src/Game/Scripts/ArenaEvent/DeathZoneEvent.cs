/*
 * Arena event that spawns a list of death zones for its duration. Activate starts the base
 * duration timer, then builds one element per DeathZones entry; OnUpdated ticks each element;
 * Clear, reached through Deactivate or destruction, clears every element and drops the list.
 */
using System.Collections.Generic;

namespace Game.Scripts.ArenaEvent
{
    public class DeathZoneEvent : ArenaEvent
    {
        private DeathZoneEventData _data;
        private List<DeathZoneEventElement> _zones;

        /// <summary>
        /// A non-null list means zones from the last run still exist, so the event cannot be picked
        /// again until Clear has run.
        /// </summary>
        public override bool IsReady => base.IsReady && _zones == null;

        public DeathZoneEvent(DeathZoneEventData data) : base(data)
        {
            _data = data;
        }

        public override void Activate()
        {
            base.Activate();
            _zones = new List<DeathZoneEventElement>();

            foreach (DeathZoneEventElementData data in _data.DeathZones)
                CreateDeathZoneEventElement(data);
        }

        private void CreateDeathZoneEventElement(DeathZoneEventElementData data)
        {
            var zone = new DeathZoneEventElement();
            zone.Init(data);
            _zones.Add(zone);
        }

        protected override void OnUpdated(float deltaTime)
        {
            foreach (DeathZoneEventElement zone in _zones)
                zone.DoUpdate(deltaTime);
        }

        public override void Clear(bool onDestroy)
        {
            base.Clear(onDestroy);

            if (_zones == null)
                return;

            foreach (DeathZoneEventElement zone in _zones)
                zone.Clear();

            // Nulling makes the event ready again and makes a second Clear return early.
            _zones = null;
        }
    }
}
