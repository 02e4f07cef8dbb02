/*
 * A list row that shows one room's id and nickname, shades its background on even indices, and
 * shows a PLAY or VIEW button depending on whether the nickname is empty. The GameObject's name
 * stores the last bound index as text, so binding the same index again changes nothing. Clicking
 * the button plays a click sound and asks the lobby to enter the stored room id.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Lorvivio
{
    internal sealed class UIRoomTelriVexPageItem : MonoBehaviour
    {
		[SerializeField]
		private Text m_NumText;

		[SerializeField]
		private Text m_NickNameText;

		[SerializeField]
		private Text m_PlayBtnText;

		[SerializeField]
		private Color m_ButtonPlayColor = Color.black;

		[SerializeField]
		private Color m_ButtonViewColor = Color.white;

		[SerializeField]
		private Image m_BkgImage;

		[SerializeField]
		private Image m_PlayBtnOnImage;

		[SerializeField]
		private Button m_PlayButton;

		private int _roomId;
		/// <summary>
		/// -1 means no row has been bound yet.
		/// </summary>
		private int _index = -1;
		
		void Start()
		{
			if (m_PlayButton != null)
			{
				m_PlayButton.onClick.AddListener(OnPlayBttonClick);
			}
		}

		internal bool BindRoom(int idx, UIRoomTelriVexPage.RoomEntry room)
		{
			gameObject.SetActive(true);
			// The row is activated before this check, so it is shown even when the bind is
			// skipped; binding index 3 twice returns true, then false.
			if (gameObject.name.CompareTo(idx.ToString()) == 0)
			{
				return false;
			}

			name = idx.ToString();

			// Rows 0, 2 and 4 show the background and rows 1 and 3 hide it, giving alternating
			// stripes.
			m_BkgImage.enabled = idx % 2 == 0;

			m_NumText.text = room.roomId.ToString();

			m_NickNameText.text = room.gameNickName;

			// A null or empty nickname selects PLAY; any other nickname selects VIEW.
			ChangePlayButton(string.IsNullOrEmpty(room.gameNickName));
			_roomId = room.roomId;
			_index = idx;

			return true;
		}

        void OnDestroy()
        {
			if (m_PlayButton != null)
			{
				m_PlayButton.onClick.RemoveListener(OnPlayBttonClick);
				m_PlayButton = null;
			}

			m_NumText = null;
			m_PlayBtnText = null;
			m_BkgImage = null;
			m_PlayBtnOnImage = null;
			m_PlayButton = null;
		}

		public int GetIndex()
		{
			return _index;
		}

		public void SetIndex(int setIndex)
		{
			this._index = setIndex;
		}

        void ChangePlayButton(bool isAble)
        {
			m_PlayBtnOnImage.enabled = isAble;
			m_PlayBtnText.text = isAble ? "PLAY" : "VIEW";
			m_PlayBtnText.color = isAble ? m_ButtonPlayColor : m_ButtonViewColor;
        }

		public int ReadIndex()
		{
			return _index;
		}

		public void WriteIndex(int setindex)
		{
			_index = setindex;
		}

		/// <summary>
		/// Follows the same steps as BindRoom, with the row number taken from prefabIndex.
		/// </summary>
		internal bool BindRoomEntry(int prefabIndex, UIRoomTelriVexPage.RoomEntry j)
		{
			gameObject.SetActive(true);
			if (gameObject.name.CompareTo(prefabIndex.ToString()) == 0)
			{
				return false;
			}

			name = prefabIndex.ToString();

			m_BkgImage.enabled = prefabIndex % 2 == 0;

			m_NumText.text = j.roomId.ToString();

			m_NickNameText.text = j.gameNickName;

			ChangePlayButton(string.IsNullOrEmpty(j.gameNickName));
			_roomId = j.roomId;
			_index = prefabIndex;

			return true;
		}

		void OnPlayBttonClick()
		{
			print("enter room : " + name);
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
			// Uses the room id from the last successful bind, which is 0 if no bind has happened.
			LMMonoSingleton<LobbyManager>.GetInstance().EnterRoom(UIRoomSlotMachine.GameTelriVexId, _roomId.ToString(), -1L);
		}
	}
}
