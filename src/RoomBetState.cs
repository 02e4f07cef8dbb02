/// <summary>
/// Groups a bet matrix and a bet list with a count, an open flag and a room id.
/// </summary>
internal struct RoomBetState
{
	internal int[,] BetMatrix;

	internal int[] BetList;

	internal int count;

	internal bool IsOpen;

	internal int roomId;
}
