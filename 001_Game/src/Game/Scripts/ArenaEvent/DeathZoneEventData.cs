/*
 * Serializable data listing the zones of a death zone event, and building that event from itself.
 */
using System;
using System.Collections.Generic;

namespace Game.Scripts.ArenaEvent
{
    [Serializable]
    public class DeathZoneEventData : ArenaEventData
    {
        public List<DeathZoneEventElementData> DeathZones;

        public override ArenaEvent CreateArenaEvent() => new DeathZoneEvent(this);
    }
}
