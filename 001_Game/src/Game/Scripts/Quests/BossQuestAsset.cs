using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Quests
{
    [CreateAssetMenu(fileName = "BossQuestAsset", menuName = "Game/Quests/BossQuestAsset")]
    public class BossQuestAsset : QuestAsset
    {
        public List<BossQuestData> BossQuestDatas;
        /// <summary>
        /// Getter-only auto-property with no initializer or constructor, so it yields the default
        /// QuestType value.
        /// </summary>
        public override QuestType QuestType { get; }
    }
}
