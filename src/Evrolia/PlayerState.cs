namespace Evrolia
{
    /// <summary>The player's state at the Five Dragons table (TableInfo.playerState); 0 is treated as Init.</summary>
    internal enum PlayerState
    {
        enPlayerState_Init_2 = 0,
        enPlayerState_Init = 1,
        enPlayerState_Sit,
        enPlayerState_Playing_CommonGame_Show,
        enPlayerState_Playing_Small_Game_Show,
        enPlayerState_TurnOver_Dragon,
        enPlayerState_Gamble,
        enPlayerState_OffLine,
    }
}
