/*
 * Like the lock test condition, this never becomes ready, with progress fixed at 0 and a null
 * progress text. Both condition texts give the same fixed test string naming this class.
 */
using System;
using MapManagerPackage.Scripts.Conditions;

namespace Conditions
{
	[Serializable]
	public class TestShowBuildingPlaceConditionData : ConditionData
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
			return "Test TestShowBuildingPlaceConditionData";
		}

		public override string GetExtendedTextCondition()
		{
			return "Test TestShowBuildingPlaceConditionData";
		}
	}
}
