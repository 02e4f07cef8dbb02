using System;

namespace DominoProto
{
	/// <summary>
	/// Empty request to open the raise panel; the command alone carries the meaning.
	/// </summary>
	[Serializable]
	public class CS_SUBS_OPEN_RAISE
	{
	}
}
