using System;

namespace DominoProto
{
	/// <summary>
	/// Tiles dealt to the local seat: the first three on the first turn, then the fourth.
	/// </summary>
	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD : TexaspokerProto.SC_SUBS_SEND_HAND_CARD
	{
		public bool isFirstTurn;
		public int[] cardList;
	}
}
