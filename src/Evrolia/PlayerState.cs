namespace Evrolia
{
    /// <summary>
    /// The player's state at the Five Dragons table, cast from TableInfo.playerState. The numbers
    /// follow the other games' player states (PlayerState2: Init 1, Sit 2, common-game show 3); 0 is
    /// the state before Init (game 19's enPlayerState_Null), which UIGame17Root treats as Init. Each
    /// playing state names the scene that TableInfo.sceneInfo restores.
    /// </summary>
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
