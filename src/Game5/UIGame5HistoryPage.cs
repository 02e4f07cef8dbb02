/*
 * Shows a player's past Game5 hands. A request for game 5 history goes out over the socket, and
 * the reply arrives through GlobalEventNotify as event 11; it fills the row of history buttons and
 * selects the newest entry. Selecting an entry parses its JSON into a GameHistory, writes the room
 * labels, lays out 5 or 7 seat markers, rotates the seats so the viewer's own chair lands on the
 * first open prefab, and seats each recorded member. mHistoryList and playerList carry data
 * between these steps, so a detail can only be drawn after a reply has filled the list. The left
 * and right panels stay hidden until a reply with at least one entry arrives.
 */
using DominoProto;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5HistoryPage : MonoBehaviour
    {
        /// <summary>
        /// Hidden with mRightRoot while a request is pending, and shown again only after a reply
        /// with at least one entry has been drawn.
        /// </summary>
        [SerializeField]
        private GameObject mLeftRoot;

        [SerializeField]
        private GameObject mRightRoot;

        //历史下方的选择按钮
        [SerializeField]
        private UIGame5HistoryPageItem[] mHistoryPageItemArray;

        //玩家预制体
        [SerializeField]
        private UIGame5Player[] mGame5PlayerArray;

        //牌桌
        [SerializeField]
        private GameObject mTable;

        //玩家的座位顺序标记
        [SerializeField]
        private GameObject[] mTableNumGo;

        /// <summary>
        /// Marker anchors for the five-seat layout; SetPosTableNum copies anchor i's position to
        /// mTableNumGo[i], so this needs as many entries as markers placed.
        /// </summary>
        [SerializeField]
        private Transform[] numFiveTrans;

        /// <summary>
        /// Marker anchors for the seven-seat layout, also used as the fallback for an unexpected
        /// seat count.
        /// </summary>
        [SerializeField]
        private Transform[] numSevenTrans;

        //玩家的座位顺序
        [SerializeField]
        private Text[] mTableNum;

        //房间唯一id
        [SerializeField]
        private Text mUniqueIdText;

        /// <summary>
        /// Shows the localized room-type name, a space, then the room id.
        /// </summary>
        [SerializeField]
        private Text mTableType;

        /// <summary>
        /// Shows the small blind amount as formatted by CoinFormatter.MoneyMinus.
        /// </summary>
        [SerializeField]
        private Text mTableChips;

        //购买的彩池金额
        [SerializeField]
        private Text mJackpotValue;

        // 关闭按钮
        [SerializeField]
        private Button mCloseButton;

        // 历史记录返回事件
        private const int EventHistoryRecord = 11;

        /// 盘数
        private int mMaxTableNum = 7;

        // 从服务端获取的历史记录
        private List<string> mHistoryList = new List<string>();

        /// 本局中参与的玩家
        private List<UIGame5Player> playerList = new List<UIGame5Player>();

        // 历史按钮的点击回调，用于反注册
        private UnityAction[] mItemClickActions;

        #region 注册事件和反注册事件
        private void OnEnable()
        {
            this.mCloseButton.onClick.AddListener(UI_CloseButtonClick);

            // The per-item delegates are kept so OnDisable can remove the very same instances it
            // added here.
            this.mItemClickActions = new UnityAction[this.mHistoryPageItemArray.Length];
            for (int i = 0; i < this.mHistoryPageItemArray.Length; i++)
            {
                // i is copied into index because a C# for-loop variable is shared by all
                // iterations, so lambdas capturing i would all see its final value.
                int index = i;
                this.mItemClickActions[i] = () => OnHistoryItemButtonClick(this.mHistoryPageItemArray[index].gameObject);
                this.mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.AddListener(this.mItemClickActions[i]);
            }
        }

        /// <summary>
        /// 设置桌子上的序号位置
        /// </summary>
        /// <param name="tableNumber"></param>
        private void SetPosTableNum(int tableNumber)
        {
            this.mMaxTableNum = 0;
            int seatCount = tableNumber;
            Transform[] trans;
            // Counts 1 to 5 pick the five-seat anchors and the TableImage5 child image, and 6 to 7
            // pick the seven-seat anchors and the table's own image. Any other count logs an error
            // and falls back to the seven-seat look, with seatCount left at the raw value. The
            // only caller passes 5 or 7.
            switch (tableNumber)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    trans = this.numFiveTrans;
                    this.mTable.GetComponent<Image>().enabled = false;
                    this.mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = true;
                    seatCount = 5;
                    break;
                case 6:
                case 7:
                    trans = this.numSevenTrans;
                    this.mTable.GetComponent<Image>().enabled = true;
                    this.mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
                    seatCount = 7;
                    break;
                default:
                    trans = this.numSevenTrans;
                    this.mTable.GetComponent<Image>().enabled = true;
                    this.mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
                    Debug.LogError("error player count form server : " + tableNumber);
                    break;
            }
            // For each of the first tableNumber seats, the marker moves to its anchor and is
            // shown, and the player prefab is placed with -1 and the layout size. Null entries are
            // logged and skipped.
            for (int i = 0; i < tableNumber; i++)
            {
                if (this.mTableNumGo[i] != null)
                {
                    this.mTableNumGo[i].transform.position = trans[i].position;
                    this.mTableNumGo[i].SetActive(true);
                }
                else
                {
                    Debug.LogError("error table num counts ." + i);
                }
                if (this.mGame5PlayerArray[i] != null)
                {
                    this.mGame5PlayerArray[i].PlaceAtSeat(-1, seatCount);
                }
                else
                {
                    Debug.LogError("error player array : " + i);
                }
            }
            // Markers past tableNumber are hidden, so switching from a 7 layout to a 5 layout
            // turns markers 5 and 6 off.
            for (int i = tableNumber; i < this.mTableNumGo.Length; i++)
            {
                this.mTableNumGo[i].SetActive(false);
            }
        }

        // 用户点击历史进度条，展示查询到的历史
        public void RequestGameHistory()
        {
            // 暂时隐藏历史记录
            this.mLeftRoot.SetActive(false);
            this.mRightRoot.SetActive(false);
            // 历史记录请求数据返回后，显示历史记录
            GlobalEventNotify.GetInstance().RemoveEventListener(EventHistoryRecord, OnGameInfoHistoryRecordBack);
            // The event 11 handler is removed before it is added, so each call starts from the
            // same registration state instead of adding onto an earlier one.
            GlobalEventNotify.GetInstance().AddEventListener(EventHistoryRecord, OnGameInfoHistoryRecordBack);
            //弹loading页面
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            // 创建历史记录请求协议体
            var queryGameHistory = new ClientProto.CS_CMD_QUERY_GAMEHISTORY()
            {
                cmd = 49,
                gameid = "5"
            };
            // The command 49 body for game id "5" is serialized with JsonUtility and sent raw. The
            // reply comes back later through event 11, not as a return value.
            var jsonStr = JsonUtility.ToJson(queryGameHistory);
            SocketManager.SendRaw(jsonStr, false);
            // This print, together with the ones on receipt and after drawing, brackets the
            // round-trip and render time.
            print("history page send to server: " + Time.realtimeSinceStartup);
        }

        /// <summary>
        /// Removes the close handler and the per-item delegates stored by OnEnable, which must have
        /// filled mItemClickActions with one entry per item.
        /// </summary>
        private void OnDisable()
        {
            //remove listener
            this.mCloseButton.onClick.RemoveListener(UI_CloseButtonClick);

            for (int i = 0; i < this.mHistoryPageItemArray.Length; i++)
            {
                int index = i;
                this.mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.RemoveListener(this.mItemClickActions[i]);
            }
        }

        /// <summary>
        /// Does the same as RequestGameHistory: hides both panels, re-registers the event 11
        /// handler, opens the network tips page and sends command 49 for game 5.
        /// </summary>
        public void ResendHistoryRequest()
        {
            // 暂时隐藏历史记录
            this.mLeftRoot.SetActive(false);
            this.mRightRoot.SetActive(false);
            // 历史记录请求数据返回后，显示历史记录
            GlobalEventNotify.GetInstance().RemoveEventListener(EventHistoryRecord, OnGameInfoHistoryRecordBack);
            GlobalEventNotify.GetInstance().AddEventListener(EventHistoryRecord, OnGameInfoHistoryRecordBack);
            //弹loading页面
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            //创建历史记录请求协议体
            var queryGameHistory = new ClientProto.CS_CMD_QUERY_GAMEHISTORY()
            {
                cmd = 49,
                gameid = "5"
            };
            var jsonStr = JsonUtility.ToJson(queryGameHistory);
            SocketManager.SendRaw(jsonStr, false);
            print("history page send to server: " + Time.realtimeSinceStartup);
        }

        /// <summary>
        /// Maps the five RoomType values to localized room-list tab texts. Any other value yields
        /// an empty string, so the table-type label then begins with the space before the room id.
        /// </summary>
        private string ShowChineseRoomType(RoomType type)
        {
            string strRoomType = string.Empty;
            switch (type)
            {
                case RoomType.enRoomType_Smallest:
                    strRoomType = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLLEST);
                    break;
                case RoomType.enRoomType_Small:
                    strRoomType = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLL);
                    break;
                case RoomType.enRoomType_Medium:
                    strRoomType = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_MEDIUM);
                    break;
                case RoomType.enRoomType_Large:
                    strRoomType = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_LARGE);
                    break;
                case RoomType.enRoomType_VIP:
                    strRoomType = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_VIP);
                    break;
            }
            return strRoomType;
        }
        #endregion

        /// <summary>
        /// Drops the serialized references and lists and unregisters the event 11 handler. The
        /// notifier from GetInstanceWithoutCreate is null-checked, so teardown skips unregistering
        /// when none exists.
        /// </summary>
        private void OnDestroy()
        {
            this.mLeftRoot = null;
            this.mRightRoot = null;
            // 取消游戏详细历史记录侦听
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EventHistoryRecord, OnGameInfoHistoryRecordBack);
            }
            this.mHistoryPageItemArray = null;
            this.mGame5PlayerArray = null;
            this.mTable = null;
            this.mTableNumGo = null;
            this.numFiveTrans = null;
            this.numSevenTrans = null;
            this.mTableNum = null;
            this.mUniqueIdText = null;
            this.mJackpotValue = null;
            this.mCloseButton = null;
            this.mHistoryList = null;
            this.playerList = null;
            this.mTableType = null;
            this.mTableChips = null;
        }

        //从服务器获取的到牌局历史记录
        private void OnGameInfoHistoryRecordBack(int eventType, object msg)
        {
            // Closes the wait-tips popup, then casts the payload; any payload that is not a
            // GameHistoryEvent makes the cast throw.
            PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
            print("history page get from server time : " + Time.realtimeSinceStartup);
            GameHistoryEvent gameHistory = (GameHistoryEvent)msg;
            this.mHistoryList.Clear();
            if (gameHistory.msgHistory != null)
            {
                // Entries are copied in reverse, so the server's last entry becomes index 0. With
                // server entries A, B, C the list becomes C, B, A, and button 0 shows C.
                for (int i = gameHistory.msgHistory.Count - 1; i >= 0; i--)
                {
                    this.mHistoryList.Add(gameHistory.msgHistory[i]);
                }
            }
            // A null or empty history leaves both panels hidden and the buttons untouched.
            if (this.mHistoryList.Count > 0)
            {
                //显示详细历史记录
                for (int i = 0; i < this.mHistoryPageItemArray.Length; i++)
                {
                    // Buttons beyond the entry count are hidden. Entries beyond the button count
                    // stay in the list but get no button.
                    if (i < this.mHistoryList.Count)
                    {
                        this.mHistoryPageItemArray[i].gameObject.SetActive(true);
                        this.mHistoryPageItemArray[i].SetHistoryData(this.mHistoryList[i]);
                    }
                    else
                    {
                        this.mHistoryPageItemArray[i].gameObject.SetActive(false);
                    }
                }
                // Entry 0 is drawn before the panels are shown; the int overload used here plays
                // no click sound.
                OnHistoryItemButtonClick(0);  //使用第一条进度条显示历史
                this.mLeftRoot.SetActive(true);
                this.mRightRoot.SetActive(true);
            }
            print("history page open over time : " + Time.realtimeSinceStartup);
        }

        /// <summary>
        /// Plays the close sound, then closes this popup by its Game5HistoryPagePrefab key.
        /// </summary>
        private void UI_CloseButtonClick()
        {
            Debug.Log("关闭历史");
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));
            PageManager.ClosePopupByKey(PageManager.Game5HistoryPagePrefab);
        }

        /// <summary>
        /// 以自己的座位为起点设置玩家顺序
        /// </summary>
        /// <param name="tablePlayerLength"></param>
        /// <param name="selfChair"></param>
        private void SetPlayerSortIndexXu(int tablePlayerLength, int selfChair)
        {
            // sortCount is the chair listed first. With 5 players and selfChair 2 it is 3, so
            // playerList gets GetPlayerByChair for local chairs 3, 4, 0, 1, 2 in that order.
            // Server chair c therefore maps to local chair (c + sortCount) mod n, which puts
            // selfChair on local chair 0; with selfChair 0 the order is unchanged.
            int sortCount = selfChair == 0 ? 0 : tablePlayerLength - selfChair;

            for (int i = 0; i < this.mGame5PlayerArray.Length; i++)
            {
                // A prefab is shown only where mSetOpenSet marks it 1, using the player count
                // itself as the row.
                if (UIGame5Root.mSetOpenSet[tablePlayerLength, i] == 1)
                {
                    this.mGame5PlayerArray[i].gameObject.SetActive(true);
                }
                else
                {
                    this.mGame5PlayerArray[i].gameObject.SetActive(false);
                }
            }
            this.playerList.Clear();

            for (int i = sortCount; i < tablePlayerLength; i++)
            {
                this.playerList.Add(this.GetPlayerByChair(i, tablePlayerLength));
            }
            for (int i = 0; i < sortCount; i++)
            {
                this.playerList.Add(this.GetPlayerByChair(i, tablePlayerLength));
            }

            // All number labels are hidden first, so labels left over from a larger earlier table
            // do not remain.
            for (int i = 0; i < this.mTableNum.Length; i++)
            {
                this.mTableNum[i].gameObject.SetActive(false);
            }
            // The prefab at playerList[i] gets label i + 1, so each seat shows its server chair
            // plus one; in the example above, the viewer's seat reads 3.
            for (int i = 0; i < this.playerList.Count; i++)
            {
                int index = -1;
                for (int j = 0; j < this.mGame5PlayerArray.Length; j++)
                {
                    if (this.playerList[i] == this.mGame5PlayerArray[j])
                    {
                        index = j;
                        break;
                    }
                }
                // A null entry returned by GetPlayerByChair matches no prefab, so its label stays
                // hidden.
                if (index >= 0)
                {
                    this.mTableNum[index].gameObject.SetActive(true);
                    this.mTableNum[index].text = (i + 1).ToString();
                }
            }
        }

        /// <summary>
        /// 根据服务器上的位置返回本地预设的位置对象
        /// </summary>
        /// <param name="iChairId"></param>
        /// <param name="maxPlayer"></param>
        public UIGame5Player GetPlayerByChair(int iChairId, int maxPlayer)
        {
            // Walks the prefabs in order, counting only those marked open for maxPlayer, and
            // returns the one where the count equals iChairId. With open marks 1, 0, 1, 1, chair 1
            // returns prefab 2. A chair at or past the number of open prefabs logs an error and
            // returns null.
            int count = 0;
            for (int i = 0; i < this.mGame5PlayerArray.Length; i++)
            {
                if (UIGame5Root.mSetOpenSet[maxPlayer, i] == 1)
                {
                    if (iChairId == count)
                    {
                        return this.mGame5PlayerArray[i];
                    }
                    count++;
                }
            }
            Debug.LogError("收到比实际大的iChairId:" + iChairId + " MaxPlayer:" + maxPlayer);
            return null;
        }

        public UIGame5Player GetPlayerForChair(int iChairId, int maxPlayer)
        {
            // Same lookup as GetPlayerByChair.
            return this.GetPlayerByChair(iChairId, maxPlayer);
        }

        /// <summary>
        /// 历史记录页面按钮回调
        /// </summary>
        /// <param name="click"></param>
        private void OnHistoryItemButtonClick(GameObject click)
        {
            // The click sound plays only on this path. The button's GameObject name must parse as
            // an integer index into both the item array and mHistoryList; a non-numeric name makes
            // int.Parse throw.
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            int index = int.Parse(click.name);
            for (int i = 0; i < this.mHistoryPageItemArray.Length; i++)
            {
                this.mHistoryPageItemArray[i].HideSelected();
            }
            this.mHistoryPageItemArray[index].ShowSelected();
            OnHistoryItemButtonClick(index);
        }

        //显示某一次游戏详细历史记录
        private void OnHistoryItemButtonClick(int index)
        {
            // index must be valid for both mHistoryPageItemArray and mHistoryList. The highlight
            // is set on that item and cleared on every other.
            for (int i = 0; i < this.mHistoryPageItemArray.Length; i++)
            {
                if (i != index)
                {
                    this.mHistoryPageItemArray[i].HideSelected();
                }
                else
                {
                    this.mHistoryPageItemArray[i].ShowSelected();
                }
            }
            string historyJson = this.mHistoryList[index];

            // The stored entry is parsed again on each selection; mxPlayer and selfChair drive the
            // layout below.
            DominoProto.GameHistory hisRoomInfo = JsonUtility.FromJson<DominoProto.GameHistory>(historyJson);
            int maxPlayer = hisRoomInfo.mxPlayer;
            int selfChairId = hisRoomInfo.selfChair;

            this.mUniqueIdText.text = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_HISTORY_ROOMID_PRE) + hisRoomInfo.uniqueId;
            this.mTableType.text = ShowChineseRoomType((RoomType)hisRoomInfo.roomType) + " " + hisRoomInfo.roomId;
            this.mTableChips.text = CoinFormatter.MoneyMinus(hisRoomInfo.smallBlindCount);
            // The jackpot label appears only for a positive JackPot; zero or less hides it.
            if (hisRoomInfo.JackPot > 0)
            {
                this.mJackpotValue.gameObject.SetActive(true);
                this.mJackpotValue.text = "Bought Jackpot : " + hisRoomInfo.JackPot;
            }
            else
            {
                this.mJackpotValue.gameObject.SetActive(false);
            }

            // The marker layout is always 5 or 7: up to 5 players give 5, more give 7.
            // SetPlayerSortIndexXu still gets the real count, so 4 players place 5 markers but
            // activate prefabs from row 4 of mSetOpenSet.
            int count = maxPlayer <= 5 ? 5 : 7;

            this.SetPosTableNum(count);
            // This must run before the member loop, because that loop indexes the playerList
            // rebuilt here.
            this.SetPlayerSortIndexXu(maxPlayer, selfChairId);

            //设置历史记录的方位
            hisMemberInfo[] hisMembers = hisRoomInfo.memList;
            if (hisMembers != null)
            {
                for (int i = 0; i < hisMembers.Length; i++)
                {
                    // Each member is seated by indexing playerList with its server chair, which
                    // lands on the rotated local seat. The second argument is true for the member
                    // whose chair equals Button. A chair at or beyond playerList.Count throws.
                    this.playerList[hisMembers[i].iChairId].ShowSeatedPlayer(hisMembers[i], hisMembers[i].iChairId == hisRoomInfo.Button, true);
                }
            }
        }
    }
}
