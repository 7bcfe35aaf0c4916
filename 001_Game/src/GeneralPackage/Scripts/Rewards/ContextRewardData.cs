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
    }
}
