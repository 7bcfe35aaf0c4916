using System;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;
using UnityEngine;

namespace Conditions
{
	/// <summary>
	/// Uses the gems held in the inventory as the gem balance.
	/// </summary>
	[Serializable]
	public class ReachedGemCountConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			return InventoryManager.GetItemCount(InventoryManager.GemId) >= this._count;
		}

		public override int GetCurrentProgress()
		{
			if (InventoryManager.GetItemCount(InventoryManager.GemId) < this._count)
			{
				return 0;
			}
			return 1;
		}

		public override string GetCurrentProgressText()
		{
			// This returns Complete once the balance reaches _count.
			if (InventoryManager.GetItemCount(InventoryManager.GemId) >= this._count)
			{
				return LocalizationWrapper.Complete;
			}
			// The ratio is balance over target. 25 gems against a target of 50 give "50%".
			return string.Format("{0}%", InventoryManager.GetItemCount(InventoryManager.GemId) / this._count * 100.0);
		}

		public override string GetTextCondition()
		{
			// The key comes from the ReachedGemCount enum name, not from this instance's property.
			return LocalizationWrapper.GetParamText(string.Format("PROGRESS_{0}_{1}", TypeCondition.ReachedGemCount.ToString().ToUpper(), "ACTIONS_COUNT"), new object[]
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
