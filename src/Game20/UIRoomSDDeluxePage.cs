/*
 * Shows the room list of one lobby game in a horizontal and a vertical layout at once, and redraws
 * it whenever a room-list event (id 40) arrives. On enable it sends the word-game request and
 * queries the room list for the current room type. Clicking refresh or a type button sends another
 * query. Each reply clears every row, takes the room type and type list the server sent, rebuilds
 * the type buttons, copies the rooms into RoomInfo lists and fills the rows in order. Every view
 * update writes both layouts, each null-checked, and the protected virtual request and apply
 * methods let a derived page replace any step.
 */
using System.Collections.Generic;
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    /// <summary>The lobby's room list of Super Dragon Deluxe (game 20); Super Dragon's list (Game19.UIRoomSuperDragonPage) is built on it.</summary>
    internal class UIRoomSDDeluxePage : MonoBehaviour
    {
        // roomName is the seated player's name, empty when free.
        internal class RoomInfo
        {
            /// <summary>
            /// Taken from the server's roomId; EnterRoom passes it on as a string.
            /// </summary>
            internal int roomId;
            /// <summary>
            /// Set from the server entry's playerName.
            /// </summary>
            internal string roomName;
            /// <summary>
            /// Copied from the server entry's bIsCanPlay.
            /// </summary>
            internal bool bIsCanPlay;
        }

        [Header("Horizontal")]
        [SerializeField]
        protected UIRoomSDDeluxePageItem[] m_DataItems;
        [SerializeField]
        private Button[] m_RoomTypeButtons;
        [SerializeField]
        private Text m_RoomTypeText;
        [SerializeField]
        private Text m_JettonText;
        [SerializeField]
        private Button m_RefreshButton;

        [Header("Vertical")]
        [SerializeField]
        protected UIRoomSDDeluxePageItem[] m_DataItemsV;
        [SerializeField]
        private Button[] m_RoomTypeButtonsV;
        [SerializeField]
        private Text m_RoomTypeTextV;
        [SerializeField]
        private Text m_JettonTextV;
        [SerializeField]
        private Button m_RefreshButtonV;

        // The server's list replaces it with the type it sent.
        protected int _iRoomTypeIndex;
        protected List<RoomInfo> _roomInfoShowLst;
        /// <summary>
        /// The rooms exactly as the last reply listed them; _roomInfoShowLst is copied from it.
        /// </summary>
        protected List<RoomInfo> _roomInfobothLst;
        /// <summary>
        /// Built once from the serialized row arrays on the first show, and reused after that.
        /// </summary>
        protected List<UIRoomSDDeluxePageItem> _roomInfoItemLst;
        protected List<UIRoomSDDeluxePageItem> _roomInfoItemLstV;

        /// <summary>
        /// The type values the server last sent. Button i stands for entry i.
        /// </summary>
        private int[] _roomTypeList;

        private static readonly string GameId = ((int)PlayerPrefKeys.GameTypeKeys.SuperDragonDeluxe).ToString();

        private const int RoomListEventId = 40;

        /// <summary>
        /// Removing the handler before adding it keeps a second enable from registering it twice.
        /// </summary>
        private void OnEnable()
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(RoomListEventId, OnRoomListEvent);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(RoomListEventId, OnRoomListEvent);
            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.AddListener(OnRefreshClick);
            }
            if (m_RefreshButtonV != null)
            {
                m_RefreshButtonV.onClick.AddListener(OnRefreshClick);
            }
            // The word-game request goes first, then the room-list query for _iRoomTypeIndex. The
            // reply, not this call, redraws the rows.
            SendWordGameRequest();
            SelectRoomType();
        }

        private void OnDisable()
        {
            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.RemoveListener(OnRefreshClick);
            }
            if (m_RefreshButtonV != null)
            {
                m_RefreshButtonV.onClick.RemoveListener(OnRefreshClick);
            }
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(RoomListEventId, OnRoomListEvent);
            }
        }

        private void OnRoomListEvent(int nid, object param)
        {
            ApplyRoomList(nid, param);
        }

        private void OnRefreshClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            SendWordGameRefresh();
            RequestRoomTypeSwitch();
        }

        /// <summary>
        /// index is the button's position. The value stored is the type at that position: with
        /// _roomTypeList {100, 500, 1000}, clicking button 1 sets _iRoomTypeIndex to 500, the title
        /// shows "500", button 1 becomes non-interactable, and the query asks for 500.
        /// </summary>
        private void OnRoomTypeClick(int index)
        {
            // Ignores clicks that come before any type list has arrived, or that point past its
            // end.
            if (_roomTypeList == null || index < 0 || index >= _roomTypeList.Length)
            {
                return;
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            _iRoomTypeIndex = _roomTypeList[index];
            // Updates the title and button states at once, before the server replies.
            _initSelectRoomType(string.Empty);
            RequestRoomTypeSwitch();
        }

        #region requests

        /// <summary>
        /// The gameId is the game's enum value written as a decimal string.
        /// </summary>
        protected virtual void SendWordGameRequest()
        {
            var cs = new CS_CMD_LOBBY_WORD_GAME();
            cs.cmd = (short)CommandCodes.CMD_LOBBY_WORD_GAME;
            cs.body = new CS_CMD_LOBBY_WORD_GAME_body();
            cs.body.gameId = GameId;
            SocketManager.SendRaw(JsonUtility.ToJson(cs), false);
        }

        protected virtual void SendWordGameRefresh()
        {
            SendWordGameRequest();
        }

        /// <summary>
        /// Called on enable. In this class it sends the same query as RequestRoomTypeSwitch; the
        /// two are separate so a derived page can override each one.
        /// </summary>
        protected virtual void SelectRoomType()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(GameId, _iRoomTypeIndex);
        }

        protected virtual void RequestRoomTypeSwitch()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(GameId, _iRoomTypeIndex);
        }

        protected virtual void EnterRoom(int roomId)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().EnterRoom(GameId, roomId.ToString(), -1);
        }

        /// <summary>
        /// The vertical rows call this and the horizontal rows call EnterRoom. In this class both
        /// end in the same lobby call.
        /// </summary>
        protected virtual void EnterRoomById(int roomId)
        {
            EnterRoom(roomId);
        }

        #endregion

        #region the room list

        protected virtual void ApplyRoomList(int nid, object param)
        {
            ApplyRoomListMessage(nid, param);
        }

        /// <summary>
        /// A param that is not a RoomListEvent, or one with no roomList, leaves the current rows as
        /// they are.
        /// </summary>
        protected virtual void ApplyRoomListMessage(int nid, object param)
        {
            RoomListEvent listEvent = param as RoomListEvent;
            if (listEvent == null || listEvent.roomList == null)
            {
                return;
            }
            SuperDragonDeluxeProto.SC_SUBS_QUERY_ROOMLIST body = listEvent.roomList;

            // Hides every row and blanks its object name first, so the rows filled below are
            // redrawn rather than skipped.
            clearMachine();
            // The server's room type replaces the local choice, so later queries ask for it.
            _iRoomTypeIndex = body.roomType;
            // When the reply has no type list, the previous _roomTypeList stays in use.
            if (body.roomTypeList != null)
            {
                showRoomType(body.roomTypeList);
            }
            // The buttons are rebuilt from the new type list before they are marked against the
            // new type; in the other order the marks would go on the old buttons.
            _initRoomTypeMune();
            _initSelectRoomType(string.Empty);

            if (_roomInfoShowLst == null) _roomInfoShowLst = new List<RoomInfo>();
            if (_roomInfobothLst == null) _roomInfobothLst = new List<RoomInfo>();
            _roomInfoShowLst.Clear();
            _roomInfobothLst.Clear();
            if (body.roomList != null)
            {
                for (int i = 0; i < body.roomList.Length; i++)
                {
                    RoomInfo room = new RoomInfo();
                    room.roomId = body.roomList[i].roomId;
                    room.roomName = body.roomList[i].playerName;
                    room.bIsCanPlay = body.roomList[i].bIsCanPlay;
                    _roomInfobothLst.Add(room);
                }
            }
            // Every room is shown; no filter is applied between the two lists.
            _roomInfoShowLst.AddRange(_roomInfobothLst);
            show();
            showJetton(body.showJetton);

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent((int)GameEventType.evt_UIActive, null);

            // A non-empty willShowMessage opens the tips page with that text after the list is
            // drawn.
            if (!string.IsNullOrEmpty(body.willShowMessage))
            {
                GameObject oTips = PageManager.OpenPage(PageManager.TipsPagePath(), false);
                if (oTips != null)
                {
                    UITipsPage page = oTips.GetComponent<UITipsPage>();
                    if (page != null)
                    {
                        page.ShowTips(body.willShowMessage, 2f);
                    }
                }
            }
        }

        protected void clearMachine()
        {
            ClearItems(m_DataItems);
            ClearItems(m_DataItemsV);
        }

        protected void showRoomType(int[] roomTypes)
        {
            _roomTypeList = roomTypes;
        }

        protected void _initRoomTypeMune()
        {
            InitRoomTypeButtons(m_RoomTypeButtons);
            InitRoomTypeButtons(m_RoomTypeButtonsV);
        }

        // The given title, or the type number when it is empty.
        protected void _initSelectRoomType(string title)
        {
            // With no title given and _iRoomTypeIndex 500, both labels read "500".
            string text = string.IsNullOrEmpty(title) ? _iRoomTypeIndex.ToString() : title;
            if (m_RoomTypeText != null)
            {
                m_RoomTypeText.text = text;
            }
            if (m_RoomTypeTextV != null)
            {
                m_RoomTypeTextV.text = text;
            }
            // Called on every type change, so the button for the current type is kept
            // non-interactable in both layouts.
            MarkSelectedType(m_RoomTypeButtons);
            MarkSelectedType(m_RoomTypeButtonsV);
        }

        protected void showJetton(long jetton)
        {
            string text = CoinFormatter.MoneyMinus(jetton);
            if (m_JettonText != null)
            {
                m_JettonText.text = text;
            }
            if (m_JettonTextV != null)
            {
                m_JettonTextV.text = text;
            }
        }

        /// <summary>
        /// Because the row lists are only built while null, changes made to m_DataItems or
        /// m_DataItemsV after the first show are not picked up.
        /// </summary>
        protected void show()
        {
            if (_roomInfoItemLst == null)
            {
                _roomInfoItemLst = new List<UIRoomSDDeluxePageItem>();
                if (m_DataItems != null)
                {
                    _roomInfoItemLst.AddRange(m_DataItems);
                }
            }
            if (_roomInfoItemLstV == null)
            {
                _roomInfoItemLstV = new List<UIRoomSDDeluxePageItem>();
                if (m_DataItemsV != null)
                {
                    _roomInfoItemLstV.AddRange(m_DataItemsV);
                }
            }
            FillItems(_roomInfoItemLst, EnterRoom);
            FillItems(_roomInfoItemLstV, EnterRoomById);
        }

        #endregion

        /// <summary>
        /// Row i gets room i. With 5 rows and 3 rooms, rows 0 to 2 get their index, room id and
        /// name and the given enter callback, and rows 3 and 4 are hidden. A null row is skipped
        /// but still uses up its index.
        /// </summary>
        private void FillItems(List<UIRoomSDDeluxePageItem> items, System.Action<int> onEnter)
        {
            int count = _roomInfoShowLst == null ? 0 : _roomInfoShowLst.Count;
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] == null)
                {
                    continue;
                }
                if (i < count)
                {
                    items[i].UpdateRoom(i, _roomInfoShowLst[i].roomId, _roomInfoShowLst[i].roomName);
                    items[i].onRoomEnterClick = onEnter;
                }
                else
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Hides every row and resets its object name, so the next UpdateRoom call redraws it.
        /// </summary>
        private static void ClearItems(UIRoomSDDeluxePageItem[] items)
        {
            if (items == null)
            {
                return;
            }
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i] != null)
                {
                    // UpdateRoom skips a row whose object name is already its index.
                    items[i].gameObject.name = string.Empty;
                    items[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Button i is shown only when the type list has an entry i. Its old listeners are removed
        /// first, because this runs on every reply and would otherwise add one more handler each
        /// time.
        /// </summary>
        private void InitRoomTypeButtons(Button[] buttons)
        {
            if (buttons == null)
            {
                return;
            }
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i] == null)
                {
                    continue;
                }
                bool used = _roomTypeList != null && i < _roomTypeList.Length;
                buttons[i].gameObject.SetActive(used);
                buttons[i].onClick.RemoveAllListeners();
                if (!used)
                {
                    continue;
                }
                // The lambda needs its own copy of the index; a for-loop variable is shared across
                // iterations, so without the copy every button would report the last value of i.
                int index = i;
                buttons[i].onClick.AddListener(() => OnRoomTypeClick(index));
                Text label = buttons[i].GetComponentInChildren<Text>();
                if (label != null)
                {
                    // The label shows the type value itself, e.g. "1000".
                    label.text = _roomTypeList[i].ToString();
                }
            }
        }

        /// <summary>
        /// Only the button for the current type is made non-interactable. The loop stops at the
        /// shorter of the button array and the type list, so buttons past the list are left alone.
        /// </summary>
        private void MarkSelectedType(Button[] buttons)
        {
            if (buttons == null || _roomTypeList == null)
            {
                return;
            }
            for (int i = 0; i < buttons.Length && i < _roomTypeList.Length; i++)
            {
                if (buttons[i] != null)
                {
                    buttons[i].interactable = _roomTypeList[i] != _iRoomTypeIndex;
                }
            }
        }
    }
}
