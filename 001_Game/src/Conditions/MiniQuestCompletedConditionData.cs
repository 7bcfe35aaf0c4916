/*
 * Unlocks once QuestsController reports at least MiniQuestCompleteCount completed mini quests for
 * the assigned quest asset. Each method reads the count again on every call. Without an asset the
 * condition is never ready and shows the generic progression text.
 */
using System;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Controllers;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;
using UnityEngine;

namespace Conditions
{
	[Serializable]
	public class MiniQuestCompletedConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			return this._questAsset != null && this.MiniQuestCompleteCount <= QuestsController.GetCompletedMiniQuestCount(this._questAsset);
		}

		public override int GetCurrentProgress()
		{
			if (this._questAsset != null && QuestsController.GetCompletedMiniQuestCount(this._questAsset) >= this.MiniQuestCompleteCount)
			{
				return 1;
			}
			return 0;
		}

		public override string GetCurrentProgressText()
		{
			if (this._questAsset == null || QuestsController.GetCompletedMiniQuestCount(this._questAsset) >= this.MiniQuestCompleteCount)
			{
				return LocalizationWrapper.Complete;
			}
			// This is reached only below the target, and the ratio is completed over target: 3 of
			// 4 gives "75%".
			return string.Format("{0}%", (float)QuestsController.GetCompletedMiniQuestCount(this._questAsset) / (float)this.MiniQuestCompleteCount * 100f);
		}

		public override string GetTextCondition()
		{
			if (this._questAsset != null)
			{
				// The key uses the quest type in upper case, so a type named Main gives
				// "PROGRESS_MAIN_MINI_QUESTS_COMPLETED". The target count and the quest id fill
				// its parameters.
				string key = string.Format("PROGRESS_{0}_{1}", this._questAsset.QuestType.ToString().ToUpper(), "MINI_QUESTS_COMPLETED");
				return LocalizationWrapper.GetParamText(key, new object[]
				{
					this.MiniQuestCompleteCount.ToString(),
					this._questAsset.Id
				});
			}
			return LocalizationWrapper.MissionForProgression;
		}

		public override string GetExtendedTextCondition()
		{
			string textCondition = this.GetTextCondition();
			if (this._questAsset != null)
			{
				return textCondition + " " + this._questAsset.FinishMatchText;
			}
			return textCondition;
		}

		[SerializeField]
		private QuestAsset _questAsset;

		[SerializeField]
		private int MiniQuestCompleteCount;
	}
}
