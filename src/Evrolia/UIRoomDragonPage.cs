using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// The lobby's Five Dragons room list: the answer (Dragons5RoomListEvent on GlobalEventNotify 37)
    /// fills one row per room (UIRoomDragonPageItem: its number, the player in it, its minor and
    /// mini jackpots; a tap enters it) and the grand and major jackpots of the room type.
    /// </summary>
    internal sealed class UIRoomDragonPage : UIRoomDragonPage<UIRoomDragonPageItem, UIRoomDragonPage.RoomInfo>
    {
        /// <summary>A room as a row shows it.</summary>
        internal sealed class RoomInfo
        {
            internal int roomId;
            /// <summary>The player in the room; empty when the room is free.</summary>
            internal string OwnerNickName;
            internal long MinorJackpot;
            internal long MiniJackpot;
        }

        [SerializeField] private Text m_GrandJackpotText;
        [SerializeField] private Text m_MajorJackpotText;

        protected override int RoomListEventId => GameEventType.SC_OPEN_ALL_ROOM;
        protected override string GameId => UIRoomSlotMachine.GameDragonId;

        protected override void OnRoomList(int eventId, object data)
        {
            Dragons5RoomListEvent e = data as Dragons5RoomListEvent;
            if (e == null || e.RoomList == null)
            {
                return;
            }
            Dragons5Proto.SC_SUBS_QUERY_ROOMLIST list = e.RoomList;
            _rooms.Clear();
            if (list.roomList != null)
            {
                foreach (Dragons5Proto.RoomUnit unit in list.roomList)
                {
                    if (unit == null)
                    {
                        continue;
                    }
                    _rooms.Add(new RoomInfo
                    {
                        roomId = unit.roomId,
                        OwnerNickName = unit.playerName,
                        MinorJackpot = unit.MinorScore,
                        MiniJackpot = unit.MiniScore,
                    });
                }
            }
            if (m_GrandJackpotText != null)
            {
                m_GrandJackpotText.text = CoinFormatter.MoneyMinus(list.GrandScore);
            }
            if (m_MajorJackpotText != null)
            {
                m_MajorJackpotText.text = CoinFormatter.MoneyMinus(list.MajorScore);
            }
            ShowRooms(list.roomType, list.showJetton, list.willShowMessage);
        }

        protected override void BindRoom(UIRoomDragonPageItem item, int index, RoomInfo room)
        {
            item.BindRoom(index, room);
        }
    }

    /// <summary>
    /// A slot game's room list in the lobby (TItem rows showing TRoom rooms): on opening it asks
    /// for the rooms of the chosen room type (LobbyManager.QueryRoomList); the answer gives the
    /// rooms, the jetton shown and a message to show.
    /// </summary>
    internal abstract class UIRoomDragonPage<TItem, TRoom> : MonoBehaviour where TItem : Component
    {
        [SerializeField] private TItem[] m_DataItems;
        [SerializeField] private Text m_JettonText;

        private int _roomType;
        protected readonly List<TRoom> _rooms = new List<TRoom>();

        protected abstract int RoomListEventId { get; }
        protected abstract string GameId { get; }

        private void Start()
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(RoomListEventId, OnRoomList);
            RequestRoomList();
        }

        private void OnDestroy()
        {
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(RoomListEventId, OnRoomList);
            }
        }

        /// <summary>Asks for the rooms of the current room type.</summary>
        internal void RequestRoomList()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(GameId, _roomType);
        }

        /// <summary>Reads the answer into _rooms and shows it.</summary>
        protected abstract void OnRoomList(int eventId, object data);

        protected abstract void BindRoom(TItem item, int index, TRoom room);

        /// <summary>One row per room (rows left over are hidden), the jetton, and the message if any.</summary>
        protected void ShowRooms(int roomType, long jetton, string message)
        {
            _roomType = roomType;
            for (int i = 0; m_DataItems != null && i < m_DataItems.Length; i++)
            {
                if (m_DataItems[i] == null)
                {
                    continue;
                }
                if (i < _rooms.Count)
                {
                    // The row's name holds the index it shows; a new list redraws every row.
                    m_DataItems[i].name = string.Empty;
                    BindRoom(m_DataItems[i], i, _rooms[i]);
                }
                else
                {
                    m_DataItems[i].gameObject.SetActive(false);
                }
            }
            if (m_JettonText != null)
            {
                m_JettonText.text = CoinFormatter.MoneyMinus(jetton);
            }
            if (!string.IsNullOrEmpty(message))
            {
                GameObject tipsObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                UITipsPage tips = tipsObj != null ? tipsObj.GetComponent<UITipsPage>() : null;
                if (tips != null)
                {
                    tips.ShowTips(message, 2f);
                }
            }
        }
    }
}
