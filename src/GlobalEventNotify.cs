using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The program's message board. Screens listen under an event id, and LobbyManager sends the
/// server's replies and pushes under those ids (game messages under 9, room re-entry under 14,
/// ...). GlobalNotifyType names each id the code sends or listens under.
/// </summary>
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
    public static class GlobalNotifyType
    {
        /// <summary>Account info changed (the new head icon is already in LoginManager).</summary>
        public const int HandHeadIconChanged = 3;
        public const int JackpotPush = 4;
        /// <summary>The room's member data changed.</summary>
        public const int LET_UPDATE_ROOM_EVENT = 6;
        /// <summary>Sent when a room-enter reply arrives, before it is read.</summary>
        public const int EVENT_C_CLOSESELECTEDUI = 8;
        /// <summary>A game message wrapped in its game's event class; the single-game global replies (cmd 302) too.</summary>
        public const int NetLogicNotify = 9;
        public const int GameHistory = 11;
        public const int LET_UPDATE_ROOM_SIT_DOWN_EVENT = 12;
        public const int LET_UPDATE_ROOM_STAND_UP_EVENT = 13;
        /// <summary>The room was entered again while the game state is active; the handler reads the room-enter reply.</summary>
        public const int EVENT_RECONNECT = 14;
        /// <summary>The balance changed.</summary>
        public const int ASK_QUERY_BALANCE = 18;
        public const int BankInfo = 20;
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

    /// <summary>
    /// Ids the point game's table registers under.
    /// </summary>
    public static class EnumEventID
    {
        public const int EVENT_ID_SOCKET_BROATCAST_RSP = 4;
        public const int EVENT_ID_GAME_POINT_SHOWLASTCARD = 13;
        public const int EVENT_ID_Game_POINT_ABANDON_CARD = 14;
        public const int EVENT_ID_GAME_POINT_SHOW_SC_GAMEINFO = 103;
        public const int EVENT_ID_GAME_POINT_SC_GAME_ALLCARDS_RESULT = 104;
        public const int EVENT_ID_GAME_POINT_STOP = 105;
        public const int EVENT_ID_SOCKET_ROOM_CUR_STATUS_RSP = 106;
        /// <summary>The second jackpot id; UIGame5Root listens under it too.</summary>
        public const int EVENT_ID_SOCKET_BROATCAST_SELF_RSP = 107;
    }

    // One multicast delegate per id. A handler added twice is called twice, and each removal takes
    // away one of its registrations.
    private readonly Dictionary<int, GlobalEventHandler> listeners = new Dictionary<int, GlobalEventHandler>();

    public void AddEventListener(int eventId, GlobalEventHandler handler)
    {
        if (handler == null)
        {
            return;
        }

        GlobalEventHandler current;
        listeners.TryGetValue(eventId, out current);
        listeners[eventId] = current + handler;
    }

    /// <summary>
    /// Removing a handler that is not registered under the id does nothing.
    /// </summary>
    public void RemoveEventListener(int eventId, GlobalEventHandler handler)
    {
        GlobalEventHandler current;
        if (handler == null || !listeners.TryGetValue(eventId, out current))
        {
            return;
        }

        current -= handler;
        if (current == null)
        {
            listeners.Remove(eventId);
        }
        else
        {
            listeners[eventId] = current;
        }
    }

    /// <summary>
    /// For callers that pass their id as an unsigned number (UIGame5Root).
    /// </summary>
    public void RemoveEventListener(uint eventId, GlobalEventHandler handler)
    {
        RemoveEventListener((int)eventId, handler);
    }

    /// <summary>
    /// Calls every listener of the id, in the order they were added. The listeners are taken
    /// before the first call, so one that is added or removed by a listener takes effect from the
    /// next event on. A listener that throws is logged and the others still get the event. An id
    /// with no listeners does nothing.
    /// </summary>
    public void SendEvent(int eventId, object data)
    {
        GlobalEventHandler current;
        if (!listeners.TryGetValue(eventId, out current))
        {
            return;
        }

        Delegate[] handlers = current.GetInvocationList();
        for (int i = 0; i < handlers.Length; i++)
        {
            try
            {
                ((GlobalEventHandler)handlers[i])(eventId, data);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
