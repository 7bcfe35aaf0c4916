/*
 * Owns one spawned death zone and, when its data allows movement, a mover for it. Init
 * instantiates the prefab and initialises it; DoUpdate only drives the mover; Clear stops the
 * mover and destroys the zone object.
 */
using UnityEngine;

namespace Game.Scripts.ArenaEvent
{
    public class DeathZoneEventElement
    {
        private DeathZoneEventElementData _data;
        private DeathZone _zone;
        private MoveDeathZoneLogic _moveDeathZoneLogic;

        /// <summary>
        /// The zone appears where its prefab stands and moves only when its data lets it.
        /// </summary>
        public void Init(DeathZoneEventElementData data)
        {
            _data = data;
            _zone = Object.Instantiate(_data.Prefab);
            _zone.Init(_data.DeathZoneData);

            // With no mover created, DoUpdate and Clear skip the mover through their null checks.
            if (_data.MoveDeathZoneData.CanMove == false)
                return;

            _moveDeathZoneLogic = new MoveDeathZoneLogic();
            _moveDeathZoneLogic.Init(_zone, _data.MoveDeathZoneData);
        }

        public void DoUpdate(float deltaTime)
        {
            _moveDeathZoneLogic?.DoUpdate(deltaTime);
        }

        public void Clear()
        {
            _moveDeathZoneLogic?.Clear();

            // Unity's null check also skips a zone whose object has already been destroyed.
            if (_zone != null)
                Object.Destroy(_zone.gameObject);
        }
    }
}
