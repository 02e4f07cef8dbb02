// Super Dragon Deluxe (game 20) JSON messages, read with JsonUtility: public fields only. The SC_*
// classes arrive in a game message's privatedata and are handed on by LobbyManager in a
// SuperDragonDeluxeEvent (the room list in a RoomListEvent). No field of them is read in this code
// (the game's root screen is missing), so they carry none yet.
using System;

namespace SuperDragonDeluxeProto
{
    /// <summary>Spin result, sub 1.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
    }

    /// <summary>A player leaves or is sent out, sub 8.</summary>
    [Serializable]
    public class SC_SUBS_LEAVE
    {
    }

    /// <summary>Bet change, sub 10.</summary>
    [Serializable]
    public class SC_SUBS_BROAD_CHANGE_BET
    {
    }

    /// <summary>Auto-play count, sub 15.</summary>
    [Serializable]
    public class SC_SUBS_SET_AUTO_TIMES
    {
    }

    /// <summary>Balance, sub 18.</summary>
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
    }

    /// <summary>Reels held, sub 19.</summary>
    [Serializable]
    public class SC_SUBS_HOLD_REEL
    {
    }

    /// <summary>Room list, sub 7.</summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
    }

    /// <summary>
    /// The payout of one win type (type indexes the odds texts).
    /// </summary>
    [Serializable]
    public class GameOddsUnit
    {
        public int type;
        public int odds;
    }
}
