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
}
