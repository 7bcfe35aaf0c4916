using System;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Controllers;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;
using UnityEngine;

namespace Conditions
{
	/// <summary>
	/// Ready only when the assigned quest asset's quest is completed. With no asset, it stays 0 and
	/// not ready.
	/// </summary>
	[Serializable]
	public class QuestCompletedConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			return this._questAsset != null && QuestsController.IsQuestCompleted(this._questAsset);
		}

		public override int GetCurrentProgress()
		{
			if (!(this._questAsset != null) || !QuestsController.IsQuestCompleted(this._questAsset))
			{
				return 0;
			}
			return 1;
		}

		public override string GetCurrentProgressText()
		{
			// This returns NotAComplete when the asset is missing or the quest is not completed, and
			// Complete when it is completed.
			if (this._questAsset == null || !QuestsController.IsQuestCompleted(this._questAsset))
			{
				return LocalizationWrapper.NotAComplete;
			}
			return LocalizationWrapper.Complete;
		}

		public override string GetTextCondition()
		{
			if (this._questAsset != null)
			{
				// The key combines the quest type in upper case with QUESTS_COMPLETED. The parent
				// quest name is its only parameter.
				string key = string.Format("PROGRESS_{0}_{1}", this._questAsset.QuestType.ToString().ToUpper(), "QUESTS_COMPLETED");
				return LocalizationWrapper.GetParamText(key, new object[]
				{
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
	}
}
