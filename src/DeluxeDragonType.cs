/// <summary>
/// Numbers deluxe dragon win types from 0 for NONE through 6, with GOLD1_ANY as the highest value.
/// </summary>
public enum DeluxeDragonType
{
	enWinSuperDragonDeluxeType_NONE = 0,
	enWinSuperDragonDeluxeType_BLUE = 1,
	enWinSuperDragonDeluxeType_BLACK = 2,
	enWinSuperDragonDeluxeType_RED = 3,
	enWinSuperDragonDeluxeType_ANY = 4,
	enWinSuperDragonDeluxeType_GOLD = 5,
	enWinSuperDragonDeluxeType_GOLD1_ANY = 6
}
