using Common.Scripts.Localization;
using Game.Scripts.Controllers;
using Game.Scripts.Quests;
using Game.Scripts.Saves;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using TMPro;
using UnityEngine;

namespace GeneralPackage.Scripts.Controllers
{
    /// <summary>
    /// Quest tied to the boss cycle; it subscribes in Prepare and unsubscribes in Clear.
    /// </summary>
    public class BossQuest : Quest
    {

        private BossQuestAsset _bossQuestAsset;
        
        public override void Prepare()
        {
            base.Prepare();
            
            // Needs BossController.Instance to exist before Prepare is called.
            BossController.OnBossDie += OnBossDie;
            BossController.Instance.BossUpdated += BossUpdated;
        }

        private void OnBossDie()
        {
        }

        private void BossUpdated(float newHp)
        {
        }
        
        /// <summary>
        /// Fails with an error log when the preview reward data is not BossQuestData.
        /// </summary>
        public bool TryGetCurrentBossData(out BossQuestData data)
        {
            if (_reward.PreviewRewardQuestData is not BossQuestData bossQuestData)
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
            return string.Empty;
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
