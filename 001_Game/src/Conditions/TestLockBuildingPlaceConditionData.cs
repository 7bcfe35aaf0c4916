/*
 * A placeholder condition that is never ready. IsReady is always false and progress is always 0.
 * The progress text is null, and both condition texts return one fixed test string naming this
 * class.
 */
using System;
using MapManagerPackage.Scripts.Conditions;

namespace Conditions
{
	[Serializable]
	public class TestLockBuildingPlaceConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			return false;
		}

		public override int GetCurrentProgress()
		{
			return 0;
		}

		public override string GetCurrentProgressText()
		{
			return null;
		}

		public override string GetTextCondition()
		{
			return "Test TestLockBuildingPlaceConditionData";
		}

		public override string GetExtendedTextCondition()
		{
			return "Test TestLockBuildingPlaceConditionData";
		}
	}
}
