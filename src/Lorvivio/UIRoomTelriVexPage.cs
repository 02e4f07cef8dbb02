using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Lorvivio
{
    /// <summary>
    /// The lobby's TelriVex room list: on opening it asks for the rooms of the chosen room type
    /// (LobbyManager.QueryRoomList), and the answer (TelriVexRoomListEvent on GlobalEventNotify 38)
    /// fills one row per room (UIRoomTelriVexPageItem: its number and the player in it; a tap
    /// enters it).
    /// </summary>
    internal sealed class UIRoomTelriVexPage : MonoBehaviour
    {
        private const int RoomListEventId = 38;

        /// <summary>A room as a row shows it.</summary>
        internal sealed class RoomEntry
        {
            internal int roomId;
            /// <summary>The player in the room; empty when the room is free.</summary>
            internal string gameNickName;
        }

        [SerializeField] private UIRoomTelriVexPageItem[] m_DataItems;
        [SerializeField] private Text m_JettonText;

        private int _roomType;
        private readonly List<RoomEntry> _rooms = new List<RoomEntry>();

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
            LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(UIRoomSlotMachine.GameTelriVexId, _roomType);
        }

        /// <summary>Shows another room type's rooms.</summary>
        internal void SelectRoomType(int roomType)
        {
            _roomType = roomType;
            RequestRoomList();
        }

        private void OnRoomList(int eventId, object data)
        {
            TelriVexRoomListEvent e = data as TelriVexRoomListEvent;
            if (e == null || e.scSubsQueryRoomList == null)
            {
                return;
            }
            TelriVexProto.SC_SUBS_QUERY_ROOMLIST list = e.scSubsQueryRoomList;
            _roomType = list.roomType;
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
            if (m_DataItems != null)
            {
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
    }
}
