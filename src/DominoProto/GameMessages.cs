using System;

namespace DominoProto
{
	/// <summary>
	/// The domino room settings carried as JSON in the room's fixRoomPrivate: the buy-in limits, the
	/// small blind and the table snapshot, beside the Texas room's three jackpot buy values and
	/// jackpot multipliers.
	/// </summary>
	[Serializable]
	public class FixRoomTexasInfo : ClientProto.FixRoomTexasInfo
	{
		public long minGold;
		public long maxGold;
		public int smallStake;
		public SC_SUBS_GAME_STATUS gameStatus;
	}

	/// <summary>
	/// One seat of the table snapshot; throughCardShow is -1 when the seat has shown no tile.
	/// </summary>
	[Serializable]
	public class ChairStatus : TexaspokerProto.ChairStatus
	{
		public int throughCardShow;
	}

	/// <summary>
	/// Full table snapshot (sub 8, and inside the room settings); gameStatus 2 is a hand in play,
	/// leftCheckCardTime4 is in milliseconds.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public int gameUniqueId;
		public int gameStatus;
		public int logicSeq;
		public int button;
		/// <summary>
		/// Starts at -1000 rather than 0, so a zero balance sent by the server cannot be confused
		/// with the default.
		/// </summary>
		public long myAllPackageMoney = -1000;
		public ChairStatus[] chairStatusList;
		public long[] potShow;
		public int curOpChair;
		public int curOpRemainSec;
		public int curOpAllSce;
		public SC_SUBS_NOTICE_BET noticeBet;
		public int leftSendCardTime;
		public int leftCheckCardTime;
		public int leftCheckCardTime4;
		public int gamePlayingStatus;
	}

	/// <summary>
	/// A new hand: the dealer chair (button) and every seat taking part, with their blinds.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_START : TexaspokerProto.SC_SUBS_GAME_START
	{
		public int button;
		public int gameUniqueId;
		public ChairStatus[] playerIdList;
	}

	/// <summary>
	/// Whose turn it is and what that seat may do: check or call, bet or raise, the amounts and
	/// which pot-sized raises (1, 3, 5 times the pot) are allowed.
	/// </summary>
	[Serializable]
	public class SC_SUBS_NOTICE_BET : TexaspokerProto.SC_SUBS_NOTICE_BET
	{
		public int iCharId;
		public int remaindSec;
		public bool bShowCheck;
		public bool bShowBet;
		public long callValue;
		public long iAllInVal;
		public long iAllInMost;
		public long iTurnJetton;
		public long iMyJetton;
		public long iCurTurnMaxJetton;
		public long iRaiseLeast;
		public long iPot;
		public bool bCanPot1;
		public bool bCanPot3;
		public bool bCanPot5;
	}

	/// <summary>A bet request; betType as in SC_SUBS_SEND_BET.</summary>
	[Serializable] public class CS_SUBS_SEND_BET : TexaspokerProto.CS_SUBS_SEND_BET { }

	/// <summary>
	/// One seat's bet: betType 1 fold, 2 check, 3 all-in, 4 call, 5 bet, 7 blind, 8 raise.
	/// </summary>
	[Serializable]
	public class SC_SUBS_SEND_BET : TexaspokerProto.SC_SUBS_SEND_BET
	{
		public int iCharId;
		public int betType;
		public long betCount;
		public long totalJetton;
		public long allPacketJetton;
	}

	/// <summary>
	/// Tiles dealt to the local seat: the first three on the first turn, then the fourth.
	/// </summary>
	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD : TexaspokerProto.SC_SUBS_SEND_HAND_CARD
	{
		public bool isFirstTurn;
		public int[] cardList;
	}

	/// <summary>
	/// Public-cards notice (sub 2); the table screens read only its sequence number.
	/// </summary>
	[Serializable] public class SC_SUBS_SEND_PUBLIC_CARDS : TexaspokerProto.SC_SUBS_SEND_PUBLIC_CARDS { }

	/// <summary>
	/// Empty request to show (throw) the fourth tile.
	/// </summary>
	[Serializable]
	public class CS_SUBS_SHOW_LAST_CARD
	{
	}

	/// <summary>
	/// A seat shows its fourth tile.
	/// </summary>
	[Serializable]
	public class SC_SUBS_SHOW_LAST_CARD
	{
		public int iCharId;
		public int card;
	}

	/// <summary>
	/// Replaces the pots: potList holds the amounts, potShow the amounts drawn as chip piles.
	/// </summary>
	[Serializable]
	public class SC_SUBS_UPDATE_POTLIST : TexaspokerProto.SC_SUBS_UPDATE_POTLIST
	{
		public long[] potShow;
	}

	[Serializable] public class CmpPlayer : TexaspokerProto.CmpPlayer { }

	/// <summary>
	/// Result of comparing hands for one pot; winNoticeType 0 means no special win.
	/// </summary>
	[Serializable]
	public class PotCmpRes
	{
		public CmpPlayer[] CmpPlayerList;
		public int[] WinnerList;
		public int[] ShowKeyCard;
		public int winNoticeType;
	}

	[Serializable] public class JackpotRes : TexaspokerProto.JackpotRes { }

	/// <summary>
	/// Showdown: per-pot results, every player's result and any jackpot wins.
	/// </summary>
	[Serializable]
	public class SC_SUBS_COMP_CARDS_RES
	{
		public PotCmpRes[] GameResult;
		public CmpPlayer[] AllPlayerCmpRes;
		public JackpotRes[] AllJackpotWinRes;
		public int logicSeq;
	}

	[Serializable] public class CS_SUBS_ADD_CHIPS : TexaspokerProto.CS_SUBS_ADD_CHIPS { }
	[Serializable] public class SC_SUBS_ADD_CHIPS : TexaspokerProto.SC_SUBS_ADD_CHIPS { }

	[Serializable] public class CS_SUBS_BUY_JACKPOT : TexaspokerProto.CS_SUBS_BUY_JACKPOT { }
	[Serializable] public class SC_SUBS_BUY_JACKPOT : TexaspokerProto.SC_SUBS_BUY_JACKPOT { }

	/// <summary>
	/// The server's "are you there" probe; the client echoes uniqueId back.
	/// </summary>
	[Serializable] public class SC_SUBS_IS_ONLINE : TexaspokerProto.SC_SUBS_IS_ONLINE { }

	[Serializable] public class CS_SUBS_OPEN_RAISE : TexaspokerProto.CS_SUBS_OPEN_RAISE { }

	/// <summary>
	/// The pre-selected action (sub 9) and whether it may be used (sub 10); the table screens hand
	/// them on to the user bar without reading a field.
	/// </summary>
	[Serializable] public class SC_SUBS_PRE_SELECTION : TexaspokerProto.SC_SUBS_PRE_SELECTION { }
	[Serializable] public class SC_SUBS_UPDATE_PRESELECTION : TexaspokerProto.SC_SUBS_UPDATE_PRESELECTION { }

	/// <summary>
	/// One seat's entry in a hand-history record; betState 1 is a fold.
	/// </summary>
	[Serializable] public class hisMemberInfo : TexaspokerProto.hisMemberInfo { }

	/// <summary>
	/// Record of one finished hand as the server sends it.
	/// </summary>
	[Serializable]
	public class GameHistory
	{
		public int uniqueId;
		public int roomType;
		public int roomId;
		public int mxPlayer;
		public int time;
		public int selfChair;
		public int Button;
		public int JackPot;
		public int smallBlindCount;
		public hisMemberInfo[] memList;
	}
}
