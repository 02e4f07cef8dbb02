using System;

namespace Big2Proto
{
	/// <summary>
	/// The Big Two room list; the lobby passes it on unread.
	/// </summary>
	[Serializable]
	public class SC_SUBS_QUERY_ROOMLIST
	{
	}

	/// <summary>
	/// The details of one Big Two room; the lobby passes them on unread.
	/// </summary>
	[Serializable]
	public class SC_SUBS_QUERY_ROOM_DETAIL
	{
	}
}
