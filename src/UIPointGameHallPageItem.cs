/*
 * Shows one room entry in the point game hall and sends the player into that room when its button
 * is clicked. SetRoomData must run first: it stores the game id, room id and room info and fills
 * every label. The click listener is added in OnEnable and removed in OnDisable. The handler plays
 * a sound and then calls LobbyManager.EnterRoom with the stored ids.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPointGameHallPageItem : MonoBehaviour
{
	[SerializeField] private Button mRoomPageItemButton;

	[SerializeField] private Text mIndexText;

	[SerializeField] private Text mTableMemberCountText;

	[SerializeField] private Text mBlindText;

	[SerializeField] private Text mMinMaxText;

	[SerializeField] private GameObject mFastImg;

	private string mGameID = string.Empty;

	private string mRoomID = string.Empty;

	private RoomType mRoomtype = RoomType.enRoomType_Smallest;

	public UIPointGameHallPage.LocKey mFixRoomInfo;

	private void OnDisable()
	{
		// Paired with OnEnable so that repeated enable/disable cycles keep a single listener on
		// the button.
		mRoomPageItemButton.onClick.RemoveListener (_OnRoomItemButtonClickEvent);
	}

	private void OnDestroy()
	{
		mRoomPageItemButton = null;
		mIndexText = null;
		mTableMemberCountText = null;
		mBlindText = null;
		mMinMaxText = null;
	}

	public void SetRoomData(string gameId , UIPointGameHallPage.LocKey roomItem)
	{
		this.mFixRoomInfo = roomItem;
		this.mGameID = gameId;
		this.mRoomID = roomItem.roomId;
		this.mRoomtype = (RoomType)roomItem.RoomTier;
		// int.Parse throws a FormatException if roomId is not a plain integer.
		int index = int.Parse(mRoomID);
		string showIndex = string.Empty;
		// Pads the index to three digits: "7" gives "007", "42" gives "042", and "123" stays
		// "123".
		if (index < 10) {
			showIndex = "00" + index.ToString();
		}else if (index >= 10 && index <100 ) {
			showIndex = "0" + index.ToString();
		} else {
			showIndex = index.ToString();
		}
		mIndexText.text = showIndex;
		mTableMemberCountText.text = roomItem.PlayerCount + "/" + roomItem.MaxMemberTier;

		mBlindText.text = CoinFormatter.ConvertNumToShortNum(roomItem.SmallBlind, 1);
		long minCoin = roomItem.minCoin;
		long maxCoin =  roomItem.MaxCoin;
		mMinMaxText.text = CoinFormatter.ConvertNumToShortNum(minCoin, 1) + "/" + CoinFormatter.ConvertNumToShortNum(maxCoin, 1);
		if (roomItem.IsFastRoom) {
			mFastImg.gameObject.SetActive (true);
		} else {
			mFastImg.gameObject.SetActive (false);
		}

	}

	//刷新房间人数
	public void UpdateMemberCountText()
	{
		// Re-renders the member count from the stored mFixRoomInfo, in the same
		// "PlayerCount/MaxMemberTier" form that SetRoomData uses.
		mTableMemberCountText.text = mFixRoomInfo.PlayerCount + "/" + mFixRoomInfo.MaxMemberTier;
	}

	private void OnEnable()
	{
		mRoomPageItemButton.onClick.AddListener (_OnRoomItemButtonClickEvent);
	}

	private void Start()
	{
	}

	private void _OnRoomItemButtonClickEvent()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound (SoundIds4.UI_ENTRY_ROOM);
		// Uses the ids saved by the last SetRoomData call; before any call, both are empty
		// strings.
		LMMonoSingleton<LobbyManager>.GetInstance().EnterRoom (mGameID,mRoomID,-1L);
	}
}
