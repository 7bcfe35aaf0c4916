/*
 * Reads the player's death count from the saved match state on each call, so readiness, progress
 * and text follow deaths as they happen; progress is all-or-nothing while the text shows the
 * running count.
 */
using System;
using GeneralPackage;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;
using UnityEngine;

namespace Conditions
{
	/// <summary>
	/// Compares the player's deaths in the match with _count; a map is lost by it.
	/// </summary>
	[Serializable]
	public class ReachedDeathCountConditionData : ConditionData
	{
		public override TypeCondition TypeCondition => TypeCondition.ReachedDeathCount;

		public override bool IsReady()
		{
			return SaveManager.GameState.MatchState.PlayerDeaths >= this._count;
		}

		public override int GetCurrentProgress()
		{
			// Progress is binary: with 2 deaths and _count 3, IsReady is false and this gives 0;
			// at 3 deaths it gives 1.
			return IsReady() ? 1 : 0;
		}

		public override string GetCurrentProgressText()
		{
			return string.Format("{0}/{1}", SaveManager.GameState.MatchState.PlayerDeaths, this._count);
		}

		public override string GetTextCondition()
		{
			// The key comes out as PROGRESS_REACHEDDEATHCOUNT_ACTIONS_COUNT, with _count as its
			// one parameter.
			return LocalizationWrapper.GetParamText(string.Format("PROGRESS_{0}_{1}", TypeCondition.ReachedDeathCount.ToString().ToUpper(), "ACTIONS_COUNT"), new object[]
			{
				this._count.ToString()
			});
		}

		public override string GetExtendedTextCondition()
		{
			return this.GetTextCondition();
		}

		[SerializeField]
		private int _count;
	}
}
