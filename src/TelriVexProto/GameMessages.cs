// TelriVex (game 18) JSON messages, read with JsonUtility: public fields only. The SC_* classes
// arrive in a game message's privatedata and are handed on by LobbyManager in a TelriVexEvent (the
// room list in a TelriVexRoomListEvent). No field of them is read in this code (the game's root
// screen and room page are missing), so they carry none yet.
using System;

namespace TelriVexProto
{
    /// <summary>Spin result, sub 1.</summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
    }

    /// <summary>Free-game spin, sub 2.</summary>
    [Serializable]
    public class SC_SUBS_GAME_SMALLGAME_START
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

    /// <summary>Balance, sub 17.</summary>
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
    }

    /// <summary>Room list, sub 7.</summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
    }
}
