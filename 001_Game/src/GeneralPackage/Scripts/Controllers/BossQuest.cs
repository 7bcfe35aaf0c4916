using Game.Scripts.Controllers;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Quest tied to the boss cycle; it subscribes in Prepare and unsubscribes in Clear.
    /// </summary>
    public class BossQuest : Quest
    {

        private BossQuestAsset _bossQuestAsset;

        public BossQuest(BossQuestAsset asset, QuestState state) : base(asset)
        {
            _bossQuestAsset = asset;
            _state = state;
        }
        
        public override void Prepare()
        {
            base.Prepare();
            
            // Needs BossController.Instance to exist before Prepare is called.
            BossController.OnBossDie += OnBossDie;
            BossController.Instance.BossUpdated += BossUpdated;
        }

        /// <summary>
        /// One more boss met: the next one starts at full health.
        /// </summary>
        private void OnBossDie()
        {
            _state.BossCount++;
            _state.BossHp = 0;
            SaveManager.Save();
            NotifyOnUpdated();
        }

        /// <summary>
        /// The boss's health is kept with the quest.
        /// </summary>
        private void BossUpdated(float newHp)
        {
            _state.BossHp = newHp;
        }
        
        /// <summary>
        /// The boss data for the bosses met so far (the last one once all are met); fails with an
        /// error log when the asset has none.
        /// </summary>
        public bool TryGetCurrentBossData(out BossQuestData data)
        {
            var bossQuestDatas = _bossQuestAsset.BossQuestDatas;
            if (bossQuestDatas == null || bossQuestDatas.Count == 0 ||
                bossQuestDatas[System.Math.Min(_state.BossCount, bossQuestDatas.Count - 1)] is not BossQuestData bossQuestData)
            {
                Debug.LogError("Not BossQuestData");
                data = null;
                return false;
            }

            data = bossQuestData;
            return true;

        }

        public override string GetMiniQuestProgressText()
        {
            return $"{Count()}/{NeedCount}";
        }

        /// <summary>
        /// Must mirror Prepare exactly, otherwise the static OnBossDie keeps this quest alive.
        /// </summary>
        protected override void Clear()
        {
            base.Clear();
            BossController.OnBossDie -= OnBossDie;
            BossController.Instance.BossUpdated -= BossUpdated;
        }
    }
}
