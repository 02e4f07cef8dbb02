/// <summary>
/// The GlobalEventNotify ids the lobby sends and the screens listen under, one name each.
/// </summary>
public static class GameEventType
{
    /// <summary>Account info changed (the new head icon is already in LoginManager).</summary>
    public const int HandHeadIconChanged = 3;
    public const int JackpotPush = 4;
    /// <summary>The room's member data changed.</summary>
    public const int LET_UPDATE_ROOM_EVENT = 6;
    /// <summary>Sent when a room-enter reply arrives, before it is read.</summary>
    public const int EVENT_C_CLOSESELECTEDUI = 8;
    /// <summary>A game message wrapped in its game's event class; the single-game global replies (cmd 302) too.</summary>
    public const int GameStatusChange = 9;
    public const int UpdateGameResult = 11;
    public const int LET_UPDATE_ROOM_SIT_DOWN_EVENT = 12;
    public const int StandUp = 13;
    /// <summary>The room was entered again while the game state is active; the handler reads the room-enter reply.</summary>
    public const int EVENT_RECONNECT = 14;
    /// <summary>The balance changed.</summary>
    public const int ASK_QUERY_BALANCE = 18;
    public const int BankQueryRet = 20;
    public const int BankOtherRet = 21;
    public const int TransAll = 22;
    public const int HandQueryBankTransWinLoseEvent = 23;
    public const int Poker7RoomList = 24;
    public const int MailIsRead = 25;
    public const int NoticeMsg = 26;
    public const int EventType_LobbyDetail = 28;
    public const int UpdateRoomData = 30;
    /// <summary>The Prisalix (OGLK) room list; UIRoomOGLKPage listens under 31.</summary>
    public const int HandPrisalixRoomListEvent = 31;
    /// <summary>The Sicbo room list; UIRoomSICBOPage listens under 32.</summary>
    public const int QUERY_ROOMLIST_OK = 32;
    public const int HandExternalGameMsg = 33;
    public const int HandSlotInfoEvent = 35;
    public const int SC_OPEN_ALL_ROOM = 37;
    public const int EVENT_S_JOINROOM = 40;
    public const int NoticeLotteryWinningInfo = 43;
    /// <summary>The quick-seat info was stored. Nothing listens for it.</summary>
    public const int EventType_GameRoomRefresh = 100;
    /// <summary>The Big2 room list. Nothing listens for it.</summary>
    public const int HandBig2RoomListEvent = 101;
    /// <summary>A slot-game room list has been drawn. Nothing listens for it.</summary>
    public const int evt_UIActive = 102;
    /// <summary>UIGame5Root takes its handlers off these two; nothing sends them.</summary>
    public const int LET_UPDATE_ROOM_ADD_CHIPS_EVENT = 108;
    public const int LET_UPDATE_ROOM_START_POKER = 109;
}
