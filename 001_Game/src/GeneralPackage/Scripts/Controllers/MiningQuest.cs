using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Quest whose mini quests count the asset's item gained by mining.
    /// </summary>
    public class MiningQuest : Quest
    {
        public MiningQuest(MiningQuestAsset asset, QuestState state) : base(asset)
        {
            _state = state;
        }

        /// <summary>
        /// Mined count of the current mini quest.
        /// </summary>
        public int CurrentItemValue => Count();

        /// <summary>
        /// Count the current mini quest needs.
        /// </summary>
        public int NeedItemValue => NeedCount;

        public override string GetMiniQuestProgressText()
        {
            return $"{Count()}/{NeedCount}";
        }
    }
}
