/*
 * Serializable data classes: an empty CS class and an SC class with a bool result and a logic
 * sequence number.
 */
using System;
using UnityEngine;
using ClientProto;
using TexaspokerProto;

namespace TexaspokerProto
{
	[Serializable]
	public class CS_SUBS_OPEN_RAISE
	{
	}

	[Serializable]
	public class SC_SUBS_OPEN_RAISE
	{
		public bool result;
		public int logicSeq;
	}
}
