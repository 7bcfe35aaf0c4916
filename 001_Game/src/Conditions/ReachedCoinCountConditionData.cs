using System;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;
using UI.Basic;
using UnityEngine;

namespace Conditions
{
	/// <summary>
	/// Compares the coins held in the inventory with _count. No null checks are needed
	/// here.
	/// </summary>
	[Serializable]
	public class ReachedCoinCountConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			return InventoryManager.GetItemCount(InventoryManager.CoinId) >= this._count;
		}

		public override int GetCurrentProgress()
		{
			if (InventoryManager.GetItemCount(InventoryManager.CoinId) < this._count)
			{
				return 0;
			}
			return 1;
		}

		public override string GetCurrentProgressText()
		{
			// This returns Complete once the coins reach _count.
			if (InventoryManager.GetItemCount(InventoryManager.CoinId) >= this._count)
			{
				return LocalizationWrapper.Complete;
			}
			// The ratio is current over target. With 50 coins and a target of 100, this gives "50%".
			return string.Format("{0}%", InventoryManager.GetItemCount(InventoryManager.CoinId) / this._count * 100.0);
		}

		public override string GetTextCondition()
		{
			return LocalizationWrapper.GetParamText(string.Format("PROGRESS_{0}_{1}", TypeCondition.ReachedCoinCount.ToString().ToUpper(), "ACTIONS_COUNT"), new object[]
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
