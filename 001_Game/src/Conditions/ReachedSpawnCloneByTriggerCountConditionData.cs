using System;
using GeneralPackage;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;
using UnityEngine;

namespace Conditions
{
	/// <summary>
	/// Counts the saved number of clones spawned by trigger.
	/// </summary>
	[Serializable]
	public class ReachedSpawnCloneByTriggerCountConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			return SaveManager.GameState.StatisticState.GetCloneSpawnable() >= this._count;
		}

		public override int GetCurrentProgress()
		{
			if (SaveManager.GameState.StatisticState.GetCloneSpawnable() < this._count)
			{
				return 0;
			}
			return 1;
		}

		public override string GetCurrentProgressText()
		{
			// This returns Complete once the count reaches _count.
			if (SaveManager.GameState.StatisticState.GetCloneSpawnable() >= this._count)
			{
				return LocalizationWrapper.Complete;
			}
			// The ratio is count over target. 10 against a target of 20 gives "50%".
			return string.Format("{0}%", SaveManager.GameState.StatisticState.GetCloneSpawnable() / this._count * 100.0);
		}

		public override string GetTextCondition()
		{
			return LocalizationWrapper.GetParamText(string.Format("PROGRESS_{0}_{1}", TypeCondition.ReachedSpawnedBallCountUsingPistolMachine.ToString().ToUpper(), "ACTIONS_COUNT"), new object[]
			{
				this._count.ToString()
			});
		}

		public override string GetExtendedTextCondition()
		{
			return this.GetTextCondition();
		}

		[SerializeField]
		private double _count;
	}
}
