namespace Game19
{
    /// <summary>The Super Dragon (game 19) sub-ids a reconnect replays from TableInfo.lastSubMessage.</summary>
    internal enum SubCommand
    {
        SUBS_GAME_START = 1,
        SUBS_LEAVE = 8,
        SUBS_BROAD_CHANGE_BET = 10,
        SUBS_SET_AUTO_TIMES = 15,
    }
}
