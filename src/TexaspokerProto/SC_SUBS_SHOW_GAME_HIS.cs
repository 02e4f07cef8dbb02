/*
 * Serializable data classes for a history record. GameHistory holds room, blind, button and card
 * fields plus an array of hisMemberInfo, each entry with seat flags, name, chair id, jetton
 * amounts, icon and hand cards.
 */
using System;
using UnityEngine;
using ClientProto;
using TexaspokerProto;

namespace TexaspokerProto
{
	[Serializable]
	public class hisMemberInfo
	{
		public bool bIsSet;
		public bool bIsPlay;
		public string name;
		public int iChairId;
		public long winJetton;
		public long feeJetton;
		public long totalJetton;
		public string icon;
		public int[] handCards;
		public int betState;
	}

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
		public int[] ShowKeyCard;
		public int[] publicCardList;
		public int smallBlind;
		public int bigBlind;
		public hisMemberInfo[] memList;
		public int smallBlindCount;
		public int bigBlindCount;
	}
}
