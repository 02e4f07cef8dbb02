/*
 * Drives the bottom action bar for a player's turn. ShowNoticeBet stores the bet notice, shows or
 * hides the six buttons in mTurnOperTapArray from its flags and amounts, and slides the bar up to
 * local Y 0. Real taps and any choice made in advance, replayed when the slide-up ends, both go
 * through HandleUIPointInputTap, which highlights the button and calls SlideOutAndAct.
 * SlideOutAndAct moves the bar down to -110 and, once there, sends a bet picked by button name or
 * opens the confirm page. ShowNoticeBet must run before a call tap, because the call amount is
 * read from mNoticeBet.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DominoProto;
using DG.Tweening;

namespace PointGame
{
    //想用这个方法来DateDriven底部操作Bar。
    public class UIPointTurnBar : MonoBehaviour
    {
        [SerializeField] private Image mTurnRootImage;     //整体root
        /// <summary>
        /// Six buttons addressed by fixed index 0 to 5 in ShowNoticeBet and its replay logic, while
        /// their GameObject names pick the action in SlideOutAndAct, so both inspector order and
        /// names matter.
        /// </summary>
        [SerializeField] private UIPointTurnBarItem[] mTurnOperTapArray;

        /// <summary>
        /// The last notice passed to ShowNoticeBet; SlideOutAndAct reads callValue from it and
        /// hands it to the confirm page.
        /// </summary>
        private SC_SUBS_NOTICE_BET mNoticeBet;
        private long mTurnBet;          //此轮要更新到的最大下注
        private long mMyJetton;         //此时此刻玩家筹码值

        /// <summary>
        /// Holds whichever show or hide tween was started last, so CloseTurnBarImmediately can stop
        /// either one.
        /// </summary>
        private Tween mCloseTween = null;   //关闭动画Tween
        private Tween mSlideTween = null;   //操作后滑出Tween

		public UIPointTurnBar() 
		{
		}

        void OnEnable()    
        {
            for (int i = 0; i < mTurnOperTapArray.Length; i++)
            {
                // Adding here and removing the same handler in OnDisable keeps a single
                // subscription per button across repeated enable cycles.
                EventTriggerListener.Get(mTurnOperTapArray[i].gameObject).onClick += HandleUIPointInputTap;
            }
        }

        void OnDisable()
        {
            for (int i = 0; i < mTurnOperTapArray.Length; i++)
            {
                EventTriggerListener.Get(mTurnOperTapArray[i].gameObject).onClick -= HandleUIPointInputTap;
            }
        }

        // Use this for initialization
        void Start()
        {
            
        }

        /// <summary>
        /// Killing the tween also stops its OnComplete, so a pending replay of a choice made in
        /// advance no longer fires; the bar then snaps to the hidden Y of -110 without animation.
        /// </summary>
        public void CloseTurnBarImmediately()
        {
            if (mCloseTween != null)
            {
                mCloseTween.Kill();
                mCloseTween = null;
            }

            mTurnRootImage.rectTransform.localPosition = new Vector3(mTurnRootImage.rectTransform.localPosition.x, -110.0f, mTurnRootImage.rectTransform.localPosition.z);
        }

        void OnDestroy()
        {
            mTurnRootImage = null;
            mTurnOperTapArray = null;
        }

        /// <summary>
        /// Shared entry for real taps and for replays from ShowNoticeBet, which pass null
        /// eventData; only obj is used.
        /// </summary>
        void HandleUIPointInputTap(GameObject obj, PointerEventData eventData)
        {
            Debug.LogError("Handler:" + obj.name);

            // A tap while the bar slides out after an action is ignored, so the action is sent
            // once.
            if (mSlideTween.IsActive())
            {
                return;
            }

            // The highlight is optional: an object without UIPointTurnBarItem still goes on to the
            // slide-out action.
            UIPointTurnBarItem pointItemControl = obj.GetComponent<UIPointTurnBarItem>();
            if (pointItemControl != null)
            {
                pointItemControl.PlayHighlight();
            }
            
            //控制UI隐藏
            SlideOutAndAct(obj.name);
        }

        /// <summary>
        /// Rules run in order and later ones override earlier ones: index 3 is always shown; index
        /// 1 follows bShowCheck; index 2 shows callValue only when check is hidden and callValue
        /// &gt; 0; index 0 follows bShowBet; index 5 shows only when bet is hidden and iAllInVal is
        /// 0; index 4 shows iAllInVal when it is above 0.
        /// </summary>
        public void ShowNoticeBet(SC_SUBS_NOTICE_BET noticeBet, long turnBet, long myJetton)
        {
            bool bCheckShow = noticeBet.bShowCheck;
            bool bBetShow = noticeBet.bShowBet;
            long callValue = noticeBet.callValue;
            long iAllInVaue = noticeBet.iAllInVal;

            mNoticeBet = noticeBet;
            mTurnBet = turnBet;
            mMyJetton = myJetton;

            mTurnOperTapArray[3].gameObject.SetActive(true);
            if (bCheckShow)
            {
                mTurnOperTapArray[1].gameObject.SetActive(true);
            }
            else
            {
                mTurnOperTapArray[1].gameObject.SetActive(false);
            }

            if (!bCheckShow && callValue > 0)
            {
                mTurnOperTapArray[2].gameObject.SetActive(true);
                mTurnOperTapArray[2].SetValueText(callValue);
            }
            else
            {
                mTurnOperTapArray[2].gameObject.SetActive(false);
            }

            if (bBetShow)
            {
                mTurnOperTapArray[0].gameObject.SetActive(true);
            }
            else
            {
                mTurnOperTapArray[0].gameObject.SetActive(false);
            }
            if (!bBetShow && iAllInVaue == 0)
            {
                mTurnOperTapArray[5].gameObject.SetActive(true);
            }
            else
            {
                mTurnOperTapArray[5].gameObject.SetActive(false);
            }

            if (iAllInVaue > 0)
            {
                mTurnOperTapArray[4].gameObject.SetActive(true);
                mTurnOperTapArray[4].SetValueText(iAllInVaue);
            }
            else
            {
                mTurnOperTapArray[4].gameObject.SetActive(false);
            }

            if (iAllInVaue > 0 && callValue == 0)
            {
                mTurnOperTapArray[2].gameObject.SetActive(false);
            }

            // When the chips left up to iAllInMost don't exceed the call, indices 0, 4 and 5 are
            // hidden. For example, 100 - 60 = 40 <= callValue 50.
            if (noticeBet.iAllInMost - noticeBet.iTurnJetton <= noticeBet.callValue) 
			{
				mTurnOperTapArray[0].gameObject.SetActive(false);
				mTurnOperTapArray[4].gameObject.SetActive(false);
				mTurnOperTapArray[5].gameObject.SetActive(false);
			} 

            // When the slide-up ends, the choice made in advance is read and reset to 0 so that it
            // fires only once, then replayed as a tap on a matching button.
            mCloseTween = mTurnRootImage.rectTransform.DOLocalMoveY(0.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() => {
                int pressedNumber = RootForPointGame.Instance().GetPreSelectIndex();
                RootForPointGame.Instance().SetPreSelectIndex2(0);
                if (pressedNumber > 0)
                {
                    // 1 taps index 3; 2 taps index 1 if it is visible, else index 3; 3 taps index
                    // 1 only if it is visible; 4 tries index 4, then 2, then 1; 5 taps index 2 if
                    // callValue > 0; 6 tries index 4, then 2. Any other value does nothing.
                    if (pressedNumber == 1)
                    {
                        HandleUIPointInputTap(mTurnOperTapArray[3].gameObject, null);
                    }
                    else if (pressedNumber == 2)
                    {
                        if (mTurnOperTapArray[1].gameObject.activeSelf)
                        {
                            HandleUIPointInputTap(mTurnOperTapArray[1].gameObject, null);
                        }
                        else
                        {
                            HandleUIPointInputTap(mTurnOperTapArray[3].gameObject, null);
                        }
                    }
                    else if (pressedNumber == 3)
                    {
                        if (mTurnOperTapArray[1].gameObject.activeSelf)
                        {
                            HandleUIPointInputTap(mTurnOperTapArray[1].gameObject, null);
                        }
                    }
                    else if (pressedNumber == 4)
                    {
                        Debug.LogError("iAllInvaue:" + iAllInVaue + ":" + callValue);
                        // Decisions use the locals captured when this ShowNoticeBet call ran, not
                        // the current mNoticeBet.
                        if (iAllInVaue > 0)
                        {
                            HandleUIPointInputTap(mTurnOperTapArray[4].gameObject, null);
                        }
                        else if(callValue > 0)
                        {
                            HandleUIPointInputTap(mTurnOperTapArray[2].gameObject, null);
                        }
                        else
                        {
                            HandleUIPointInputTap(mTurnOperTapArray[1].gameObject, null);
                        }
                    }
                    else if (pressedNumber == 5)
                    {
                        if(callValue > 0)
                        {
                            HandleUIPointInputTap(mTurnOperTapArray[2].gameObject, null);
                        }
                    }
                    else if (pressedNumber == 6)
                    {
                        if(iAllInVaue > 0)
                        {
                            HandleUIPointInputTap(mTurnOperTapArray[4].gameObject, null);
                        }
                        else if(callValue > 0)
                        {
                            HandleUIPointInputTap(mTurnOperTapArray[2].gameObject, null);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Nothing is shown or sent if the prefab instance is null; otherwise the page receives the
        /// button name and notice before the open request goes out.
        /// </summary>
        void HandleConfirmRaiseTapEvent(string inputType, SC_SUBS_NOTICE_BET noticeBet)
        {
            GameObject obj = UGUIHelper.CreateInstance(LMMonoSingleton<UGUIHelper>.GetInstance().GetConfirmPagePrefab());
            if (obj != null)
            {
                Debug.LogError("send CS_SUBS_OPEN_RAISE");

                UIPointConfirmPage pageonfirm = obj.GetComponent<UIPointConfirmPage>();
                if (pageonfirm != null)
                {
                    pageonfirm.RefreshBetNotice(inputType, noticeBet);
                }
                
                Debug.LogError("send CS_SUBS_OPEN_RAISE");
                CS_SUBS_OPEN_RAISE req = new CS_SUBS_OPEN_RAISE();
                string message = JsonUtility.ToJson(req);
                // The empty request is serialized with JsonUtility and sent as a game message
                // tagged with the current game ID.
                PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, RootForPointGame.Instance().mGameID, 11, message);

            }
        }
        
        /// <summary>
        /// Makes the same downward move as SlideOutAndAct but triggers no action, and clears
        /// mCloseTween when done so CloseTurnBarImmediately has nothing left to kill.
        /// </summary>
        public void AnimateHideBarDelayed()
        {
            mCloseTween = mTurnRootImage.rectTransform.DOLocalMoveY(-110.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() => {
                mCloseTween = null;
            });
        }
        
        /// <summary>
        /// The action waits for the 0.1 s delay plus the 0.2 s slide, and HandleUIPointInputTap
        /// rejects taps during that time. A name that matches no branch sends nothing.
        /// </summary>
        public void SlideOutAndAct(string name)
        {
            mSlideTween = mTurnRootImage.rectTransform.DOLocalMoveY(-110.0f, 0.2f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() => {
                if(name.Equals("CheckButton"))
                {
                    LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet(2, 0);
                }
                else if(name.Equals("CallButton"))
                {
                    // Only the call action sends an amount, the stored callValue; the check, fold
                    // and all-in sends pass 0.
                    LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet(4, mNoticeBet.callValue);
                }
                else if(name.Equals("FoldButton"))
                {
                    LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet(1, 0);
                }
                else if(name.Equals("AllInButton"))
                {
                    LMMonoSingleton<LobbyManager>.GetInstance().SendDominoBet(3, 0);
                }
                else if(name.Equals("BetButton") || name.Equals("RaiseButton"))
                {
                    HandleConfirmRaiseTapEvent(name, mNoticeBet);
                }
            });
        }
    }
}
