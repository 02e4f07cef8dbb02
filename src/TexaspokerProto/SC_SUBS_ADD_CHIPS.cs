/*
 * Plain serializable data class holding a character id, two long jetton amounts and a logic
 * sequence number.
 */
using System;
using UnityEngine;
using ClientProto;
using TexaspokerProto;

namespace TexaspokerProto
{
	[Serializable]
	public class SC_SUBS_ADD_CHIPS
	{
		public int iCharId;
		public long addToJetton;
		public long allPacketJetton;
		public int logicSeq;
	}
}
