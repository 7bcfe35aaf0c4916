/*
 * A quest asset of the kill type, with no data beyond its base.
 */
using UnityEngine;

namespace Game.Scripts.Quests
{
    [CreateAssetMenu(fileName = "KillQuestAsset", menuName = "Game/Quests/KillQuestAsset")]
    public class KillQuestAsset : QuestAsset
    {
        public override QuestType QuestType => QuestType.Kill;
    }
}
