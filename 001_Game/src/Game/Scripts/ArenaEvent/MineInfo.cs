using Il2CppDummyDll;

namespace Game.Scripts.ArenaEvent
{
	/// <summary>
	/// Runtime state for one placed mine; it is not marked Serializable, so Unity does not save it
	/// in assets.
	/// </summary>
	[Token(Token = "0x2000320")]
	public class MineInfo
	{
		public bool IsActivated;

		public bool IsUsed;

		public int TargetCount;
		/// <summary>
		/// While set, an unforced use does not explode the mine.
		/// </summary>
		public bool IsOccupied;

		public Mine Mine;
	}
}
