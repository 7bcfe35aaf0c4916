using Game.Scripts.Buffs;
using GeneralPackage.Scripts.Common;
using MapManagerPackage.Scripts.Conditions;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.ArenaEvent
{
    public class ArenaEventController : MonoBehaviour
    {
        /// <summary>
        /// Minimum seconds between attempts to start a random event.
        /// </summary>
        [SerializeField] private float _useCooldawn;
        /// <summary>
        /// A separate cooldown applied when a cannon shot is in progress.
        /// </summary>
        [SerializeField] private float _useAfterCannonCooldawn;
        [SerializeReference] private ConditionData _activateCondition;
        /// <summary>
        /// Serialized by reference so the list can hold different ArenaEventData subclasses.
        /// </summary>
        [SerializeReference] private List<ArenaEventData> _arenaEventDatas;

        private List<ArenaEvent> _arenaEvents;
        private ConditionSubscriber _conditionSubscriber;
        /// <summary>
        /// Time of the next allowed start attempt, checked against the cooldowns above.
        /// </summary>
        private float _tryToUseTime;

        private bool IsAvailable { get; }

        public void Init()
        {
        }

        private void OnDestroy()
        {
        }

        private void Update()
        {
        }

        private void UpdateUseArenaEvent(float deltaTime)
        {
        }

        /// <summary>
        /// isDuringShot tells the caller which of the two cooldowns to apply next.
        /// </summary>
        private void TryUseRandomArenaEvent(out bool isDuringShot)
        {
            isDuringShot = default(bool);
        }

        /// <summary>
        /// Picks an event at random using the weights of ready events; the result may be null.
        /// </summary>
        private ArenaEvent GetRandomArenaEvent()
        {
            return null;
        }
    }
}
