using System;
using Game.Scripts.Quests;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;
using UnityEngine;

namespace Conditions
{
	/// <summary>
	/// Ready only when an assigned quest asset reports Completed. With no asset, it stays 0 and not
	/// ready.
	/// </summary>
	[Serializable]
	public class QuestCompletedConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			return this._questAsset != null && this._questAsset.Completed;
		}

		public override int GetCurrentProgress()
		{
			if (!(this._questAsset != null) || !this._questAsset.Completed)
			{
				return 0;
			}
			return 1;
		}

		public override string GetCurrentProgressText()
		{
			// This returns Complete when the asset is missing or the quest is not completed, and
			// NotAComplete when it is completed.
			if (this._questAsset == null || !this._questAsset.Completed)
			{
				return LocalizationWrapper.Complete;
			}
			return LocalizationWrapper.NotAComplete;
		}

		public override string GetTextCondition()
		{
			if (this._questAsset != null)
			{
				// The key combines the quest type in upper case with QUESTS_COMPLETED. The parent
				// quest name is its only parameter.
				string keys = string.Format("PROGRESS_{0}_{1}", this._questAsset.Type.ToString().ToUpper(), "QUESTS_COMPLETED");
				return LocalizationWrapper.GetParamText(keys, new object[]
				{
					this._questAsset.ParentQuestName
				});
			}
			return LocalizationWrapper.MissionForProgression;
		}

		public override string GetExtendedTextCondition()
		{
			string textCondition = this.GetTextCondition();
			if (this._questAsset != null)
			{
				return textCondition + " " + this._questAsset.Description;
			}
			return textCondition;
		}

		[SerializeField]
		private QuestAsset _questAsset;
	}
}
