using System;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace Game.Scripts.ArenaEvent
{
    /// <summary>
    /// Serialized settings of one kind of arena event; each subclass builds its own event.
    /// </summary>
    [Serializable]
    public abstract class ArenaEventData
    {
        /// <summary>
        /// How likely the event is picked among the ready ones; 0 never.
        /// </summary>
        public float Weight;

        /// <summary>
        /// Seconds the event runs once it starts.
        /// </summary>
        public float Duration;

        /// <summary>
        /// The event can start only while this holds; none means always.
        /// </summary>
        [SerializeReference] public ConditionData ActivateCondition;

        public abstract ArenaEvent CreateArenaEvent();
    }
}
