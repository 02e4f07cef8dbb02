using System;

namespace TexaspokerProto
{
	/// <summary>
	/// The server's "are you there" probe and the client's echo of its uniqueId.
	/// </summary>
	[Serializable]
	public class SC_SUBS_IS_ONLINE
	{
		public int uniqueId;
	}

	[Serializable]
	public class CS_SUBS_IS_ONLINE
	{
		public int uniqueId;
	}
}
