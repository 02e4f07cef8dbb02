/// <summary>
/// Groups a slot matrix and value array with a count, a lock flag and a room id.
/// </summary>
internal struct SlotBetState
{
	internal int[,] SlotMatrix;

	internal int[] SlotValues;

	internal int count;

	internal bool IsLocked;

	internal int roomId;
}
