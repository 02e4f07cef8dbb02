/// <summary>
/// Groups a two-dimensional int grid with a count, an active flag and a room id.
/// </summary>
internal struct BetGridState
{
	internal int[,] GridMatrix;

	internal int count;

	internal bool IsActive;

	internal int roomId;
}
