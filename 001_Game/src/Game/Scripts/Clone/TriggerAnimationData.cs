using System;
using System.Collections;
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

		/// <summary>
		/// Runs after the trigger is set: the trigger is consumed on the next frame, so a later
		/// SetTrigger with the same name fires again.
		/// </summary>
		public IEnumerator OnTriggerFinished(UnityEngine.Animator animator)
		{
			yield return null;

			animator.ResetTrigger(TriggerName);
	}
}
}
