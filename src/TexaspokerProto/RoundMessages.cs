using System;

namespace TexaspokerProto
{
	/// <summary>
	/// A round message of a Texas table; the lobby reads only its sequence number.
	/// </summary>
	[Serializable]
	public class RoundMessage
	{
		public int logicSeq;
	}

	[Serializable] public class SC_SUBS_GAME_START : RoundMessage { }
	[Serializable] public class SC_SUBS_SEND_HAND_CARD : RoundMessage { }
	[Serializable] public class SC_SUBS_SEND_PUBLIC_CARDS : RoundMessage { }
	/// <summary>Whose turn it is, as a round message and nested in SC_SUBS_GAME_STATUS.</summary>
	[Serializable] public class SC_SUBS_NOTICE_BET : RoundMessage { }
	/// <summary>One seat's bet, as the server relays it.</summary>
	[Serializable] public class SC_SUBS_SEND_BET : RoundMessage { }

	/// <summary>
	/// A bet request; betCount is the amount.
	/// </summary>
	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		public int betType;
		public long betCount;
	}

	/// <summary>
	/// Request to add chips to the seat.
	/// </summary>
	[Serializable]
	public class CS_SUBS_ADD_CHIPS
	{
		public long addToJetton;
	}

	/// <summary>
	/// The server's "are you there" probe and the client's echo of its uniqueId.
	/// </summary>
	[Serializable]
	public class SC_SUBS_IS_ONLINE
	{
		public int uniqueId;
	}

	[Serializable] public class CS_SUBS_IS_ONLINE : SC_SUBS_IS_ONLINE { }
}
