using System.Collections.Generic;
using System.Linq;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace Conditions
{
	/// <summary>
	/// Ready once any listed condition is ready. A null or empty list counts as ready for
	/// IsReady.
	/// </summary>
	public class OrConditionData : ConditionData
	{
		public override TypeCondition TypeCondition { get; }

		public override bool IsReady()
		{
			if (this._conditions != null)
			{
				using (List<ConditionData>.Enumerator enumerator = this._conditions.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						if (enumerator.Current.IsReady())
						{
							return true;
						}
					}
				}
				return this._conditions.Count == 0;
			}
			return true;
		}

		/// <summary>
		/// A null list gives 0 here, while IsReady returns true for it. An empty list gives 1.
		/// </summary>
		public override int GetCurrentProgress()
		{
			if (this._conditions == null)
			{
				return 0;
			}
			using (List<ConditionData>.Enumerator enumerator = this._conditions.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					// Any child progress of 1 or more makes the whole result 1.
					if (enumerator.Current.GetCurrentProgress() >= 1)
					{
						return 1;
					}
				}
			}
			return this._conditions.Count == 0 ? 1 : 0;
		}

		/// <summary>
		/// Without a list the three text methods return null; otherwise they join the listed texts.
		/// </summary>
		public override string GetCurrentProgressText()
		{
			if (this._conditions != null)
			{
				return string.Join(", ", this._conditions.Select(condition => condition.GetCurrentProgressText()));
			}
			return null;
		}

		public override string GetTextCondition()
		{
			if (this._conditions != null)
			{
				return string.Join(", ", this._conditions.Select(condition => condition.GetTextCondition()));
			}
			return null;
		}

		public override string GetExtendedTextCondition()
		{
			if (this._conditions != null)
			{
				return string.Join(", ", this._conditions.Select(condition => condition.GetExtendedTextCondition()));
			}
			return null;
		}

		[SerializeReference]
		private List<ConditionData> _conditions;
	}
}
