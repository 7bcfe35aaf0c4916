using System;
using Game.Scripts.Buffs;
using GeneralPackage;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;
using UnityEngine;

namespace Conditions
{
	/// <summary>
	/// Compares the saved number of buffs added against a double threshold.
	/// </summary>
	[Serializable]
	public class ReachedBuyBuffCountConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			// The int purchase count is widened to double. A _count of 0 is met once an asset is
			// assigned.
			return this._buffAsset != null && this._count <= SaveManager.GameState.StatisticState.GetBuffAdd();
		}

		public override int GetCurrentProgress()
		{
			if (!(this._buffAsset != null) || SaveManager.GameState.StatisticState.GetBuffAdd() < this._count)
			{
				return 0;
			}
			return 1;
		}

		public override string GetCurrentProgressText()
		{
			// This returns Complete once an asset is set and the purchases reach _count.
			if (this._buffAsset != null && SaveManager.GameState.StatisticState.GetBuffAdd() >= this._count)
			{
				return LocalizationWrapper.Complete;
			}
			// Reached while purchases are below _count or the asset is missing. For example, 2
			// purchases against 4 give "50%". A _count of zero without an asset gives "NaN%".
			return string.Format("{0}%", (float)SaveManager.GameState.StatisticState.GetBuffAdd() / (float)this._count * 100f);
		}

		public override string GetTextCondition()
		{
			if (this._buffAsset != null)
			{
				// The key uses the buff type in upper case with ACTIONS_COUNT.
				string key = string.Format("PROGRESS_{0}_{1}", this._buffAsset.Id.ToUpper(), "ACTIONS_COUNT");
				return LocalizationWrapper.GetParamText(key, new object[]
				{
					this._count.ToString()
				});
			}
			return LocalizationWrapper.MissionForProgression;
		}

		public override string GetExtendedTextCondition()
		{
			string textCondition = this.GetTextCondition();
			if (this._buffAsset != null)
			{
				return textCondition + " " + this._buffAsset.GetAdditionalText();
			}
			return textCondition;
		}

		[SerializeField]
		private BuffAsset _buffAsset;

		[SerializeField]
		private double _count;
	}
}
