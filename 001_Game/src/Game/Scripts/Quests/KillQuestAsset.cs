using UnityEngine;

namespace Game.Scripts.Quests
{
    [CreateAssetMenu(fileName = "KillQuestAsset", menuName = "Game/Quests/KillQuestAsset")]
    public class KillQuestAsset : QuestAsset
    {
        /// <summary>
        /// Getter-only with no initializer, so this returns the default QuestType value.
        /// </summary>
        public override QuestType QuestType { get; }
    }
}
