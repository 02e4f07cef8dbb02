/*
 * Shows one room entry in a room list: a room number, a nickname and a button that reads PLAY when
 * the nickname is empty and VIEW otherwise. The owning list calls UpdateRoom or SetRoom with a
 * slot index, room id and nickname. The item renames its GameObject to that index and uses the
 * name to skip repeated refreshes. Start hooks the button to OnPlayButtonClick, which plays a
 * click sound and passes the stored room id to onRoomEnterClick, and OnDestroy removes that hook.
 * A sprite helper can add child images by cloning the first one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    internal class UIRoomSDDeluxePageItem : MonoBehaviour
    {
        [SerializeField]
        private UnityEngine.UI.Text m_NumText;

        [SerializeField]
        private UnityEngine.UI.Text m_NickNameText;

        [SerializeField]
        private UnityEngine.UI.Text m_PlayBtnText;

        [SerializeField]
        protected UnityEngine.UI.Image m_BkgImage;

        [SerializeField]
        private UnityEngine.UI.Image m_PlayBtnOnImage;

        [SerializeField]
        private UnityEngine.UI.Button m_PlayButton;

        [SerializeField]
        private Color m_ButtonPlayColor = Color.black;

        [SerializeField]
        private Color m_ButtonViewColor = Color.white;

        /// <summary>
        /// Set by the owner and given _roomId on each click; while null, a click only logs and
        /// plays the sound.
        /// </summary>
        internal Action<int> onRoomEnterClick;

        private int _roomId;

        /// <summary>
        /// Starts at -1 and takes the index on each update that is applied.
        /// </summary>
        private int _index = -1;
        public UIRoomSDDeluxePageItem()
        {
        }

        private void OnDestroy()
        {
            if (m_PlayButton != null)
            {
                // Removes the listener added in Start before the button reference is dropped.
                m_PlayButton.onClick.RemoveListener(OnPlayButtonClick);
                m_PlayButton = null;
            }
            m_NumText = null;
            m_PlayBtnText = null;
            m_BkgImage = null;
            m_PlayBtnOnImage = null;
            m_PlayButton = null;
        }

        /// <summary>
        /// Makes count copies of template under the same parent, each at unit scale, at the local
        /// origin and active, and returns their Image components in order.
        /// </summary>
        private UnityEngine.UI.Image[] CloneImages(GameObject template, int count)
        {
            UnityEngine.UI.Image[] array = new UnityEngine.UI.Image[count];
            for (int i = 0; i < count; i++)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate(template, template.transform.parent);
                gameObject.transform.localScale = UnityEngine.Vector3.one;
                gameObject.transform.localPosition = UnityEngine.Vector3.zero;
                gameObject.SetActive(true);
                array[i] = gameObject.GetComponent<UnityEngine.UI.Image>();
            }
            return array;
        }

        private void SetSprites(GameObject root, Sprite[] sprites)
        {
            // Passing true includes inactive children, so images hidden by an earlier call are
            // found and reused.
            UnityEngine.UI.Image[] componentsInChildren = root.GetComponentsInChildren<UnityEngine.UI.Image>(true);
            if (sprites == null)
            {
                for (int i = 0; i < componentsInChildren.Length; i++)
                {
                    componentsInChildren[i].gameObject.SetActive(false);
                }
                return;
            }
            // Clones the first image to make up any shortfall, so at least one Image must exist
            // under root; with 3 images and 5 sprites, 2 clones are added and merged into a
            // 5-element array.
            if (componentsInChildren.Length < sprites.Length)
            {
                UnityEngine.UI.Image[] array = CloneImages(componentsInChildren[0].gameObject, sprites.Length - componentsInChildren.Length);
                UnityEngine.UI.Image[] array2 = new UnityEngine.UI.Image[sprites.Length];
                componentsInChildren.CopyTo(array2, 0);
                array.CopyTo(array2, componentsInChildren.Length);
                componentsInChildren = array2;
            }
            // Images past the sprite count stay in place but are hidden.
            for (int j = 0; j < componentsInChildren.Length; j++)
            {
                if (j < sprites.Length)
                {
                    componentsInChildren[j].sprite = sprites[j];
                    componentsInChildren[j].gameObject.SetActive(true);
                }
                else
                {
                    componentsInChildren[j].gameObject.SetActive(false);
                }
            }
        }

        public int PageIndex
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }

        /// <summary>
        /// Always activates the item first, then returns false with nothing changed if the
        /// GameObject name already equals the index text. For example, name "4" and index 4 leave
        /// the old room id and nickname shown. Otherwise it fills the texts and play state, stores
        /// the id and index, and returns true.
        /// </summary>
        internal virtual bool UpdateRoom(int index, int roomId, string nickName)
        {
            base.gameObject.SetActive(true);
            if (this.gameObject.name.CompareTo(index.ToString()) == 0)
            {
                return false;
            }
            base.name = index.ToString();
            this.m_NumText.text = roomId.ToString();
            this.m_NickNameText.text = nickName;
            this.SetPlayState(string.IsNullOrEmpty(nickName));
            this._roomId = roomId;
            this._index = index;
            return true;
        }

        /// <summary>
        /// Called with true for a null or empty nickname, which turns on the highlight image and
        /// applies the play color.
        /// </summary>
        private void SetPlayState(bool canPlay)
        {
            this.m_PlayBtnOnImage.enabled = canPlay;
            this.m_PlayBtnText.text = canPlay ? "PLAY" : "VIEW";
            this.m_PlayBtnText.color = canPlay ? this.m_ButtonPlayColor : this.m_ButtonViewColor;
        }

        private void OnPlayButtonClick()
        {
            UnityEngine.MonoBehaviour.print("enter room : " + base.name);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CLICK));
            if (this.onRoomEnterClick != null)
            {
                this.onRoomEnterClick(this._roomId);
            }
        }

        private void Start()
        {
            if (this.m_PlayButton != null)
            {
                // The listener is attached here, so a button assigned after Start gets no click
                // handler.
                this.m_PlayButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnPlayButtonClick));
            }
        }

        public int Index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }

        /// <summary>
        /// Runs the same steps and has the same skip rule and return value as UpdateRoom.
        /// </summary>
        internal virtual bool SetRoom(int index, int roomId, string nickName)
        {
            base.gameObject.SetActive(true);
            if (this.gameObject.name.CompareTo(index.ToString()) == 0)
            {
                return false;
            }
            base.name = index.ToString();
            this.m_NumText.text = roomId.ToString();
            this.m_NickNameText.text = nickName;
            this.SetPlayState(string.IsNullOrEmpty(nickName));
            this._roomId = roomId;
            this._index = index;
            return true;
        }
    }
}
