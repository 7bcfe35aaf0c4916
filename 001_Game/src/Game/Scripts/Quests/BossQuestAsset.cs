/*
 * A quest asset of the boss type, made from the editor's asset menu, listing its boss data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Scripts.Quests
{
    [CreateAssetMenu(fileName = "BossQuestAsset", menuName = "Game/Quests/BossQuestAsset")]
    public class BossQuestAsset : QuestAsset
    {
        public List<BossQuestData> BossQuestDatas;
        public override QuestType QuestType => QuestType.Boss;
    }
}
