using System;

namespace Game.Scripts.ArenaEvent
{
    /// <summary>
    /// Serialized settings of one kind of arena event; each subclass builds its own event.
    /// </summary>
    [Serializable]
    public abstract class ArenaEventData
    {
        public abstract ArenaEvent CreateArenaEvent();
    }
}
