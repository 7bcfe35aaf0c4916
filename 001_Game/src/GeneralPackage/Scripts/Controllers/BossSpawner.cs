using Game.Scripts.Clone.AI;
using Game.Scripts.Quests;
using GeneralPackage.Buildings.Main.Scripts;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Creates the bosses of the current boss quest.
    /// </summary>
    public static class BossSpawner
    {
        /// <summary>
        /// Creates one boss picked at random from the current boss quest, at full health, under
        /// parent. False when no boss quest runs, it lists no bosses, or none could be created.
        /// </summary>
        public static bool TryCreateRandomBoss(Transform parent, out UnitData bossData)
        {
            bossData = null;

            if (!QuestsController.IsAwake ||
                !QuestsController.Instance.TryGetCurrentQuestAsset(out QuestAsset questAsset) ||
                questAsset is not BossQuestAsset bossQuestAsset ||
                bossQuestAsset.BossQuestDatas == null ||
                bossQuestAsset.BossQuestDatas.Count == 0)
            {
                return false;
            }

            BossQuestData data = bossQuestAsset.BossQuestDatas[Random.Range(0, bossQuestAsset.BossQuestDatas.Count)];
            var boss = CloneFactory.CreateBoss(data, data.MaxHp);

            if (boss == null)
                return false;

            boss.transform.SetParent(parent, true);
            bossData = boss.Data;
            return true;
        }
    }
}
