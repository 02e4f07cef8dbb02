/// <summary>
/// Numbers function pages from enFunc_Default at zero, then each page in declared order up to
/// enFunc_Lottery at 16.
/// </summary>
public enum FunctionPage
{
	enFunc_Default = 0,
	enFunc_RoomPage,
	enFunc_DominoPage,
	enFunc_SevenPage,
	enFunc_NumbergamePage,
	enFunc_BanderDaDu,
	enFunc_BanderQ,
	enFunc_BanderADuQ,
	enFunc_BanderSK,
	enFunc_Big2,
	enFunc_SlotMachine,
	enFunc_FiveDragon,
	enFunc_TelriVex,
	enFunc_SDDeluxe,
	enFunc_SuperDragon,
	enFunc_5Joker,
	enFunc_Lottery
}
