/*
 * Drives a lobby page that lists the rooms of game "13" and lets the player enter one. Most UI
 * fields come in a plain and a "V" pair that are given the same text and state. OnEnable hides
 * both table and popup roots, wires the table buttons, subscribes to event 32 and asks
 * LobbyManager for the room list. HandleRoomListMsg may show a notice box, keeps only rooms whose
 * roomType is 4 in dataLst, totals their players and spans their stakes, then shows the table
 * root. The table button fills the popup from dataLst, a table click enters the room at that
 * index, and OnDisable drops the listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game7;
using SICBOProto;

public sealed class UIRoomSICBOPage : MonoBehaviour
{
	/// <summary>
	/// One kept room: the id used to enter it, its player count, a "min-max" stake text built with
	/// UIGame7Config.GetKg, and the message's balls array reference.
	/// </summary>
	internal struct RoomEntry
	{
		public int roomId;

		public int playerCount;

		public string blindText;

		public int[] balls;
	}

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
	/// Rebuilt on each room list message that carries a roomList and null until then; position 0
	/// belongs to table 1, position 3 to table 4.
	/// </summary>
	private List<RoomEntry> dataLst;

	private string GameID = string.Empty;

	/// <summary>
	/// Smallest blindMin and largest blindMax over the kept rooms of the latest message.
	/// </summary>
	private long CurTable24MinBlind = -1L;

	private long CurTable24MaxBlind = -1L;

	private int CurTable24AllPlayerCount;

	/// <summary>
	/// _id is a zero-based position in dataLst; a position at or past Count does nothing, so a
	/// table with no room behind it ignores clicks. The room id is sent as text together with the
	/// stored GameID.
	/// </summary>
	private void EnterRoomAt(int _id)
	{
		if (_id < dataLst.Count)
		{
			// Logs the GameObject's name, not the room id.
			print("enter room : " + base.name);
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
			LobbyManager instance = LMMonoSingleton<LobbyManager>.GetInstance();
			string gameID = GameID;
			RoomEntry entry = dataLst[_id];
			instance.EnterRoom(gameID, entry.roomId.ToString(), -1L);
		}
	}

	/// <summary>
	/// Closes the alternate message box that HandleRoomListMsg opens; the result is not read.
	/// </summary>
	private static void OnMessageBoxClosed(MessageBoxResult result)
	{
		PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
	}

	/// <summary>
	/// Hides both popup roots and removes both background listeners, since InitTablePopPage adds
	/// them again on every open and would otherwise stack them.
	/// </summary>
	private void OnBkgClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
		mButtonRoot.SetActive(false);
		mButtonRootV.SetActive(false);
		mBkgBtn.onClick.RemoveAllListeners();
		mBkgBtnV.onClick.RemoveAllListeners();
	}

	/// <summary>
	/// Same steps as OnBkgClick, so either background closes both layouts.
	/// </summary>
	private void OnBkgVClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(ChipSoundKey.SICBO_CLICK));
		mButtonRoot.SetActive(false);
		mButtonRootV.SetActive(false);
		mBkgBtn.onClick.RemoveAllListeners();
		mBkgBtnV.onClick.RemoveAllListeners();
	}

	private void OnEnable()
	{
		mOklgTableRoot.SetActive(false);
		mOklgTableRootV.SetActive(false);
		mButtonRoot.SetActive(false);
		mButtonRootV.SetActive(false);
		// Must be set before QueryRoomList below and is reused by EnterRoomAt.
		GameID = "13";
		mTable1Btn.onClick.AddListener(OnTable1Click);
		mTable1BtnV.onClick.AddListener(OnTable1VClick);
		mTable2Btn.onClick.AddListener(OnTable2Click);
		mTable2BtnV.onClick.AddListener(OnTable2VClick);
		mTable3Btn.onClick.AddListener(OnTable3Click);
		mTable3BtnV.onClick.AddListener(OnTable3VClick);
		mTable4Btn.onClick.AddListener(OnTable4Click);
		mTable4BtnV.onClick.AddListener(OnTable4VClick);
		mTableBtn.onClick.AddListener(OnTableButtonClick);
		mTableBtnV.onClick.AddListener(OnTableButtonClick);
		// Unregistering first keeps a re-enable from adding HandleRoomListMsg
		// twice.
		LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(32, HandleRoomListMsg);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(32, HandleRoomListMsg);
		// The reply does not return here; it arrives later through event 32 in HandleRoomListMsg.
		LMMonoSingleton<LobbyManager>.GetInstance().QueryRoomList(GameID, -10);
	}

	private void OnTableButtonClick()
	{
		// Plays the roulette click sound, unlike the other handlers, which use the SICBO click.
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(RouletteSoundKey.ROULETTE_CLICK2));
		InitTablePopPage(dataLst);
	}

	private void HandleRoomListMsg(int deliverID, object packet)
	{
		SC_SUBS_QUERY_ROOMLIST msg = ((RoomListEventData)packet).RoomList;
		// A message that parses as an int is taken as a LocKeys value and looked up, e.g. "12"
		// shows GetText((LocKeys)12); any other text is shown as it is.
		if (msg.willShowMessage != null && msg.willShowMessage.Length > 0)
		{
			int result = 0;
			string text = string.Empty;
			text = ((!int.TryParse(msg.willShowMessage, out result)) ? msg.willShowMessage : LMMonoSingleton<LocManager>.GetInstance().GetText((LocKeys)result));
			if (text != null && text != string.Empty)
			{
				GameObject gameObject = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
				if (gameObject != null)
				{
					UIMessageBoxPage component = gameObject.GetComponent<UIMessageBoxPage>();
					if (component != null)
					{
						component.SetMessageBox(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_NOTICE_TITLE), text, OnMessageBoxClosed);
					}
				}
			}
		}
		// The tips popup closes whether or not a room list follows.
		PageManager.ClosePopupByKey(PageManager.TipsPagePath());
		// With no roomList, dataLst, the totals and the labels keep their earlier values, and the
		// table root is not shown by this message.
		if (msg.roomList == null)
		{
			return;
		}
		dataLst = new List<RoomEntry>();
		// The player total and the min and max stakes restart on each message.
		CurTable24AllPlayerCount = 0;
		CurTable24MinBlind = -1L;
		CurTable24MaxBlind = -1L;
		foreach (oneRoom room in msg.roomList)
		{
			// Rooms of other types are neither listed nor counted in the totals.
			if (room.roomType == 4)
			{
				RoomEntry item = new RoomEntry
				{
					blindText = UIGame7Config.GetKg(room.blindMin) + "-" + UIGame7Config.GetKg(room.blindMax),
					playerCount = room.playerCount,
					roomId = room.roomId,
					balls = room.balls
				};
				dataLst.Add(item);
				CurTable24AllPlayerCount += room.playerCount;
				// -1 marks "no room seen yet", so the first matching room of this message sets the
				// bound. Example: 100-500 followed by 200-300 shows 200-300.
				if (CurTable24MinBlind == -1)
				{
					CurTable24MinBlind = room.blindMin;
				}
				else
				{
					CurTable24MinBlind = ((CurTable24MinBlind < room.blindMin) ? CurTable24MinBlind : room.blindMin);
				}
				if (CurTable24MaxBlind == -1)
				{
					CurTable24MaxBlind = room.blindMax;
				}
				else
				{
					CurTable24MaxBlind = ((CurTable24MaxBlind > room.blindMax) ? CurTable24MaxBlind : room.blindMax);
				}
			}
		}
		// When no room matched, the labels keep their earlier text, yet the table root below is
		// still shown.
		if (dataLst.Count > 0)
		{
			string arg = UIGame7Config.GetKg(CurTable24MinBlind) + "-" + UIGame7Config.GetKg(CurTable24MaxBlind);
			int playerCount = CurTable24AllPlayerCount;
			RoomEntry entry = dataLst[0];
			InitRoomInfo(arg, playerCount, entry.balls);
		}
		mOklgTableRoot.SetActive(true);
		mOklgTableRootV.SetActive(true);
	}

	/// <summary>
	/// RemoveAllListeners also clears any listener these buttons got from elsewhere. The event
	/// listener is only removed when a GlobalEventNotify instance already exists.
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
		if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(32, HandleRoomListMsg);
		}
	}

	/// <summary>
	/// A null list leaves the popup closed; nothing is shown until a room list has arrived.
	/// </summary>
	private void InitTablePopPage(List<RoomEntry> _atableIDRLst)
	{
		if (_atableIDRLst == null)
		{
			return;
		}
		mButtonRoot.SetActive(true);
		mButtonRootV.SetActive(true);
		mBkgBtn.onClick.AddListener(OnBkgClick);
		mBkgBtnV.onClick.AddListener(OnBkgVClick);
		mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_TITLE);
		mTitleTextV.text = mTitleText.text;
		mPlayerNumText.text = CurTable24AllPlayerCount + string.Empty;
		mPlayerNumTextV.text = mPlayerNumText.text;
		// Rooms past the number of labels are not shown, and labels past the number of rooms keep
		// their previous text; mTableIDRTextV must be at least as long as mTableIDRText.
		for (int i = 0; i < dataLst.Count; i++)
		{
			if (i < mTableIDRText.Length)
			{
				mTableIDRText[i].text = dataLst[i].blindText;
				mTableIDRTextV[i].text = dataLst[i].blindText;
				UIGame7Config.AutoFixTextSize(mTableIDRText[i], 31);
				UIGame7Config.AutoFixTextSize(mTableIDRTextV[i], 31);
			}
		}
		// Runs after the count text is set, so preferredWidth fits the new digits; the V label
		// copies the same size.
		mPlayerNumText.rectTransform.sizeDelta = new Vector2(mPlayerNumText.preferredWidth, mPlayerNumText.rectTransform.sizeDelta.y);
		mPlayerNumTextV.rectTransform.sizeDelta = mPlayerNumText.rectTransform.sizeDelta;
	}

	/// <summary>
	/// Empty text or a negative count leaves the matching labels unchanged.
	/// </summary>
	private void InitRoomInfo(string _tableIDRValueText, int _nPlayerNum, int[] _aBallTab)
	{
		if (!string.IsNullOrEmpty(_tableIDRValueText))
		{
			mTableIDRValueText.text = _tableIDRValueText;
			mTableIDRValueTextV.text = _tableIDRValueText;
		}
		if (_nPlayerNum >= 0)
		{
			mTablePlayerText.text = _nPlayerNum + string.Empty;
			mTablePlayerTextV.text = _nPlayerNum + string.Empty;
		}
	}

	/// <summary>
	/// Each plain and V button pair maps to one index: table n enters dataLst[n - 1].
	/// </summary>
	private void OnTable1Click()
	{
		EnterRoomAt(0);
	}

	private void OnTable1VClick()
	{
		EnterRoomAt(0);
	}

	private void OnTable2Click()
	{
		EnterRoomAt(1);
	}

	private void OnTable2VClick()
	{
		EnterRoomAt(1);
	}

	private void OnTable3Click()
	{
		EnterRoomAt(2);
	}

	private void OnTable3VClick()
	{
		EnterRoomAt(2);
	}

	private void OnTable4Click()
	{
		EnterRoomAt(3);
	}

	private void OnTable4VClick()
	{
		EnterRoomAt(3);
	}
}
