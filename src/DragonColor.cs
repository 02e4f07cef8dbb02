/// <summary>
/// Names dragon colors, where enDragon_EMPTY is zero and so the default value.
/// </summary>
public enum DragonColor
{
	enDragon_EMPTY,
	enDragon_BLUE,
	enDragon_BLACK,
	enDragon_RED
}
