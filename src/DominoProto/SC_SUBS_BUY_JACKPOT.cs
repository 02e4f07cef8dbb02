using System;

namespace DominoProto
{
	/// <summary>
	/// Request to buy into the jackpot for the stated value; the reply echoes the value with a
	/// result flag.
	/// </summary>
	[Serializable]
	public class CS_SUBS_BUY_JACKPOT
	{
		public int jackpotVal;
	}

	[Serializable]
	public class SC_SUBS_BUY_JACKPOT
	{
		public bool result;
		public int jackpotVal;
	}
}
