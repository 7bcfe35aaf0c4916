using System;
using System.Collections.Generic;
using Il2CppDummyDll;
using Game.Scripts.Upgrades;
using UnityEngine;

namespace Game.Scripts.Upgrades
{
	/// <summary>
	/// Default is used until one of the Datas entries is unlocked; SerializeReference keeps T's
	/// subclass.
	/// </summary>
	[Serializable]
	[Token(Token = "0x200025C")]
	public class GeneralUnlockData<T>
	{
		[SerializeReference]
		public T Default;

		public List<UnlockData<T>> Datas;

		public bool HaveUnlockData => Datas != null && Datas.Count > 0;

		/// <summary>
		/// Index of the last entry unlocked in order (each needs the ones before it); -1 while
		/// only Default is.
		/// </summary>
		public int CurrentUnlockIndex
		{
			get
			{
				var index = -1;

				while (HaveUnlockData && index + 1 < Datas.Count && Datas[index + 1].UnlockConditionData.IsReady())
				{
					index++;
				}

				return index;
	}
}
	}
}
