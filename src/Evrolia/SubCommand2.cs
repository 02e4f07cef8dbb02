/*
 * The sub-ids match Dragons5Event's, which also uses 7 (room list), 17, 18 and 19, none of which
 * has a member here.
 */
namespace Evrolia
{
    /// <summary>Five Dragons game-message sub-ids (SC_CMD_GAME_MESSAGE.subcmd).</summary>
    internal enum SubCommand2
    {
        SUBS_GAME_START = 1,
        SUBS_GAME_SMALLGAME_START = 2,
        SUBS_UPDATE_JACKPOT_POOL = 3,
        SUBS_GAME_START_JACKPOT = 4,
        SUBS_GAME_JACKPOT_TURNOVER_DRAGON = 5,
        SUBS_GAME_SMALLGAME_SELECT_DRAGON = 6,
        SUBS_LEAVE = 8,
        SUBS_BROAD_CHANGE_BET = 10,
        /// <summary>
        /// Dragons5Event has no payload field for this sub-id.
        /// </summary>
        SUBS_BROAD_CHANGE_LINE = 11,
        SUBS_GAMBLE_SELECT_START = 12,
        SUBS_GAMBLE_SELECT = 13,
        /// <summary>
        /// Dragons5Event sets no payload field for this one.
        /// </summary>
        SUBS_GAMBLE_SELECT_CLOSE_WINDOW = 14,
        SUBS_SET_AUTO_TIMES = 15,
    }
}
