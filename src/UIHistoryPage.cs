/*
 * Shows the hand history. OpenHistoryView hides both panels, subscribes to the history
 * notification, opens a network tip page and sends a JSON query over the socket. When the response
 * event arrives, HandleQueryHistoryEvent stores the entries in reverse of received order, fills
 * the list items with their dates, shows entry 0 and reveals the panels. Clicking an item
 * highlights it and redraws the right panel from that entry's JSON: table name, blinds, jackpot,
 * public cards, seat numbering relative to the player's own chair, and per-seat member info.
 * mHistoryList is the state shared by the event handler and the click handler.
 */
using ClientProto;
using System.Collections.Generic;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

public class UIHistoryPage : MonoBehaviour
{
    /// <summary>
    /// Notification id under which the history response arrives; the same id is used to add and
    /// remove HandleQueryHistoryEvent.
    /// </summary>
    private const int ShowHistoryNotifyId = 11;

    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Image[] mPublicPokerArray;
    [SerializeField]
    private Text mRoomInfoIDText;
    [SerializeField]
    private Text mRoomInfoValueText;
    [SerializeField]
    private Text mGameUniqueId;
    [SerializeField]
    private UIGame4Player[] mGame4PlayerAray;
    [SerializeField]
    private UIHistoryPageItem[] mHistoryPageItemArray;
    [SerializeField]
    private GameObject mLeftRoot;
    [SerializeField]
    private GameObject mRightRoot;
    [SerializeField]
    private Text mJackpotValue;
    [SerializeField]
    private Text[] mTableNum;

    /// <summary>
    /// Raw JSON of each history entry, indexed like mHistoryPageItemArray; filled by
    /// HandleQueryHistoryEvent and read by OnShowHistoryData.
    /// </summary>
    private List<string> mHistoryList = new List<string>();
    void Start()
    {
        Debug.Log("historyInStart:" + Time.realtimeSinceStartup);
    }

    private void OnClickBackButton()
    {
        Debug.Log("关闭历史");
        SoundManager.GetInstance().PlaySound(SoundIds4.FX_Click);
        PageManager.ClosePopupByKey(PageManager.HistoryPagePrefab);
    }

    private void OnClickItemButton(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Item GameObjects must be named by their index, e.g. an item named "2" selects
        // mHistoryList[2]; a non-numeric name makes int.Parse throw.
        int idx = int.Parse(obj.name);
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            mHistoryPageItemArray[i].HideSelection();
        }
        mHistoryPageItemArray[idx].ShowSelection();

        OnShowHistoryData(idx);
    }

    public void OpenHistoryView()
    {
        Debug.Log("openhistoryIn:" + Time.realtimeSinceStartup);
        mLeftRoot.SetActive(false);
        mRightRoot.SetActive(false);
        // Removing before adding means repeated opens do not register the handler twice.
        GlobalEventNotify.GetInstance().RemoveEventListener(ShowHistoryNotifyId, HandleQueryHistoryEvent);
        GlobalEventNotify.GetInstance().AddEventListener(ShowHistoryNotifyId, HandleQueryHistoryEvent);

        // The panels stay hidden until the response handler reveals them.
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        CS_CMD_QUERY_GAMEHISTORY noticeData= new CS_CMD_QUERY_GAMEHISTORY()
        {
            cmd = 49,
            gameid = "4"
        };
        string str = JsonUtility.ToJson(noticeData);
        SocketManager.SendRaw(str, false);
    }

    void OnShowHistoryData(int index)
    {
        // Does nothing before any history has arrived; callers pass indexes of active items, which
        // are below the list count.
        if (mHistoryList != null && mHistoryList.Count > 0)
        {
            string dataStr = mHistoryList[index];
            GameHistory gameHistoryData = JsonUtility.FromJson<GameHistory>(dataStr);
            if (gameHistoryData != null)
            {
                OnRefreshInfo(gameHistoryData);
            }
        }
    }

    private void OnRefreshInfo(GameHistory data)
    {
        mGameUniqueId.text = LocManager.GetInstance().GetText(LocKeys.KEY_GAME4_HISTORY_ROOMID_PRE) + data.uniqueId;
        int roomId = data.roomId;
        int roomType = data.roomType;
        int maxPlayer = data.mxPlayer;
        int tempRoomid = roomId;
        string roomNumstr = string.Empty;
        // Pads the room id to three digits: 7 becomes "007", 42 becomes "042", 123 stays "123".
        if (tempRoomid < 10)
        {
            roomNumstr = "00" + tempRoomid.ToString();
        }
        else if (tempRoomid >= 10 && tempRoomid < 100)
        {
            roomNumstr = "0" + tempRoomid.ToString();
        }
        else
        {
            roomNumstr = tempRoomid.ToString();
        }
        mRoomInfoIDText.text = LocManager.GetInstance().GetText(LocKeys.KEY_GAME4_TABLE) + GetRoomTypeString((RoomType)roomType) + " " + roomNumstr;
        // Blinds are shortened with Convert2Str, e.g. 500 and 1000 show as "500/1k".
        mRoomInfoValueText.text = Convert2Str((int)data.smallBlindCount) + "/" + Convert2Str((int)data.bigBlindCount);
        if (data.JackPot > 0)
        {
            mJackpotValue.gameObject.SetActive(true);
            mJackpotValue.text = "Bought Jackpot : " +data.JackPot;
        }
        else
        {
            mJackpotValue.gameObject.SetActive(false);
        }
        // All card slots are hidden first so cards from a previously shown entry do not linger
        // when this one has fewer public cards.
        for (int i = 0; i < mPublicPokerArray.Length; i++)
        {
            mPublicPokerArray[i].gameObject.SetActive(false);
        }

        int[] cardList = data.publicCardList;

        for (int i = 0; i < cardList.Length; i++)
        {
            mPublicPokerArray[i].gameObject.SetActive(true);
            mPublicPokerArray[i].sprite = CardSpriteLoader.LoadCardSprite(cardList[i]);
        }


        List<UIGame4Player> GameObjeList = new List<UIGame4Player>();

        int iFrs = GetMyFrs(data.selfChair, data.mxPlayer);

        Debug.LogError("IFrs:" + iFrs + ":" + data.selfChair + ":" + data.mxPlayer);

        SetActiveState(maxPlayer);
        GameObjeList.Clear();

        // Builds the seat list rotated: open slots iFrs..maxPlayer-1 then 0..iFrs-1. For maxPlayer
        // 6 and selfChair 2, iFrs is 4 and the list holds slots 4,5,0,1,2,3.
        for (int i = iFrs; i < maxPlayer; i++)
        {
            //add Player in
            GameObjeList.Add(GetGame4PlayerByChair(i, maxPlayer));
        }

        for (int j = 0; j < iFrs; j++)
        {
            //add Player in
            GameObjeList.Add(GetGame4PlayerByChair(j, maxPlayer));
        }

        // Each visible widget is labelled with its 1-based position in the rotated list, found by
        // locating it in mGame4PlayerAray, so mTableNum must be indexed like mGame4PlayerAray.
        for (int i = 0; i < mTableNum.Length; i++)
        {
            mTableNum[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < GameObjeList.Count; i++)
        {
            int idx = -1;
            for (int j = 0; j < mGame4PlayerAray.Length; j++)
            {
                if (GameObjeList[i] == mGame4PlayerAray[j])
                {
                    idx = j;
                    break;
                }
            }
            if (idx >= 0)
            {
                mTableNum[idx].gameObject.SetActive(true);
                mTableNum[idx].text = (i + 1).ToString();
            }
        }

        hisMemberInfo[] memList = data.memList;
        if (memList != null)
        {
            for (int i = 0; i < memList.Length; i++)
            {
                Debug.LogError("memList:" + i + ":" + memList[i].iChairId + ":" + GameObjeList.Count);
                Debug.LogError("memList:" + (GameObjeList[memList[i].iChairId]) + ":" + memList.Length);

                // A member with chair c is drawn on GameObjeList[c], i.e. slot (c + iFrs) mod
                // maxPlayer; for selfChair 2 of 6 that is (2+4) mod 6 = 0, the first open slot.
                // The member whose chair equals data.Button is flagged as the button.
                GameObjeList[(int)memList[i].iChairId].SetInfo(memList[i], memList[i].iChairId == data.Button);
            }
        }
    }

    /// <summary>
    /// 获取自己座位号
    /// </summary>
    private int GetMyFrs(int iChairId, int iMaxPlayer)
    {
        // Rotation offset that maps the own chair to slot 0: chair 0 gives 0, otherwise iMaxPlayer
        // - iChairId, e.g. chair 2 of 6 gives 4.
        return iChairId == 0 ? 0 : iMaxPlayer - iChairId;
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnClickBackButton);
        for (int i = 0; i < mHistoryPageItemArray.Length; i++)
        {
            EventTriggerListener.Get(mHistoryPageItemArray[i].gameObject).onClick -= OnClickItemButton;
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes only if the notifier instance already exists.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(ShowHistoryNotifyId, HandleQueryHistoryEvent);
        }
        mBackButton = null;
       mPublicPokerArray =null;
       mRoomInfoIDText = null;
       mRoomInfoValueText = null;
       mGame4PlayerAray =null;
       mHistoryPageItemArray = null;
        mLeftRoot = null;
        mRightRoot = null;
    mJackpotValue = null;
}

    /// <summary>
    /// Paired with OnDisable, so each enable/disable cycle leaves one handler per button and item.
    /// </summary>
    void OnEnable()
    {
        mBackButton.onClick.AddListener(OnClickBackButton);
        for (int i=0;i< mHistoryPageItemArray.Length;i++)
        {
            EventTriggerListener.Get(mHistoryPageItemArray [i].gameObject).onClick += OnClickItemButton;
        }
    }

    void HandleQueryHistoryEvent(int nNotifyId, object param)
    {
        Debug.Log("HandleQueryHistoryEvent:" + Time.realtimeSinceStartup);
        // param is cast directly, so this notification must carry a GameHistoryEvent.
        GameHistoryEvent notifyHistoryData = (GameHistoryEvent)param;
        mHistoryList.Clear();
        if (notifyHistoryData.msgHistory != null)
        {
            // Copies msgHistory in reverse order, so the last received entry becomes index 0 and
            // is shown first.
            for (int i = notifyHistoryData.msgHistory.Count - 1; i >= 0; i--)
            {
                mHistoryList.Add(notifyHistoryData.msgHistory[i]);
            }
        }
        // With no entries, the items keep their previous state and both panels stay hidden from
        // OpenHistoryView.
        if (mHistoryList.Count > 0)
        {
            // Shows one item per entry up to the item count; entries beyond
            // mHistoryPageItemArray.Length get no item.
            for (int i = 0; i < mHistoryPageItemArray.Length; i++)
            {
                if (i < mHistoryList.Count)
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(true);
                    mHistoryPageItemArray[i].SetHistoryDate(mHistoryList[i]);
                }
                else
                {
                    mHistoryPageItemArray[i].gameObject.SetActive(false);
                }
            }
            OnShowHistoryData(0);
            mLeftRoot.SetActive(true);
            mRightRoot.SetActive(true);
        }
    }

    /// <summary>
    /// 根据roomType获得table的字符号
    /// </summary>
    private string GetRoomTypeString(RoomType type)
    {
        // Room types outside the five listed cases yield an empty string.
        string desStr = string.Empty;
        switch (type)
        {
            case RoomType.enRoomType_Smallest:
                desStr = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLLEST);
                break;
            case RoomType.enRoomType_Small:
                desStr = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_SAMLL);
                break;
            case RoomType.enRoomType_Medium:
                desStr = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_MEDIUM);
                break;
            case RoomType.enRoomType_Large:
                desStr = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_LARGE);
                break;
            case RoomType.enRoomType_VIP:
                desStr = LocManager.GetInstance().GetText(LocKeys.KEY_ROOMLIST_TAP_VIP);
                break;
        }
        return desStr;
    }

    /// <summary>
    /// 根据最大玩家数，显示游戏节点的激活状态
    /// </summary>
    private void SetActiveState(int iMaxPlayer)
    {
        // UIGame4Root.mSetOpenSet is read as [player count, widget index]; 0 hides that widget,
        // any other value shows it.
        for (int i = 0; i < mGame4PlayerAray.Length; i++)
        {
            if (UIGame4Root.mSetOpenSet[iMaxPlayer, i] == 0)
            {
                mGame4PlayerAray[i].gameObject.SetActive(false);
            }
            else
            {
                mGame4PlayerAray[i].gameObject.SetActive(true);
            }
        }
    }

    private string Convert2Str(int value)
    {
        // Abbreviates to one decimal: 999 stays "999", 1500 becomes "1.5k", 2000000 becomes "2m";
        // negative values fall in the first branch.
        string moneyString = string.Empty;
        if (value < 1000)
        {
            moneyString = value.ToString();
        }
        else if (value >= 1000 && value < 1000000)
        {
            moneyString = System.Math.Round(value / 1000f, 1).ToString() + "k";
        }
        else if (value >= 1000000 && value < 1000000000)
        {
            moneyString = System.Math.Round(value / 1000000f, 1).ToString() + "m";
        }
        else if (value >= 1000000000)
        {
            moneyString = System.Math.Round(value / 1000000000f, 1).ToString() + "b";
        }
        return moneyString;
    }

    /// <summary>
    /// 通过iChairId 获得Player对象
    /// </summary>
    public UIGame4Player GetGame4PlayerByChair(int iChairId, int iMaxPlayer)
    {
        // index counts only widgets marked 1 for iMaxPlayer, so iChairId picks the iChairId-th
        // open widget in array order; if none matches, it logs and returns null.
        int index = 0;
        for (int i = 0; i < mGame4PlayerAray.Length; i++)
        {
            if (UIGame4Root.mSetOpenSet[iMaxPlayer, i] == 1)
            {

                if (iChairId == index)
                {
                    return mGame4PlayerAray[i];
                }
                index++;
            }
        }
        Debug.LogError("收到比实际大的iChairId:" + iChairId + " MaxPlayer:" + iMaxPlayer);
        return null;
    }
}
