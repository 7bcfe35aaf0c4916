using System;
using Game.Scripts.Quests;
using GeneralPackage.Scripts.Controllers;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;
using UnityEngine;

namespace Conditions
{
	/// <summary>
	/// Looks up the quests of the type through QuestsController, so the condition depends on that
	/// singleton existing at the time of the check.
	/// </summary>
	[Serializable]
	public class QuestTypeConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			// A missing QuestsController gives false.
			return QuestsController.IsAwake && QuestsController.Instance.IsQuestTypeCompleted(this._questType);
		}

		public override int GetCurrentProgress()
		{
			if (!QuestsController.IsAwake || !QuestsController.Instance.IsQuestTypeCompleted(this._questType))
			{
				return 0;
			}
			return 1;
		}

		public override string GetCurrentProgressText()
		{
			// This returns NotAComplete when the quest is not completed, and Complete when it is.
			if (!QuestsController.IsAwake || !QuestsController.Instance.IsQuestTypeCompleted(this._questType))
			{
				return LocalizationWrapper.NotAComplete;
			}
			return LocalizationWrapper.Complete;
		}

		public override string GetTextCondition()
		{
			return LocalizationWrapper.GetParamText(string.Format("PROGRESS_{0}_{1}", this._questType.ToString().ToUpper(), "QUESTS_COMPLETED"), new object[]
			{
				this._questType.ToString().ToUpper()
			});
		}

		public override string GetExtendedTextCondition()
		{
			// The condition's key, not its localized text, becomes part of a new key,
			// "<key>_FOR_ALL_<TYPE>", which is then looked up with no parameters.
			string keyCondition = string.Format("PROGRESS_{0}_{1}", this._questType.ToString().ToUpper(), "QUESTS_COMPLETED");
			return LocalizationWrapper.GetParamText(string.Format("{0}_{1}_{2}_{3}", new object[]
			{
				keyCondition,
				"FOR",
				"ALL",
				this._questType.ToString().ToUpper()
			}), new object[0]);
		}

		[SerializeField]
		private QuestType _questType;
	}
}
