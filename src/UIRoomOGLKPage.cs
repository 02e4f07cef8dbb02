/*
 * A Unity lobby page that asks for the room list of game "12" when enabled and keeps only rooms of
 * type 5. It shows a summary table with the combined blind range and total player count of those
 * rooms. Clicking the table opens a panel of four room buttons labelled with each room's blind
 * range, and clicking a button enters the room at that position in the filtered list. Every widget
 * has a plain and a "V" twin, and the code updates both together. OnEnable registers the click and
 * event handlers, and OnDisable removes them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game7;

public sealed class UIRoomOGLKPage : MonoBehaviour
{
    [SerializeField]
    private GameObject mButtonRoot;
    [SerializeField]
    private GameObject mButtonRootV;
    [SerializeField]
    private GameObject mOklgTableRoot;
    [SerializeField]
    private GameObject mOklgTableRootV;
    [SerializeField]
    private Button mBkgBtn;
    [SerializeField]
    private Button mBkgBtnV;
    [SerializeField]
    private Button mTableBtn;
    [SerializeField]
    private Button mTableBtnV;
    [SerializeField]
    private Button mTable1Btn;
    [SerializeField]
    private Button mTable1BtnV;
    [SerializeField]
    private Button mTable2Btn;
    [SerializeField]
    private Button mTable2BtnV;
    [SerializeField]
    private Button mTable3Btn;
    [SerializeField]
    private Button mTable3BtnV;
    [SerializeField]
    private Button mTable4Btn;
    [SerializeField]
    private Button mTable4BtnV;
    [SerializeField]
    private Text mTitleText;
    [SerializeField]
    private Text mTitleTextV;
    [SerializeField]
    private Text mPlayerNumText;
    [SerializeField]
    private Text mPlayerNumTextV;
    [SerializeField]
    private Text[] mTableIDRText;
    [SerializeField]
    private Text[] mTableIDRTextV;
    [SerializeField]
    private Text mTableIDRValueText;
    [SerializeField]
    private Text mTableIDRValueTextV;
    [SerializeField]
    private Text mTablePlayerText;
    [SerializeField]
    private Text mTablePlayerTextV;

    /// <summary>
    /// Both OnEnable and OnDisable use this id, so the listener that is added is the same one that
    /// is later removed.
    /// </summary>
    private const int OglkRoomListEventId = 31;
    
    string GameID = string.Empty;
    
    /// <summary>
    /// Rebuilt by OnEventMessageBack from type-5 rooms in the order the server sends them. Button
    /// positions 0 to 3 index into this list.
    /// </summary>
    private List<RoomInfo> dataLst;
    /// <summary>
    /// -1 means no room has been counted yet. These totals are reset at the start of each non-empty
    /// room-list response.
    /// </summary>
    private long CurTable24MinBlind = -1;
    private long CurTable24MaxBlind = -1;
    private int CurTable24AllPlayerCount = 0;

    /// <summary>
    /// Unhooks all button listeners and the room-list event, matching what OnEnable registers.
    /// </summary>
    private void OnDisable()
    {
        mTable1Btn.onClick.RemoveAllListeners();
        mTable1BtnV.onClick.RemoveAllListeners();
        mTable2Btn.onClick.RemoveAllListeners();
        mTable2BtnV.onClick.RemoveAllListeners();
        mTable3Btn.onClick.RemoveAllListeners();
        mTable3BtnV.onClick.RemoveAllListeners();
        mTable4Btn.onClick.RemoveAllListeners();
        mTable4BtnV.onClick.RemoveAllListeners();
        mTableBtn.onClick.RemoveAllListeners();
        mTableBtnV.onClick.RemoveAllListeners();
        // Checking with GetInstanceWithoutCreate stops teardown from creating the notifier only to
        // unregister from it.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().RemoveEventListener(OglkRoomListEventId, OnEventMessageBack);
        }
    }
    
    void OnEnable()
    {
        // Both roots stay hidden until data arrives. The table root is shown again in
        // OnEventMessageBack, and the button root only when the table is clicked.
        mOklgTableRoot.SetActive(false);
        mOklgTableRootV.SetActive(false);
        mButtonRoot.SetActive(false);
        mButtonRootV.SetActive(false);

        GameID = "12";


        mTable1Btn.onClick.AddListener(OnClickTable1);
        mTable1BtnV.onClick.AddListener(OnClickTable1);
        // The handler names do not match the list positions: buttons 1 to 4 pass indexes 0 to 3
        // through OnClickTable1, 3, 5 and 7.
        mTable2Btn.onClick.AddListener(OnClickTable3);
        mTable2BtnV.onClick.AddListener(OnClickTable3);
        mTable3Btn.onClick.AddListener(OnClickTable5);
        mTable3BtnV.onClick.AddListener(OnClickTable5);
        mTable4Btn.onClick.AddListener(OnClickTable7);
        mTable4BtnV.onClick.AddListener(OnClickTable7);

        mTableBtn.onClick.AddListener(OnClickOglkTable);
        mTableBtnV.onClick.AddListener(OnClickOglkTable);

        // Removing before adding keeps exactly one registration, even if OnEnable runs again
        // without OnDisable cleaning up first.
        GlobalEventNotify.GetInstance().RemoveEventListener(OglkRoomListEventId, OnEventMessageBack);
        GlobalEventNotify.GetInstance().AddEventListener(OglkRoomListEventId, OnEventMessageBack);
        // The query is sent after the listener is registered, so a reply raised through the
        // room-list event is handled here.
        LobbyManager.GetInstance ().QueryRoomList (GameID, -10);
    }

    /// <summary>
    /// The bounds check ignores buttons that have no room. With two type-5 rooms, button 3 (index
    /// 2) does nothing.
    /// </summary>
    private void OnClickOGLK(int index)
    {
        if (index < dataLst.Count)
        {
            print("enter room : " + this.name);
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
            LobbyManager.GetInstance().EnterRoom(GameID, dataLst[index].roomId.ToString(), -1L);
        }
    }
    
    void OnClickTable1()
    {
        OnClickOGLK(0);    
    }
    
    void OnClickTable3()
    {
        OnClickOGLK(1);
    }
    
    void OnClickTable5()
    {
        OnClickOGLK(2);
    }
    
    void OnClickTable7()
    {
        OnClickOGLK(3);
    }

    /// <summary>
    /// Hides the button panel and drops its own background listeners. ShowTableButtons adds them
    /// again the next time it opens.
    /// </summary>
    void OnClickBKG()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_CLICK));
        mButtonRoot.SetActive(false);
        mButtonRootV.SetActive(false);
        mBkgBtn.onClick.RemoveAllListeners();
        mBkgBtnV.onClick.RemoveAllListeners();
    }

    private void ShowTableButtons(List<RoomInfo> rooms)
    {
        // A null list means no usable response has arrived yet, so the panel stays closed.
        if (rooms == null)
        {
            return;
        }
        mButtonRoot.SetActive(true);
        mButtonRootV.SetActive(true);
        mBkgBtn.onClick.AddListener(OnClickBKG);
        mBkgBtnV.onClick.AddListener(OnClickBKG);
        mTitleText.text = LocManager.GetInstance().GetText(Game12TextKey.KEY_GAME12_TITLE);
        mTitleTextV.text = LocManager.GetInstance().GetText(Game12TextKey.KEY_GAME12_TITLE);
        mPlayerNumText.text = CurTable24AllPlayerCount + string.Empty;
        mPlayerNumTextV.text = CurTable24AllPlayerCount + string.Empty;
        // Rooms beyond the number of label slots get no label. The V array is indexed with the
        // same idx, so it must be at least as long as the plain one. Label slots with no room keep
        // their previous text.
        for (int idx = 0; idx < dataLst.Count; idx++)
        {
            if (idx < mTableIDRText.Length)
            {
                mTableIDRText[idx].text = dataLst[idx].blindRange;
                mTableIDRTextV[idx].text = dataLst[idx].blindRange;
                UIGame7Config.AutoFixTextSize(mTableIDRText[idx], 31);
                UIGame7Config.AutoFixTextSize(mTableIDRTextV[idx], 31);
            }
        }
        // The width is set after the text so the player-count box is sized to the new
        // preferredWidth.
        mPlayerNumText.rectTransform.sizeDelta = new Vector2(mPlayerNumText.preferredWidth, mPlayerNumText.rectTransform.sizeDelta.y);
        mPlayerNumTextV.rectTransform.sizeDelta = new Vector2(mPlayerNumTextV.preferredWidth, mPlayerNumTextV.rectTransform.sizeDelta.y);
    }
    
    void OnEventMessageBack(int eventID, object param)
    {
            PRISALIXProto.SC_SUBS_QUERY_ROOMLIST sc_subs_query_roomlist = 
                ((PrisalixRoomListEvent)param).RoomList;

			// A numeric message is treated as a LocKeys value and looked up, so "105" shows the
			// text for key 105. Any other message is shown as written. A non-empty result opens an
			// OK box whose button closes it.
			if (sc_subs_query_roomlist.willShowMessage != null && sc_subs_query_roomlist.willShowMessage.Length > 0)
			{
				int tmpKey = 0;
				string tmpReasion = string.Empty;
				if (int.TryParse(sc_subs_query_roomlist.willShowMessage, out tmpKey))
				{
					tmpReasion = LocManager.GetInstance().GetText((LocKeys)tmpKey);
				}
				else
				{
					tmpReasion = sc_subs_query_roomlist.willShowMessage;
				}

				if (tmpReasion != null && tmpReasion != string.Empty)
				{
					GameObject msgBox = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
					if (msgBox != null)
					{
						UIMessageBoxPage msgBoxPage = msgBox.GetComponent<UIMessageBoxPage>();
						if (msgBoxPage != null)
						{
							msgBoxPage.SetMessageBox(MessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), tmpReasion, (msgClick) =>
								{
									PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
							});
						}
					}
				}
			}

        	// The tips popup is closed whether or not rooms came back. An empty list returns early
        	// and leaves dataLst and the table as they were.
        	PageManager.ClosePopupByKey(PageManager.TipsPagePath());
			if (sc_subs_query_roomlist.roomList == null || sc_subs_query_roomlist.roomList.Length == 0)
			{
				return;
			}

			dataLst = new List<RoomInfo>();

			CurTable24AllPlayerCount = 0;
			CurTable24MinBlind = -1;
			CurTable24MaxBlind = -1;
			foreach (PRISALIXProto.oneRoom room in sc_subs_query_roomlist.roomList)
			{
				// Only rooms of type 5 are listed, counted and folded into the blind range.
				if (room.roomType == 5)
				{
					RoomInfo item = new RoomInfo(){blindRange = UIGame7Config.GetKg(room.blindMin) + "-" + UIGame7Config.GetKg(room.blindMax), playerCount = room.playerCount, roomId = room.roomId, balls = room.balls};
					dataLst.Add(item);
					CurTable24AllPlayerCount += room.playerCount;

					// This is a running min/max fold. For rooms with blinds 10-50 (3 players) and
					// 20-100 (4 players), the result is min 10, max 100 and 7 players.
					if (CurTable24MinBlind == -1)
					{
						CurTable24MinBlind = room.blindMin;
					}
					else
					{
						CurTable24MinBlind = CurTable24MinBlind < room.blindMin ? CurTable24MinBlind : room.blindMin;
					}

					if (CurTable24MaxBlind == -1)
					{
						CurTable24MaxBlind = room.blindMax;
					}
					else
					{
						CurTable24MaxBlind = CurTable24MaxBlind > room.blindMax ? CurTable24MaxBlind : room.blindMax;
					}
				}
			}

			// If no room was type 5, the summary texts keep their previous values, but the table
			// root is still shown below.
			if (dataLst.Count > 0)
			{
				string roomIdr = UIGame7Config.GetKg(CurTable24MinBlind) + "-" + UIGame7Config.GetKg(CurTable24MaxBlind);
				int roomAllPlayerCount = CurTable24AllPlayerCount;
				RoomInfo roomItem = dataLst[0];
				SetTableInfomation(roomIdr, roomAllPlayerCount, roomItem.balls);
			}

			mOklgTableRoot.SetActive(true);
			mOklgTableRootV.SetActive(true);
    }

    private void SetTableInfomation(string idr, int playerNum, int[] ballNum)
    {
        // An empty range string or a negative count leaves the existing text unchanged.
        if (!string.IsNullOrEmpty(idr))
        {
            mTableIDRValueText.text = idr;
            mTableIDRValueTextV.text = idr;
        }
        if (playerNum >= 0)
        {
            mTablePlayerText.text = playerNum + string.Empty;
            mTablePlayerTextV.text = playerNum + string.Empty;
        }
    }

    void OnClickOglkTable()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
        // dataLst is null until the first non-empty response, and ShowTableButtons then returns
        // without opening the panel.
        ShowTableButtons(dataLst);
    }

    /// <summary>
    /// blindRange is the display string already built with GetKg, as "min-max". roomId is converted
    /// to a string when the room is entered.
    /// </summary>
    internal struct RoomInfo
    {
        public int roomId;
        public int playerCount;
        public string blindRange;
        public int[] balls;
    }
}
