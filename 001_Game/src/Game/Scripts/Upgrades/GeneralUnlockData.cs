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
	}
}
