using System;

namespace Big2Proto
{
	/// <summary>
	/// The Big Two room settings carried as JSON in the room's fixRoomPrivate; smallStake is the
	/// buy-in base.
	/// </summary>
	[Serializable]
	public class FixRoomBig2Info
	{
		public long smallStake;
	}
}
