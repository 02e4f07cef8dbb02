using System;

namespace DominoProto
{
	/// <summary>
	/// The pre-selected action (sub 9) and whether it may be used (sub 10); the table screens hand
	/// them on to the user bar without reading a field.
	/// </summary>
	[Serializable] public class SC_SUBS_PRE_SELECTION : TexaspokerProto.SC_SUBS_PRE_SELECTION { }
	[Serializable] public class SC_SUBS_UPDATE_PRESELECTION : TexaspokerProto.SC_SUBS_UPDATE_PRESELECTION { }
}
