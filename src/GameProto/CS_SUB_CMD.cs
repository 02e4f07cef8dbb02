namespace GameProto
{
    /// <summary>
    /// The sub-commands a game's own messages carry inside the single-game message; the joker record
    /// page asks for a room's game log under the sub-id its reply is registered under (game "30", 20).
    /// </summary>
    public enum CS_SUB_CMD
    {
        CS_SUBS_QUERY_ROOM_GAME_LOG = 20,
    }
}
