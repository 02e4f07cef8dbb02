using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// The lobby's Five Dragons room list: on opening it asks for the rooms of the chosen room type
    /// (LobbyManager.QueryRoomList), and the answer (Dragons5RoomListEvent on GlobalEventNotify 37)
    /// fills one row per room (UIRoomDragonPageItem: its number, the player in it, its minor and
    /// mini jackpots; a tap enters it) and the grand and major jackpots of the room type.
    /// </summary>
    internal sealed class UIRoomDragonPage : MonoBehaviour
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

        [SerializeField] private UIRoomDragonPageItem[] m_DataItems;
        [SerializeField] private Text m_GrandJackpotText;
        [SerializeField] private Text m_MajorJackpotText;
        [SerializeField] private Text m_JettonText;

        private int _roomType;
        private readonly List<RoomInfo> _rooms = new List<RoomInfo>();

        private void Start()
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GameEventType.SC_OPEN_ALL_ROOM, OnRoomList);
            RequestRoomList();
        }

        private void OnDestroy()
        {
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GameEventType.SC_OPEN_ALL_ROOM, OnRoomList);
            }
        }

        /// <summary>Asks for the rooms of the current room type.</summary>
        internal void RequestRoomList()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(UIRoomSlotMachine.GameDragonId, _roomType);
        }

        /// <summary>Shows another room type's rooms.</summary>
        internal void SelectRoomType(int roomType)
        {
            _roomType = roomType;
            RequestRoomList();
        }

        private void OnRoomList(int eventId, object data)
        {
            Dragons5RoomListEvent e = data as Dragons5RoomListEvent;
            if (e == null || e.RoomList == null)
            {
                return;
            }
            Dragons5Proto.SC_SUBS_QUERY_ROOMLIST list = e.RoomList;
            _roomType = list.roomType;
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
            ShowRooms();
            if (m_GrandJackpotText != null)
            {
                m_GrandJackpotText.text = CoinFormatter.MoneyMinus(list.GrandScore);
            }
            if (m_MajorJackpotText != null)
            {
                m_MajorJackpotText.text = CoinFormatter.MoneyMinus(list.MajorScore);
            }
            if (m_JettonText != null)
            {
                m_JettonText.text = CoinFormatter.MoneyMinus(list.showJetton);
            }
            if (!string.IsNullOrEmpty(list.willShowMessage))
            {
                GameObject tipsObj = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                UITipsPage tips = tipsObj != null ? tipsObj.GetComponent<UITipsPage>() : null;
                if (tips != null)
                {
                    tips.ShowTips(list.willShowMessage, 2f);
                }
            }
        }

        /// <summary>One row per room; rows left over are hidden.</summary>
        private void ShowRooms()
        {
            if (m_DataItems == null)
            {
                return;
            }
            for (int i = 0; i < m_DataItems.Length; i++)
            {
                if (m_DataItems[i] == null)
                {
                    continue;
                }
                if (i < _rooms.Count)
                {
                    // The row's name holds the index it shows; a new list redraws every row.
                    m_DataItems[i].name = string.Empty;
                    m_DataItems[i].BindRoom(i, _rooms[i]);
                }
                else
                {
                    m_DataItems[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
