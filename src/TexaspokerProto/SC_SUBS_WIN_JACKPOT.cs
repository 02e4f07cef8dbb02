/*
 * Serializable data class carrying a single int field named val.
 */
using System;
using UnityEngine;
using ClientProto;
using TexaspokerProto;

namespace TexaspokerProto
{
	[Serializable]
	public class SC_SUBS_WIN_JACKPOT
	{
		public int val;
	}
}
