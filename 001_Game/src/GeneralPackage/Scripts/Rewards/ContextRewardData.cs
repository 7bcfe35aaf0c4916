using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Items.Scripts.PickUpItems;

namespace GeneralPackage.Scripts.Rewards
{
    /// <summary>
    /// Carries who receives a reward and the collector that picks it up.
    /// </summary>
    public class ContextRewardData
    {
        public Player Player;
        public PickUpCollector Collector;

        /// <summary>
        /// Whether giving the reward plays CollectEffectData at the collector's pick-up point.
        /// </summary>
        public bool IsNeedShowCollectEffect;
        public CustomEffectData CollectEffectData;

        /// <summary>
        /// Name of a child of the open window that is revealed once the reward is given; null
        /// reveals nothing.
        /// </summary>
        public string MainMenuShowId;
    }
}
