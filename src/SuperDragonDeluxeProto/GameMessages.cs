// Super Dragon Deluxe (game 20) JSON messages, read and written with JsonUtility: public fields only.
// The SC_* classes arrive in a game message's privatedata and are handed on by LobbyManager in a
// SuperDragonDeluxeEvent (the room list in a RoomListEvent); TableInfo comes in the room-enter reply
// (roomInfo.fixRoomPrivate); the CS_* are sent by UIGame20Root. The two games share the hold, bet and
// auto model, so each message is Super Dragon's (SuperDragonProto).
using System;

namespace SuperDragonDeluxeProto
{
    [Serializable] public class SC_SUBS_GAME_START : SuperDragonProto.SC_SUBS_GAME_START { }
    [Serializable] public class SC_SUBS_LEAVE : Dragons5Proto.SC_SUBS_LEAVE { }
    [Serializable] public class SC_SUBS_BROAD_CHANGE_BET : SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET { }
    [Serializable] public class SC_SUBS_SET_AUTO_TIMES : SuperDragonProto.SC_SUBS_SET_AUTO_TIMES { }
    [Serializable] public class SC_SUBS_REFRESH_BALANCE : SuperDragonProto.SC_SUBS_REFRESH_BALANCE { }
    [Serializable] public class SC_SUBS_HOLD_REEL : SuperDragonProto.SC_SUBS_HOLD_REEL { }
    [Serializable] public class SC_SUBS_QUERY_ROOMLIST : SuperDragonProto.SC_SUBS_QUERY_ROOMLIST { }
    [Serializable] public class GameOddsUnit : SuperDragonProto.GameOddsUnit { }
    [Serializable] public class TableInfo : SuperDragonProto.TableInfo<GameOddsUnit> { }
    [Serializable] public class CommonGame_Show_Scene : Dragons5Proto.CommonGame_Show_Scene { }
    [Serializable] public class CS_SUBS_GAME_START : SuperDragonProto.CS_SUBS_GAME_START { }
    [Serializable] public class CS_SUBS_HOLD_REEL : SuperDragonProto.CS_SUBS_HOLD_REEL { }
    [Serializable] public class CS_SUBS_BROAD_CHANGE_BET : SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET { }
    [Serializable] public class CS_SUBS_SET_AUTO_TIMES : SuperDragonProto.CS_SUBS_SET_AUTO_TIMES { }
}
