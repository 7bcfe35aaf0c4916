using System;
using GeneralPackage;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;
using UnityEngine;

namespace Conditions
{
	/// <summary>
	/// Reads the saved count of gun shots.
	/// </summary>
	[Serializable]
	public class ReachedGunShootCountConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			return SaveManager.GameState.StatisticState.GetGunShootCount() >= this._count;
		}

		public override int GetCurrentProgress()
		{
			if (SaveManager.GameState.StatisticState.GetGunShootCount() < this._count)
			{
				return 0;
			}
			return 1;
		}

		public override string GetCurrentProgressText()
		{
			// This returns Complete once the shoot count reaches _count.
			if (SaveManager.GameState.StatisticState.GetGunShootCount() >= this._count)
			{
				return LocalizationWrapper.Complete;
			}
			// The ratio is shots over target. 4 shots against a target of 10 give "40%".
			return string.Format("{0}%", SaveManager.GameState.StatisticState.GetGunShootCount() / this._count * 100.0);
		}

		public override string GetTextCondition()
		{
			// The key uses the ReachedShootGunCount enum name in upper case.
			return LocalizationWrapper.GetParamText(string.Format("PROGRESS_{0}_{1}", TypeCondition.ReachedShootGunCount.ToString().ToUpper(), "ACTIONS_COUNT"), new object[]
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
