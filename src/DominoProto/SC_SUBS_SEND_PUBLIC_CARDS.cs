using System;

namespace DominoProto
{
	/// <summary>
	/// Public-cards notice (sub 2); the table screens read only its sequence number.
	/// </summary>
	[Serializable] public class SC_SUBS_SEND_PUBLIC_CARDS : TexaspokerProto.SC_SUBS_SEND_PUBLIC_CARDS { }
}
