/*
 * Serializable settings for an illness-zone arena event, holding the zone data and prefab, which
 * CreateArenaEvent wraps in an IllnessEvent.
 */
using System;

namespace Game.Scripts.ArenaEvent
{
    [Serializable]
    public class IllnessZoneEventData : ArenaEventData
    {
        public IllnessZoneData IllnessZoneData;

        public IllnessZone Prefab;

        public override ArenaEvent CreateArenaEvent()
        {
            return new IllnessEvent(this);
        }
    }
}
