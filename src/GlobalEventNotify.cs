using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The program's message board. Screens listen under an event id, and LobbyManager sends the
/// server's replies and pushes under those ids (game messages under 9, room re-entry under 14,
/// ...). GameEventType names the ids; EnumEventID names those the point game's table registers
/// under.
/// </summary>
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
    /// <summary>
    /// Ids the point game's table registers under: the ids of the same events on the 2D table. No
    /// event carries a bare game result or a stop, so those two have numbers of their own.
    /// </summary>
    public static class EnumEventID
    {
        public const int EVENT_ID_SOCKET_BROATCAST_RSP = 4;
        public const int EVENT_ID_GAME_POINT_SHOWLASTCARD = 13;
        public const int EVENT_ID_Game_POINT_ABANDON_CARD = 14;
        public const int EVENT_ID_GAME_POINT_SHOW_SC_GAMEINFO = 6;
        public const int EVENT_ID_GAME_POINT_SC_GAME_ALLCARDS_RESULT = 104;
        public const int EVENT_ID_GAME_POINT_STOP = 105;
        public const int EVENT_ID_SOCKET_ROOM_CUR_STATUS_RSP = 12;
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
