namespace Lorvivio
{
    /// <summary>
    /// The lobby's TelriVex room list, as Evrolia's UIRoomDragonPage: the answer
    /// (TelriVexRoomListEvent on GlobalEventNotify 38) fills one row per room
    /// (UIRoomTelriVexPageItem: its number and the player in it; a tap enters it).
    /// </summary>
    internal sealed class UIRoomTelriVexPage : Evrolia.UIRoomDragonPage<UIRoomTelriVexPageItem, UIRoomTelriVexPage.RoomEntry>
    {
        /// <summary>A room as a row shows it.</summary>
        internal sealed class RoomEntry
        {
            internal int roomId;
            /// <summary>The player in the room; empty when the room is free.</summary>
            internal string gameNickName;
        }

        protected override int RoomListEventId => 38;
        protected override string GameId => UIRoomSlotMachine.GameTelriVexId;

        protected override void OnRoomList(int eventId, object data)
        {
            TelriVexRoomListEvent e = data as TelriVexRoomListEvent;
            if (e == null || e.scSubsQueryRoomList == null)
            {
                return;
            }
            TelriVexProto.SC_SUBS_QUERY_ROOMLIST list = e.scSubsQueryRoomList;
            _rooms.Clear();
            if (list.roomList != null)
            {
                foreach (TelriVexProto.RoomUnit unit in list.roomList)
                {
                    if (unit != null)
                    {
                        _rooms.Add(new RoomEntry { roomId = unit.roomId, gameNickName = unit.playerName });
                    }
                }
            }
            ShowRooms(list.roomType, list.showJetton, list.willShowMessage);
        }

        protected override void BindRoom(UIRoomTelriVexPageItem item, int index, RoomEntry room)
        {
            item.BindRoom(index, room);
        }
    }
}
