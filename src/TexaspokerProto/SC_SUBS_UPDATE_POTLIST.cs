/*
 * Serializable data class carrying a long array of pot amounts and a logic sequence number.
 */
using System;
using UnityEngine;
using ClientProto;
using TexaspokerProto;

namespace TexaspokerProto
{
	[Serializable]
	public class SC_SUBS_UPDATE_POTLIST
	{
		public long[] potList;
		public int logicSeq;
	};
}
