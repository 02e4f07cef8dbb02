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
    internal sealed class UIRoomDragonPage : UIRoomDragonPage<UIRoomDragonPageItem, Dragons5RoomListEvent>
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

        public UIRoomDragonPage() : base(GameEventType.SC_OPEN_ALL_ROOM, UIRoomSlotMachine.GameDragonId)
        {
        }

        protected override void ShowRoomList(Dragons5RoomListEvent e)
        {
            Dragons5Proto.SC_SUBS_QUERY_ROOMLIST list = e.RoomList;
            if (list == null)
            {
                return;
            }
            if (m_GrandJackpotText != null)
            {
                m_GrandJackpotText.text = CoinFormatter.MoneyMinus(list.GrandScore);
            }
            if (m_MajorJackpotText != null)
            {
                m_MajorJackpotText.text = CoinFormatter.MoneyMinus(list.MajorScore);
            }
            ShowRooms(list.roomList, (item, index, unit) => item.BindRoom(index, new RoomInfo
            {
                roomId = unit.roomId,
                OwnerNickName = unit.playerName,
                MinorJackpot = unit.MinorScore,
                MiniJackpot = unit.MiniScore,
            }), list.showJetton, list.willShowMessage);
        }
    }

    /// <summary>
    /// A slot game's room list in the lobby (TItem rows): on opening it asks for the rooms of the
    /// first room type (LobbyManager.QueryRoomList); the answer, a TEvent on the room list event,
    /// gives the rooms, the jetton shown and a message to show.
    /// </summary>
    internal abstract class UIRoomDragonPage<TItem, TEvent> : MonoBehaviour where TItem : Component where TEvent : class
    {
        [SerializeField] private TItem[] m_DataItems;
        [SerializeField] private Text m_JettonText;

        private readonly int _roomListEventId;
        private readonly string _gameId;

        protected UIRoomDragonPage(int roomListEventId, string gameId)
        {
            _roomListEventId = roomListEventId;
            _gameId = gameId;
        }

        private void Start()
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(_roomListEventId, OnRoomList);
            // The rooms of the first room type.
            LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(_gameId, 0);
        }

        private void OnDestroy()
        {
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(_roomListEventId, OnRoomList);
            }
        }

        private void OnRoomList(int eventId, object data)
        {
            TEvent e = data as TEvent;
            if (e != null)
            {
                ShowRoomList(e);
            }
        }

        /// <summary>Shows the answer's rooms (ShowRooms).</summary>
        protected abstract void ShowRoomList(TEvent e);

        /// <summary>
        /// One row per room, skipping empty entries (rows left over are hidden; bindRoom fills a
        /// row with its index), the jetton, and the message if any.
        /// </summary>
        protected void ShowRooms<TUnit>(TUnit[] units, System.Action<TItem, int, TUnit> bindRoom, long jetton, string message) where TUnit : class
        {
            List<TUnit> rooms = new List<TUnit>();
            if (units != null)
            {
                rooms.AddRange(units);
                rooms.RemoveAll(unit => unit == null);
            }
            for (int i = 0; m_DataItems != null && i < m_DataItems.Length; i++)
            {
                if (m_DataItems[i] == null)
                {
                    continue;
                }
                if (i < rooms.Count)
                {
                    // The row's name holds the index it shows; a new list redraws every row.
                    m_DataItems[i].name = string.Empty;
                    bindRoom(m_DataItems[i], i, rooms[i]);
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
