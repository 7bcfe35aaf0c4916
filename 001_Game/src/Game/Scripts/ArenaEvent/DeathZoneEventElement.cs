
namespace Game.Scripts.ArenaEvent
{
    /// <summary>
    /// Pairs one DeathZone with the logic that moves it along its path.
    /// </summary>
    public class DeathZoneEventElement
    {
        private DeathZoneEventElementData _data;
        private DeathZone _zone;
        private MoveDeathZoneLogic _moveDeathZoneLogic;

        public void Init(DeathZoneEventElementData data)
        {
        }

        /// <summary>
        /// Advances movement; the zone itself deals damage in its own Update.
        /// </summary>
        public void DoUpdate(float deltaTime)
        {
        }

        public void Clear()
        {
        }
    }
}
