using System.Collections.Generic;
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    /// <summary>
    /// The lobby's room list of Super Dragon Deluxe (game 20), landscape and portrait: the room
    /// types the server offers, the rooms of the chosen type (one row each, PLAY for a free seat and
    /// VIEW for a taken one) and the player's chips. Opening the page asks for the game's lobby data
    /// and the room list; the list comes back on GlobalEventNotify id 40. Super Dragon's list
    /// (Game19.UIRoomSuperDragonPage) is built on this page and overrides the requests and the
    /// reading of the list.
    /// </summary>
    internal class UIRoomSDDeluxePage : MonoBehaviour
    {
        /// <summary>
        /// One room as the rows show it: roomName is the seated player's name, empty when free.
        /// </summary>
        internal class RoomInfo
        {
            internal int roomId;
            internal string roomName;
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

        /// <summary>
        /// The room type shown and asked for; the server's list replaces it with the type it sent.
        /// </summary>
        protected int _iRoomTypeIndex;
        /// <summary>
        /// The rooms the rows show.
        /// </summary>
        protected List<RoomInfo> _roomInfoShowLst;
        /// <summary>
        /// Every room of the last list.
        /// </summary>
        protected List<RoomInfo> _roomInfobothLst;
        protected List<UIRoomSDDeluxePageItem> _roomInfoItemLst;
        protected List<UIRoomSDDeluxePageItem> _roomInfoItemLstV;

        private int[] _roomTypeList;

        private static readonly string GameId = ((int)PlayerPrefKeys.GameTypeKeys.SuperDragonDeluxe).ToString();

        /// <summary>
        /// The room list arrives on this GlobalEventNotify id (LobbyManager's room-list handlers).
        /// </summary>
        private const int RoomListEventId = 40;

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

        private void OnRoomTypeClick(int index)
        {
            if (_roomTypeList == null || index < 0 || index >= _roomTypeList.Length)
            {
                return;
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SE.SDDELUXE_CLICK));
            _iRoomTypeIndex = _roomTypeList[index];
            _initSelectRoomType(string.Empty);
            RequestRoomTypeSwitch();
        }

        #region requests

        /// <summary>
        /// Asks the lobby for the game's lobby data (CMD_LOBBY_WORD_GAME).
        /// </summary>
        protected virtual void SendWordGameRequest()
        {
            var cs = new CS_CMD_LOBBY_WORD_GAME();
            cs.cmd = (short)CommandCodes.CMD_LOBBY_WORD_GAME;
            cs.body = new CS_CMD_LOBBY_WORD_GAME_body();
            cs.body.gameId = GameId;
            SocketManager.SendRaw(JsonUtility.ToJson(cs), false);
        }

        /// <summary>
        /// The refresh button's request; the same message as SendWordGameRequest.
        /// </summary>
        protected virtual void SendWordGameRefresh()
        {
            SendWordGameRequest();
        }

        /// <summary>
        /// Asks for the room list of the current room type when the page opens.
        /// </summary>
        protected virtual void SelectRoomType()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(GameId, _iRoomTypeIndex);
        }

        /// <summary>
        /// Asks for the room list again after the room type changed or on refresh.
        /// </summary>
        protected virtual void RequestRoomTypeSwitch()
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(GameId, _iRoomTypeIndex);
        }

        /// <summary>
        /// A landscape row's PLAY/VIEW.
        /// </summary>
        protected virtual void EnterRoom(int roomId)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().EnterRoom(GameId, roomId.ToString(), -1);
        }

        /// <summary>
        /// A portrait row's PLAY/VIEW; the same entry as EnterRoom.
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
        /// Draws the Super Dragon Deluxe list (a RoomListEvent); any other payload on the id is not
        /// this page's.
        /// </summary>
        protected virtual void ApplyRoomListMessage(int nid, object param)
        {
            RoomListEvent listEvent = param as RoomListEvent;
            if (listEvent == null || listEvent.roomList == null)
            {
                return;
            }
            SuperDragonDeluxeProto.SC_SUBS_QUERY_ROOMLIST body = listEvent.roomList;

            clearMachine();
            // The server's room type replaces the local choice, so later queries ask for it.
            _iRoomTypeIndex = body.roomType;
            if (body.roomTypeList != null)
            {
                showRoomType(body.roomTypeList);
            }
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
            _roomInfoShowLst.AddRange(_roomInfobothLst);
            show();
            showJetton(body.showJetton);

            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent((int)GameEventType.evt_UIActive, null);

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

        /// <summary>
        /// Hides every row and forgets what it showed, so the next list redraws each row.
        /// </summary>
        protected void clearMachine()
        {
            ClearItems(m_DataItems);
            ClearItems(m_DataItemsV);
        }

        /// <summary>
        /// Keeps the room types the server offers (one button each).
        /// </summary>
        protected void showRoomType(int[] roomTypes)
        {
            _roomTypeList = roomTypes;
        }

        /// <summary>
        /// Shows one room-type button per offered type, labelled with the type, and hides the rest.
        /// </summary>
        protected void _initRoomTypeMune()
        {
            InitRoomTypeButtons(m_RoomTypeButtons);
            InitRoomTypeButtons(m_RoomTypeButtonsV);
        }

        /// <summary>
        /// Shows the chosen room type (the given title, or the type number when it is empty) and
        /// greys its button.
        /// </summary>
        protected void _initSelectRoomType(string title)
        {
            string text = string.IsNullOrEmpty(title) ? _iRoomTypeIndex.ToString() : title;
            if (m_RoomTypeText != null)
            {
                m_RoomTypeText.text = text;
            }
            if (m_RoomTypeTextV != null)
            {
                m_RoomTypeTextV.text = text;
            }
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
        /// Fills the rows from _roomInfoShowLst, in order; rows beyond the list are hidden.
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
                int index = i;
                buttons[i].onClick.AddListener(() => OnRoomTypeClick(index));
                Text label = buttons[i].GetComponentInChildren<Text>();
                if (label != null)
                {
                    label.text = _roomTypeList[i].ToString();
                }
            }
        }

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
