using System;

namespace Big2Proto
{
	/// <summary>
	/// A Big Two move: the bet state (wait = stand up, pass = leave the round), the kind of card
	/// set played and its cards. JsonUtility sends the enums as their numbers.
	/// </summary>
	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		public enTPBetState betType;
		public cardType playCardType;
		public int[] cardList;
	}

	/// <summary>
	/// The move a Big Two seat makes, numbered from 0 in this order.
	/// </summary>
	public enum enTPBetState
	{
		enTPBetState_WAIT,
		enTPBetState_PASS,
	}

	/// <summary>
	/// The kind of card set played: invalid is 0, a single card 1.
	/// </summary>
	public enum cardType
	{
		CT_INVALID,
		CT_SINGLE,
	}

	/// <summary>
	/// The Big Two room settings carried as JSON in the room's fixRoomPrivate; smallStake is the
	/// buy-in base.
	/// </summary>
	[Serializable]
	public class FixRoomBig2Info
	{
		public long smallStake;
	}

	/// <summary>
	/// Record of one finished hand; time is in Unix seconds.
	/// </summary>
	[Serializable]
	public class GameHistory
	{
		public int time;
	}

	/// <summary>The round messages of a Big Two table, whose sequence number alone the lobby reads, are Texas poker's.</summary>
	[Serializable] public class SC_SUBS_GAME_START : TexaspokerProto.RoundMessage { }
	[Serializable] public class SC_SUBS_SEND_HAND_CARD : TexaspokerProto.RoundMessage { }
	[Serializable] public class SC_SUBS_SEND_BET : TexaspokerProto.RoundMessage { }
	[Serializable] public class SC_SUBS_COMP_CARDS_RES : TexaspokerProto.RoundMessage { }
	[Serializable] public class SC_SUBS_CANCEL_AUTOPLAY : TexaspokerProto.RoundMessage { }
	[Serializable] public class SC_SUBS_WILL_LOBBY : TexaspokerProto.RoundMessage { }
	[Serializable] public class SC_SUBS_WILL_STANDUP : TexaspokerProto.RoundMessage { }
	/// <summary>The server's "are you there" probe; the client echoes uniqueId back.</summary>
	[Serializable] public class SC_SUBS_IS_ONLINE : TexaspokerProto.SC_SUBS_IS_ONLINE { }
	/// <summary>The table state, the room list and a room's details: the lobby hands them on unread.</summary>
	[Serializable] public class SC_SUBS_GAME_STATUS { }
	[Serializable] public class SC_SUBS_QUERY_ROOMLIST { }
	[Serializable] public class SC_SUBS_QUERY_ROOM_DETAIL { }
}
