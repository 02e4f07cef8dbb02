/*
 * Drives one row in a list of rooms. A page fills the row with room data through BindRoom or
 * BindRoomInfo. Each bind renames the GameObject to the row index and skips the refresh when the
 * name already matches. The Play button listener is added in Start and removed in OnDestroy. A
 * click plays a sound and asks the lobby to enter the bound room. The index is kept in _index,
 * which the bind methods, SetIndex and SetCurrentIndex write, and Index and CurrentIndex read.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Evrolia
{
    internal sealed class UIRoomDragonPageItem : MonoBehaviour
    {
        [SerializeField]
		private Text m_NumText;

        [SerializeField]
		private Text m_NickNameText;

        [SerializeField]
		private Text m_PlayBtnText;

        [SerializeField]
		private Text m_MinorText;

        [SerializeField]
		private Text m_MiniText;

        [SerializeField]
		private Image m_BkgImage;

        [SerializeField]
		private Image m_PlayBtnOnImage;

        [SerializeField]
		private Button m_PlayButton;

        [SerializeField]
		private GameObject m_MinorRoot;

        [SerializeField]
		private GameObject m_MiniRoot;

        /// <summary>
        /// Room id from the last bind that refreshed the row. It stays 0 until then and is sent to
        /// EnterRoom as a string.
        /// </summary>
        private int _roomId;

        private void OnDestroy()
        {
            bool flag = this.m_PlayButton != null;
            if (flag)
            {
                // A new delegate for the same method on the same instance compares equal to the
                // one added in Start, so this removes that listener.
                this.m_PlayButton.onClick.RemoveListener(new UnityAction(this.OnPlayButtonClick));
                this.m_PlayButton = null;
            }
            this.m_NumText = null;
            this.m_PlayBtnText = null;
            this.m_BkgImage = null;
            this.m_PlayBtnOnImage = null;
            this.m_MinorRoot = null;
            this.m_MiniRoot = null;
            this.m_PlayButton = null;
        }

        [SerializeField]
        private Color m_ButtonPlayColor = Color.black;

        [SerializeField]
        private Color m_ButtonViewColor = Color.white;

        /// <summary>
        /// Stays -1 until a bind or a setter assigns it.
        /// </summary>
        private int _index = -1;

        public int Index()
        {
            return this._index;
        }

        private void Start()
        {
            bool flag = this.m_PlayButton != null;
            if (flag)
            {
                this.m_PlayButton.onClick.AddListener(new UnityAction(this.OnPlayButtonClick));
            }
        }

        private void OnPlayButtonClick()
        {
            // After binding, the object name is the row index, not the room id.
            print("enter room : " + base.name);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
            LMMonoSingleton<LobbyManager>.GetInstance().EnterRoom(UIRoomSlotMachine.GameDragonId, this._roomId.ToString(), -1L);
        }

        public int CurrentIndex()
        {
            return this._index;
        }

        public void SetCurrentIndex(int index)
        {
            this._index = index;
        }

        private void SetPlayMode(bool canPlay)
        {
            // When canPlay is true, the highlight image shows and the label reads PLAY in the play
            // colour. Otherwise the image is hidden and the label reads VIEW.
            this.m_PlayBtnOnImage.enabled = canPlay;
            this.m_PlayBtnText.text = (canPlay ? "PLAY" : "VIEW");
            this.m_PlayBtnText.color = (canPlay ? this.m_ButtonPlayColor : this.m_ButtonViewColor);
        }

        internal bool BindRoom(int index, UIRoomDragonPage.RoomInfo room)
        {
            base.gameObject.SetActive(true);
            // The object name acts as a cache key. A row already named "3" bound again with index
            // 3 returns false and keeps its old texts, even if the room data changed.
            bool flag = this.gameObject.name.CompareTo(index.ToString()) == 0;
            bool result;
            if (flag)
            {
                result = false;
            }
            else
            {
                base.name = index.ToString();
                // Only even indices show the background, so rows alternate: 0 and 2 shaded, 1 and
                // 3 plain.
                this.m_BkgImage.enabled = (index % 2 == 0);
                this.m_NumText.text = room.roomId.ToString();
                this.m_NickNameText.text = room.OwnerNickName;
                this.m_MinorText.text = CoinFormatter.MoneyMinus(room.MinorJackpot);
                this.m_MiniText.text = CoinFormatter.MoneyMinus(room.MiniJackpot);
                // A room whose owner nickname is null or empty can be played. A room with an owner
                // is only viewable.
                this.SetPlayMode(string.IsNullOrEmpty(room.OwnerNickName));
                this._roomId = room.roomId;
                this._index = index;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Same steps and return value as BindRoom.
        /// </summary>
        internal bool BindRoomInfo(int index, UIRoomDragonPage.RoomInfo room)
        {
            base.gameObject.SetActive(true);
            bool flag = this.gameObject.name.CompareTo(index.ToString()) == 0;
            bool result;
            if (flag)
            {
                result = false;
            }
            else
            {
                base.name = index.ToString();
                this.m_BkgImage.enabled = (index % 2 == 0);
                this.m_NumText.text = room.roomId.ToString();
                this.m_NickNameText.text = room.OwnerNickName;
                this.m_MinorText.text = CoinFormatter.MoneyMinus(room.MinorJackpot);
                this.m_MiniText.text = CoinFormatter.MoneyMinus(room.MiniJackpot);
                this.SetPlayMode(string.IsNullOrEmpty(room.OwnerNickName));
                this._roomId = room.roomId;
                this._index = index;
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Writes the same field as SetCurrentIndex. The object name is left unchanged.
        /// </summary>
        public void SetIndex(int index)
        {
            this._index = index;
        }
    }
}
