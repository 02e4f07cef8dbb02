namespace Lorvivio
{
    /// <summary>
    /// The lobby's TelriVex room list, as Evrolia's UIRoomDragonPage: the answer
    /// (TelriVexRoomListEvent on GlobalEventNotify 38) fills one row per room
    /// (UIRoomTelriVexPageItem: its number and the player in it; a tap enters it).
    /// </summary>
    internal sealed class UIRoomTelriVexPage : Evrolia.UIRoomDragonPage<UIRoomTelriVexPageItem, TelriVexRoomListEvent>
    {
        /// <summary>A room as a row shows it.</summary>
        internal sealed class RoomEntry
        {
            internal int roomId;
            /// <summary>The player in the room; empty when the room is free.</summary>
            internal string gameNickName;
        }

        public UIRoomTelriVexPage() : base(38, UIRoomSlotMachine.GameTelriVexId)
        {
        }

        protected override void ShowRoomList(TelriVexRoomListEvent e)
        {
            TelriVexProto.SC_SUBS_QUERY_ROOMLIST list = e.scSubsQueryRoomList;
            if (list != null)
            {
                ShowRooms(list.roomList, (item, index, unit) => item.BindRoom(index, new RoomEntry { roomId = unit.roomId, gameNickName = unit.playerName }), list.showJetton, list.willShowMessage);
            }
        }
    }
}
