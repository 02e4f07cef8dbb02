/*
 * Three serializable data classes, each carrying an int selectRes; the update variant adds an int
 * canSelect.
 */
using System;
using UnityEngine;
using ClientProto;
using TexaspokerProto;

namespace TexaspokerProto
{
	[Serializable]
	public class CS_SUBS_PRE_SELECTION
	{
		public int selectRes;
	}
	[Serializable]
	public class SC_SUBS_PRE_SELECTION
	{
		public int selectRes;
	}

	[Serializable]
	public class SC_SUBS_UPDATE_PRESELECTION
	{
		public int canSelect;
		public int selectRes;
	}

}
