/*
 * Starts arena events on a timer. Init builds one event per data entry and a condition subscriber.
 * Each frame Update ticks every event, then, while the condition holds in Play mode, counts the
 * timer down; at zero it starts one ready event picked by weight, unless a cannon shot is running,
 * and resets the timer. Update does nothing until Init has run, because _arenaEvents stays null.
 */
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.WeightRandom;
using MapManagerPackage.Scripts.Conditions;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.ArenaEvent
{
    public class ArenaEventController : MonoBehaviour
    {
        [SerializeField] private float _useCooldawn;
        [SerializeField] private float _useAfterCannonCooldawn;
        [SerializeReference] private ConditionData _activateCondition;
        [SerializeReference] private List<ArenaEventData> _arenaEventDatas;

        private List<ArenaEvent> _arenaEvents;
        private ConditionSubscriber _conditionSubscriber;
        private float _tryToUseTime;

        private bool IsAvailable => _conditionSubscriber.IsReady;

        /// <summary>
        /// Builds the events from their datas; the first starts a cooldown after the activate
        /// condition holds (none holds at once).
        /// </summary>
        public void Init()
        {
            _arenaEvents = new List<ArenaEvent>();

            foreach (ArenaEventData data in _arenaEventDatas)
                _arenaEvents.Add(data.CreateArenaEvent());

            _conditionSubscriber = new ConditionSubscriber();
            _conditionSubscriber.Init(_activateCondition, null, null, null);
            _tryToUseTime = _useCooldawn;
        }

        private void OnDestroy()
        {
            _conditionSubscriber?.Clear();
            // Clear(true) also lets each event release its own condition subscriber and whatever
            // it spawned.
            _arenaEvents?.ForEach(arenaEvent => arenaEvent.Clear(true));
        }

        /// <summary>
        /// Running events go on in any mode; new ones start only in Play.
        /// </summary>
        private void Update()
        {
            if (_arenaEvents == null)
                return;

            // An event activated later in this frame gets its first tick on the next frame.
            foreach (ArenaEvent arenaEvent in _arenaEvents)
                arenaEvent.DoUpdate(Time.deltaTime);

            if (IsAvailable && GameModeManager.Mode == GameMode.Play)
                UpdateUseArenaEvent(Time.deltaTime);
        }

        private void UpdateUseArenaEvent(float deltaTime)
        {
            // The countdown only moves while the controller is available in Play, so it pauses in
            // between. For example, with _useCooldawn 10 and 0.5 seconds a frame, the next try
            // comes after 20 such frames.
            _tryToUseTime -= deltaTime;

            if (_tryToUseTime > 0)
                return;

            TryUseRandomArenaEvent(out bool isDuringShot);
            // The normal cooldown is used even when no event was ready; the after-cannon cooldown
            // only follows a try that a shot blocked.
            _tryToUseTime = isDuringShot ? _useAfterCannonCooldawn : _useCooldawn;
        }

        private void TryUseRandomArenaEvent(out bool isDuringShot)
        {
            // No event starts during a cannon shot.
            isDuringShot = CannonShotController.IsAwake && CannonShotController.Instance.IsDuringShot;

            if (isDuringShot)
                return;

            GetRandomArenaEvent()?.Activate();
        }

        private ArenaEvent GetRandomArenaEvent()
        {
            var weightRandom = new WeightRandom<ArenaEvent>();
            // Only events that are ready go into the pool, each weighted by its GetWeight.
            weightRandom.AddElementsRange(_arenaEvents.FindAll(arenaEvent => arenaEvent.IsReady), arenaEvent => arenaEvent.GetWeight);

            ArenaEvent[] randomElements = weightRandom.GetRandomElements(1);
            // An empty pool yields no element, so null is returned and nothing starts.
            return randomElements.Length > 0 ? randomElements[0] : null;
        }
    }
}
