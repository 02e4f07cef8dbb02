// Super Dragon (game 19) round records: the record page asks for one round through the
// single-game global message (sub 17) and reads the reply that LobbyManager hands on in a
// SuperDragonEvent2. The records are Super Dragon Deluxe's.
using System;

namespace SuperDragonProto
{
    [Serializable] public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body : SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { }
    [Serializable] public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL : SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { }

    [Serializable] public class SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL : SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL<GameRecord> { }
    [Serializable] public class GameRecord : SuperDragonDeluxeProto.GameRecord { }
    [Serializable] public class BaseGameRecord : SuperDragonDeluxeProto.BaseGameRecord { }
}
