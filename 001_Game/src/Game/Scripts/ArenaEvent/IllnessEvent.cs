/*
 * Arena event that spawns one illness zone from a prefab on Activate and destroys it on Clear,
 * whether the duration ran out or the owner was destroyed.
 */
using UnityEngine;

namespace Game.Scripts.ArenaEvent
{
    public class IllnessEvent : ArenaEvent
    {
        private IllnessZone _zone;
        private IllnessZoneEventData _data;

        public IllnessEvent(IllnessZoneEventData data) : base(data)
        {
            _data = data;
        }

        /// <summary>
        /// The zone appears where its prefab stands and hurts on its own interval.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            _zone = Object.Instantiate(_data.Prefab);
            _zone.Init(_data.IllnessZoneData);
        }

        protected override void OnUpdated(float deltaTime)
        {
        }

        public override void Clear(bool onDestroy)
        {
            base.Clear(onDestroy);

            if (_zone != null)
                Object.Destroy(_zone.gameObject);

            // Nulling lets a second Clear skip the destroy.
            _zone = null;
        }
    }
}
