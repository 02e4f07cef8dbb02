using System;

namespace Big2Proto
{
	/// <summary>
	/// Record of one finished hand; time is in Unix seconds.
	/// </summary>
	[Serializable]
	public class GameHistory
	{
		public int time;
	}
}
