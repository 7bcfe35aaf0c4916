using System;
using Il2CppDummyDll;

namespace Game.Scripts.Clone
{
	/// <summary>
	/// TriggerName is the parameter to set, and StateName is the animator state linked to it.
	/// </summary>
	[Serializable]
	[Token(Token = "0x20002AC")]
	public class TriggerAnimationData
	{
		public string TriggerName;

		public string StateName;
	}
}
