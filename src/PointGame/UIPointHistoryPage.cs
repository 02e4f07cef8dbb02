/*
 * Shows the player's recent game records for a point game. RequestHistory hides both panels,
 * subscribes to event 11 and sends a JSON history query over the socket; OnServerMessageNotify
 * later fills the list in reverse of the server's order and selects entry 0. Each record stays a
 * raw JSON string in mHistoryList, and OnSelectHistoryID parses the chosen one to fill the header
 * texts and seat the recorded players. Seating goes through the 3D controller when one is
 * assigned, otherwise through the 2D table, where SetTableNum and InitPlayer run before seats are
 * filled. List buttons are wired in OnEnable and route through OnSelectObject, which reads the
 * index from the item's GameObject name.
 */
using ClientProto;
using DominoProto;
using System;
using System.Collections.Generic;
using PointGame;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    public class UIPointHistoryPage : MonoBehaviour {

        [SerializeField]
        private Point3DController m_3DCtr;
        [SerializeField]
        private GameObject mLeftRoot;
        [SerializeField]
        private GameObject mRightRoot;
        [SerializeField]
        private UIPointHistoryPageItem[] mHistoryPageItemArray;
        [SerializeField]
        private UIPointPlayer[] mGame5PlayerArray;
        [SerializeField]
        private GameObject mTable;
        [SerializeField]
        private GameObject[] mTableNumGo;
        [SerializeField]
        private Transform[] numFiveTrans;
        [SerializeField]
        private Transform[] numSevenTrans;
        [SerializeField]
        private Text[] mTableNum;
        [SerializeField]
        private Text mUniqueIdText;
        [SerializeField]
        private Text mTableType;
        [SerializeField]
        private Text mTableChips;
        [SerializeField]
        private Text mJackpotValue;
        [SerializeField]
        private Button mCloseButton;

        private int mMaxTableNum = 7;

        /// <summary>
        /// Raw JSON of each record in reverse server order; index i matches
        /// mHistoryPageItemArray[i] and is what OnSelectHistoryID parses.
        /// </summary>
        private List<string> mHistoryList = new List<string>();

        /// <summary>
        /// Seat views in chair order, rebuilt by InitPlayer: entry k is the UIPointPlayer for chair
        /// k, so recorded iChairId values index it directly.
        /// </summary>
        private List<UIPointPlayer> playerList = new List<UIPointPlayer>();

        public void RequestHistory()
        {
            // Both panels stay hidden until a non-empty reply arrives; an empty reply leaves them
            // hidden.
            mLeftRoot.SetActive(false);
            mRightRoot.SetActive(false);
            // Removing before adding keeps repeated calls from registering the handler twice.
            GlobalEventNotify.GetInstance().RemoveEventListener(11, this.OnServerMessageNotify);
            GlobalEventNotify.GetInstance().AddEventListener(11, this.OnServerMessageNotify);
            
            PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
            // The handler registered above casts the event payload to GameHistoryEvent.
            CS_CMD_QUERY_GAMEHISTORY test = new CS_CMD_QUERY_GAMEHISTORY();
            test.cmd = 49;
            test.gameid = "5";
            string msg = JsonUtility.ToJson(test);
            SocketManager.SendRaw(msg, false);
            print("history page send to server: " + Time.realtimeSinceStartup);
        }
        /// <summary>
        /// The payload must be a GameHistoryEvent or the cast throws.
        /// </summary>
        private void OnServerMessageNotify(int nEventCmd, System.Object obj)
        {
            PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
            print("history page get from server time : " + Time.realtimeSinceStartup);
            GameHistoryEvent historyEvent = (GameHistoryEvent) obj;
            mHistoryList.Clear();
            if (historyEvent.msgHistory != null)
            {
                // Walks the server list backwards so the last record received lands at index 0 and
                // becomes the default selection.
                for (int i = historyEvent.msgHistory.Count - 1; i >= 0; i--)
                {
                    mHistoryList.Add(historyEvent.msgHistory[i]);
                }
            }
            // With no records nothing is rebound and both panels stay hidden.
            if (mHistoryList.Count > 0)
            {
                // Items past the record count are hidden, and records past the item count get no
                // item: with 3 records and 5 items, items 0-2 show and 3-4 hide.
                for (int i = 0; i < mHistoryPageItemArray.Length; i++)
                {
                    if (i < mHistoryList.Count)
                    {
                        mHistoryPageItemArray[i].gameObject.SetActive(true);
                        mHistoryPageItemArray[i].BindHistory(mHistoryList[i]);
                    }
                    else
                    {
                        mHistoryPageItemArray[i].gameObject.SetActive(false);
                    }
                }
                OnSelectHistoryID(0);
                mLeftRoot.SetActive(true);
                mRightRoot.SetActive(true);
            }
            print("history page open over time : " + Time.realtimeSinceStartup);
        }

        /// <summary>
        /// Highlights only the item at index, then parses that record's JSON again and redraws
        /// header and seats; index must be within mHistoryList.
        /// </summary>
        private void OnSelectHistoryID(int index)
        {
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                if (i != index)
                {
                    mHistoryPageItemArray[i].HideSelection();
                }
                else
                {
                    mHistoryPageItemArray[i].ShowSelection();
                }
            }
            GameHistory history = JsonUtility.FromJson<GameHistory>(mHistoryList[index]);
            int maxPlayer = history.mxPlayer;
            int selfChair = history.selfChair;
            mUniqueIdText.text = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_HISTORY_ROOMID_PRE) + (history.uniqueId);
            mTableType.text = GetRoomTypeName((RoomType)history.roomType) + " " + (history.roomId);
            mTableChips.text = CoinFormatter.MoneyMinus(history.smallBlindCount);
            // The jackpot line shows only for a positive JackPot; zero or below hides it.
            if (history.JackPot > 0)
            {
                mJackpotValue.gameObject.SetActive(true);
                mJackpotValue.text = "Bought Jackpot : " + history.JackPot;
            }
            else
            {
                mJackpotValue.gameObject.SetActive(false);
            }

            // With a 3D controller the layout is rebuilt there and the method returns early, so
            // the 2D table and playerList are left as they were.
            if (m_3DCtr != null)
            {
                m_3DCtr.Init(maxPlayer);
                m_3DCtr.SetupTableLayout(maxPlayer);
                m_3DCtr.RefreshAllPlayerInfo();
                // Same rotation as InitPlayer: 7 seats with selfChair 2 gives offset 5, and
                // selfChair 0 gives 0.
                int offset = selfChair == 0 ? 0 : maxPlayer - selfChair;
                m_3DCtr.ShiftChairMap(offset);

                // Members are placed after the chair map is shifted, so their seats follow the
                // rotation.
                for (int i = 0; i < history.memList.Length; i++)
                {
                    m_3DCtr.SyncSeatFromHistory(history.memList[i]);
                }

                m_3DCtr.MoveDToSeat(history.Button, false);
                return;
            }

            // Up to five seats uses the five-seat table, anything larger the seven-seat one.
            if (maxPlayer <= 5)
            {
                SetTableNum(5);
            }
            else
            {
                SetTableNum(7);
            }
            // InitPlayer must run first because it rebuilds playerList, which the loop below
            // indexes by raw iChairId.
            InitPlayer(maxPlayer, selfChair);
            hisMemberInfo[] memList = history.memList;
            if (memList != null)
            {
                for (int j = 0; j < memList.Length; j++)
                {
                    // The dealer flag is set only for the member whose chair equals
                    // history.Button; iChairId must be below playerList.Count.
                    playerList[memList[j].iChairId].SetSeatInfo(memList[j], memList[j].iChairId == history.Button, true);
                }
            }
        }

        private void OnDestroy()
        {
            mLeftRoot = null;
            mRightRoot = null;
            // The listener is removed only when GetInstanceWithoutCreate returns an instance.
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null) {
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(11, this.OnServerMessageNotify);
            }
            mHistoryPageItemArray = null;
            mGame5PlayerArray = null;
            mTable = null;
            mTableNumGo = null;
            numFiveTrans = null;
            numSevenTrans = null;
            mTableNum = null;
            mUniqueIdText = null;
            mJackpotValue = null;
            mCloseButton = null;
            mHistoryList = null;
            playerList = null;
            mTableType = null;
            mTableChips = null;
        }

        private void OnDisable()
        {
            // The delegate built from the same method on the same instance compares equal to the
            // one added in OnEnable, so this removal matches it.
            this.mCloseButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnCloseButtonClcik));
            for (int i = 0; i < this.mHistoryPageItemArray.Length; i++)
            {
                mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick.RemoveListener(new UnityEngine.Events.UnityAction(((Action)(() =>
                {
                    OnSelectObject(mHistoryPageItemArray[i].gameObject);
                }))));// 这种写法无法解除回调
            }
        }

        private void OnEnable()
        {
            // 把按钮的事件绑定的脚本的函数
            ((Button.ButtonClickedEvent)this.mCloseButton.onClick).AddListener(this.OnCloseButtonClcik);
            for (int i = 0; i < this.mHistoryPageItemArray.Length; i++)
            {
                // The copy gives each lambda its own value; capturing i directly would make every
                // button use the value i has after the loop.
                int index = i;
                ((Button.ButtonClickedEvent)mHistoryPageItemArray[i].gameObject.GetComponent<Button>().onClick).AddListener(() => OnSelectObject(mHistoryPageItemArray[index].gameObject));
                // Lambda写法
            }
        }

        private void OnSelectObject(GameObject other)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            // The item's GameObject name must be its integer index, such as "2"; int.Parse throws
            // on any other name.
            int index = int.Parse(other.name);
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                mHistoryPageItemArray[i].HideSelection();
            }
            mHistoryPageItemArray[index].ShowSelection();
            // OnSelectHistoryID sets the highlight again and then redraws the record.
            OnSelectHistoryID(index);
        }

        private void OnCloseButtonClcik()
        {
            Debug.Log("关闭历史");
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLOSE));
            // Plays the close sound and passes the history prefab to UGUIHelper.ShowObjectName.
            UGUIHelper.ShowObjectName(LMMonoSingleton<UGUIHelper>.GetInstance().GetHistoryPrefab());
        }

        /// <summary>
        /// 设置桌子上玩家数量
        /// </summary>
        private void SetTableNum(int count)
        {
            mMaxTableNum = 0;
            int num = count;
            Transform[] trans;
            // Counts 1-5 use numFiveTrans and the TableImage5 child image, 6-7 use numSevenTrans
            // and mTable's own image, and any other count logs an error and falls back to the
            // seven-seat layout.
            switch (count)
            {
                case 1: 
                case 2: 
                case 3: 
                case 4: 
                case 5:
                    trans = numFiveTrans;
                    mTable.GetComponent<Image>().enabled = false;
                    mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = true;
                    // num is the layout size given to each player view, while count decides how
                    // many markers are placed.
                    num = 5;
                    break;
                case 6: 
                case 7:
                    trans = numSevenTrans;
                    mTable.GetComponent<Image>().enabled = true;
                    mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
                    num = 7;
                    break;
                default:
                    trans = numSevenTrans;
                    mTable.GetComponent<Image>().enabled = true;
                    mTable.transform.Find("TableImage5").GetComponent<Image>().enabled = false;
                    Debug.LogError("error player count form server : " + count);
                    break;
            }
            // Only the first count markers are moved to their anchors and shown, so trans must
            // hold at least count entries; with count 5, markers 0-4 show and the loop below hides
            // 5 onward.
            for (int i = 0; i < count; i++)
            {
                if (mTableNumGo[i] != null)
                {
                    mTableNumGo[i].transform.position = trans[i].position;
                    mTableNumGo[i].SetActive(true);
                }
                else
                {
                    Debug.LogError("error table num counts ." + i);
                }
                //设置座位type 位置UI
                if (mGame5PlayerArray[i] != null)
                {
                    mGame5PlayerArray[i].LayoutByRoomCount(-1, num);
                }
                else
                {
                    Debug.LogError("error player array : " + i);
                }
            }

            for (int i = count; i < mTableNumGo.Length; i++)
            {
                mTableNumGo[i].SetActive(false);
            }
        }

        /// <summary>
        /// 初始化玩家座位位置
        /// </summary>
        /// <param name="maxplayer">最大人数</param>
        /// <param name="SelfPosition">当前自己位置</param>
        private void InitPlayer(int maxplayer, int SelfPosition)
        {
            // Rotation that puts the viewer's chair in the first open slot: with maxplayer 5 and
            // SelfPosition 3, offset is 2, playerList gets slots 2,3,4,0,1, and chair 3 maps to
            // slot 0.
            int offset = SelfPosition == 0 ? 0 : maxplayer - SelfPosition;
            for (int i = 0; i < mGame5PlayerArray.Length; i++)
            {
                // A value of 1 in mSetOpenSet[maxplayer, i] marks slot i as used for that table
                // size.
                if (RootForPointGame.mSetOpenSet[maxplayer, i] == 1)
                {
                    mGame5PlayerArray[i].gameObject.SetActive(true);
                }
                else
                {
                    mGame5PlayerArray[i].gameObject.SetActive(false);
                }
            }
            playerList.Clear();
            for (int j = offset; j < maxplayer; j++)
            {
                playerList.Add(GetPlayerByChair(j,maxplayer));
            }

            for (int j = 0; j < offset; j++) 
           {
               playerList.Add(GetPlayerByChair(j,maxplayer));
           }
            
            for (int i = 0; i < mTableNum.Length; i++)
            {
                mTableNum[i].gameObject.SetActive(false);
            }
            // Each seated view shows its chair number plus one; the inner search finds the view's
            // array position because mTableNum is indexed like mGame5PlayerArray.
            for (int p = 0; p < playerList.Count; p++)
            {
                int tempTableIndex = -1;
                for (int p1 = 0; p1 < mGame5PlayerArray.Length; p1++)
                {
                    if (playerList[p] == mGame5PlayerArray[p1])
                    {
                        tempTableIndex = p1;
                        break;
                    }
                }
                if (tempTableIndex >= 0)
                {
                    mTableNum[tempTableIndex].gameObject.SetActive(true);
                    mTableNum[tempTableIndex].text = (p + 1).ToString();
                }
            }
        }

        /// <summary>
        /// 按照座位序号返回玩家
        /// </summary>
        /// <param name="index">座位序号</param>
        /// <param name="MaxPlayer">最大人数</param>
        public UIPointPlayer GetPlayerByChair(int index, int MaxPlayer)
        {
            int curIndex = 0;
            for (int i = 0; i < mGame5PlayerArray.Length; i++)
            {
                if (RootForPointGame.mSetOpenSet[MaxPlayer, i] == 1)
                {
                    if (index == curIndex)
                    {
                        return mGame5PlayerArray[i];
                    }
                    curIndex++;
                }
            }
            Debug.LogError("收到比实际大的iChairId:" + index + " MaxPlayer:" + MaxPlayer);
            // Returns null when the chair is beyond the open slots, and a later SetSeatInfo on that
            // entry would throw.
            return null;
        }

        /// <summary>
        /// Room types outside the five listed cases give an empty string.
        /// </summary>
        private string GetRoomTypeName(RoomType roomType)
        {
            string type = string.Empty;
            switch (roomType)
            {
                case RoomType.enRoomType_Smallest:
                    type = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLLEST);
                    break;
                case RoomType.enRoomType_Small:
                    type = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLL);
                    break;
                case RoomType.enRoomType_Medium:
                    type = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_MEDIUM);
                    break;
                case RoomType.enRoomType_Large:
                    type = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_LARGE);
                    break;
                case RoomType.enRoomType_VIP:
                    type = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_VIP);
                    break;
            }
            return type;
        }
    }

}
