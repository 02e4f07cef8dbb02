using System;

namespace Big2Proto
{
	/// <summary>
	/// A round message of a Big Two table; the lobby hands it on as it is.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
	}
}
