using System;

namespace TexaspokerProto
{
	/// <summary>
	/// Request to add chips to the seat.
	/// </summary>
	[Serializable]
	public class CS_SUBS_ADD_CHIPS
	{
		public long addToJetton;
	}
}
