using Game.Scripts.Quests;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Quest whose mini quests count the enemies the player's side kills.
    /// </summary>
    public class KillQuest : Quest
    {
        public KillQuest(QuestAsset asset, QuestState state) : base(asset)
        {
            _state = state;
        }

        public override string GetMiniQuestProgressText()
        {
            return $"{Count()}/{NeedCount}";
        }
    }
}
