/// <summary>
/// Uses values 0 to 4 for NONE, BLUE, BLACK, RED and ANY, matching the same-named DeluxeDragonType
/// values.
/// </summary>
public enum WinSuperDragonType
{
	enWinSuperDragonType_NONE,
	enWinSuperDragonType_BLUE,
	enWinSuperDragonType_BLACK,
	enWinSuperDragonType_RED,
	enWinSuperDragonType_ANY
}
