/*
 * Serializable data classes for a table snapshot. SC_SUBS_GAME_STATUS carries a ChairStatus array,
 * pot amounts, public cards, the current operating chair with its timing fields, and a nested
 * SC_SUBS_NOTICE_BET. Each ChairStatus holds one seat's ids, jetton amounts and hole cards.
 */
using System;
using UnityEngine;
using ClientProto;
using TexaspokerProto;

namespace TexaspokerProto
{
	[Serializable]
	public class ChairStatus
	{
		public int charId;
		public string playerid;
		public string playerNickName;
		public bool bIsSet;
		public long iTurnJetton;
		public long totalJetton;
		public long allPacketJetton;
		public int betType;
		public bool isPlaying;
		public int[] holeCards;
		public int thisTurnBuyJackpot;
		public int lastTurnBuyJackpot;
	}

	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public int gameUniqueId;
		public int gameStatus;
		public int logicSeq;
		public int button;
		/// <summary>
		/// Starts at -1000 rather than 0 whenever an instance is constructed and this field is not
		/// assigned.
		/// </summary>
		public long myAllPackageMoney = -1000;
		public ChairStatus[] chairStatusList;
		public long[] potList;
		public int[] publicCardList;
		public int curOpChair;
		public int curOpRemainSec;
		public int curOpAllSce;
		public SC_SUBS_NOTICE_BET noticeBet;
		public int leftSendCardTime;
		public int leftCheckCardTime;
		public int gamePlayingStatus;
	}
}
