/*
 * Shows three jackpot purchase amounts as buttons, sends the chosen amount to the server, and
 * marks whichever option the server's reply confirms. SetJackpotValues or ApplyJackpotValues store
 * the three amounts and write the button labels. A click compares the logged-in account's coin
 * balance with that amount, then either shows a hint or sends a request through DoBuyOption. The
 * reply reaches CmdReq, which is registered in OnEnable and removed in OnDisable. CmdReq shows a
 * hint and moves the check mark here and on an optional linked panel, so two panels stay in step.
 * The amounts must be set before clicks or replies arrive, because both are matched against them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    public class UIGamePointBuyJackpot : MonoBehaviour
    {


        /// <summary>
        /// Linked panel whose check marks CmdReq also updates after each successful reply; may be
        /// left null.
        /// </summary>
        [SerializeField]
        private UIGamePointBuyJackpot mSyncAnotherBuyScript;//同步另个购买彩金的对象

        [SerializeField]
        private Button m500Button;
        [SerializeField]
        private Button m1000Button;
        [SerializeField]
        private Button m2000Button;

        [SerializeField]
        private Image m500CheckImg;
        [SerializeField]
        private Image m1000CheckImg;
        [SerializeField]
        private Image m2000CheckImg;

        [SerializeField]
        private Text m500Text;
        [SerializeField]
        private Text m1000Text;
        [SerializeField]
        private Text m2000Text;

        /// <summary>
        /// Amounts for the first, second and third buttons, in that order. They stay 0 until
        /// SetJackpotValues or ApplyJackpotValues runs, so until then no positive reply value
        /// matches any of them.
        /// </summary>
        private int mBuyJackpotMoney1 = 0;
        private int mBuyJackpotMoney2 = 0;
        private int mBuyJackpotMoney3 = 0;

        /// <summary>
        /// Opaque white that Init and ResetChecks apply to all three labels.
        /// </summary>
        private Color mUnChooseColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        private Color mChooseColor = new Color(1.0f, 0.8392157f, 0.09803922f, 1.0f);
        /// <summary>
        /// Hides every check mark and resets label colours; it only touches this panel, not the
        /// linked one.
        /// </summary>
        public void Init()
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);

            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }

        /// <summary>
        /// Shows at most one check mark by testing the value against the amounts in order, so if
        /// two amounts are equal the first one wins. A value of 0 or less clears all marks, while a
        /// positive value matching none leaves the marks unchanged. Example: with amounts
        /// 500/1000/2000, a value of 1000 shows only the second mark.
        /// </summary>
        public void SetSelectedJackpot(int curJackpotVal)
        {
            if(curJackpotVal <=0)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if(curJackpotVal == mBuyJackpotMoney1)
            {
                m500CheckImg.gameObject.SetActive(true);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if(curJackpotVal == mBuyJackpotMoney2)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(true);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (curJackpotVal == mBuyJackpotMoney3)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(true);
            }
        }


        /// <summary>
        /// Uses the same matching and clearing rule as SetSelectedJackpot.
        /// </summary>
        public void SetSelectedJackpotValue(int curJackpotVal)
        {
            if (curJackpotVal <= 0)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (curJackpotVal == mBuyJackpotMoney1)
            {
                m500CheckImg.gameObject.SetActive(true);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (curJackpotVal == mBuyJackpotMoney2)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(true);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (curJackpotVal == mBuyJackpotMoney3)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Plays the click sound, then does nothing more if there is no account info. A short
        /// balance shows a hint and stops only when this option is not already checked. Check marks
        /// are not changed here; only the server reply in CmdReq moves them.
        /// </summary>
        private void On500ButtonClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));

            ClientProto.AccountBaseInfo selfInfo = LoginManager.GetInstance().GetAccountInfo();
            if (selfInfo != null)
            {
                long curMoney = selfInfo.coin;
                // The test is strict, so a balance equal to the amount passes. Example: 400 coins
                // against an amount of 500 with the option unchecked shows the hint; with the
                // option checked, the request is still sent.
                if (curMoney < mBuyJackpotMoney1)//余额必须大于选中的购买额度
                {
                    // The hint fires only when the option is not already checked, so a bought option can
                    // still be clicked.
                    if (!m500CheckImg.gameObject.activeSelf)
                    {
                        ShowHintText(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_0));//余额不足，请及时充值
                        return;
                    }
                }

                DoBuyOption(mBuyJackpotMoney1);
            }
        }

        /// <summary>
        /// Stores the amounts, labels each button through CoinFormatter, and hides any button whose
        /// amount is 0 or less. Nothing here re-activates a button, so one hidden by an earlier
        /// call stays hidden even if a later amount is positive.
        /// </summary>
        public void SetJackpotValues(int curJackpotVal, int curJackpotVal2, int curJackpotVal3)
        {
            mBuyJackpotMoney1 = curJackpotVal;
            mBuyJackpotMoney2 = curJackpotVal2;
            mBuyJackpotMoney3 = curJackpotVal3;

            m500Text.text = CoinFormatter.ConvertNumToShortNum(curJackpotVal, 1);
            m1000Text.text = CoinFormatter.ConvertNumToShortNum(curJackpotVal2, 1);
            m2000Text.text = CoinFormatter.ConvertNumToShortNum(curJackpotVal3, 1);

            if (curJackpotVal <= 0)
            {
                m500Button.gameObject.SetActive(false);
            }
            if (curJackpotVal2 <= 0)
            {
                m1000Button.gameObject.SetActive(false);
            }
            if (curJackpotVal3 <= 0)
            {
                m2000Button.gameObject.SetActive(false);
            }

        }

        private void Start()
        {
        }

        /// <summary>
        /// Clears marks and colours locally; it sends nothing to the server and leaves the linked
        /// panel alone.
        /// </summary>
        public void ResetChecks()
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);

            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }

        /// <summary>
        /// Same flow as On500ButtonClick, using the third amount and the third check mark.
        /// </summary>
        private void On2000ButtonClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));

            ClientProto.AccountBaseInfo selfInfo = LoginManager.GetInstance().GetAccountInfo();
            if (selfInfo != null)
            {
                long curMoney = selfInfo.coin;
                if (curMoney < mBuyJackpotMoney3)//余额必须大于选中的购买额度
                {
                    if (!m2000CheckImg.gameObject.activeSelf)
                    {
                        ShowHintText(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_0));//余额不足，请及时充值
                        return;
                    }
                }

                DoBuyOption(mBuyJackpotMoney3);
            }
        }
        /// <summary>
        /// Each enable adds the handler and listeners, and OnDisable removes them with the same
        /// arguments. Keeping this pairing stops listeners stacking up over repeated enable/disable
        /// cycles.
        /// </summary>
        private void OnEnable()
        {
            SocketManager.RegisterNamedHandler("5", 6, CmdReq);


            m500Button.onClick.AddListener(On500ButtonClick);
            m1000Button.onClick.AddListener(On1000ButtonClick);
            m2000Button.onClick.AddListener(On2000ButtonClick);
        }

        /// <summary>
        /// Drops the button and text references; the check images are not cleared here.
        /// </summary>
        private void OnDestroy()
        {
            m500Button = null;
            m1000Button = null;
            m2000Button = null;

            m500Text = null;
            m1000Text = null;
            m2000Text = null;
        }

        /// <summary>
        /// Same flow as On500ButtonClick, using the second amount and the second check mark.
        /// </summary>
        private void On1000ButtonClick()
        {
            SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));

            ClientProto.AccountBaseInfo selfInfo = LoginManager.GetInstance().GetAccountInfo();
            if (selfInfo != null)
            {
                long curMoney = selfInfo.coin;
                if (curMoney < mBuyJackpotMoney2)//余额必须大于选中的购买额度
                {
                    if (!m1000CheckImg.gameObject.activeSelf)
                    {
                        ShowHintText(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_0));//余额不足，请及时充值
                        return;
                    }
                }

                DoBuyOption(mBuyJackpotMoney2);
            }
        }

        /// <summary>
        /// Parses the envelope, then parses the JSON string in body.privatedata as the buy result;
        /// null data is ignored. On success, a jackpotVal of 0 gives the cancel hint and any other
        /// value gives the success hint formatted with that value, and the mark is updated. On
        /// failure, the formatted failure hint is shown and no marks change. Example: success with
        /// 1000 against amounts 500/1000/2000 checks the second option on both panels.
        /// </summary>
        private void CmdReq(JsonEnvelope data)
        {
            if (data != null)
            {
                string hintString = string.Empty;
                ClientProto.SC_CMD_GAME_MESSAGE gameMessageRsp = data.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
                DominoProto.SC_SUBS_BUY_JACKPOT buyResult = JsonUtility.FromJson<DominoProto.SC_SUBS_BUY_JACKPOT>(gameMessageRsp.body.privatedata);
                if (buyResult.result)
                {
                    if (buyResult.jackpotVal == 0)
                    {
                        hintString = LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_4); ;//取消额度成功
                    }
                    else
                    {
                        hintString = string.Format(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_1), buyResult.jackpotVal);//关注额度成功
                    }

                    // This is the only place the code moves a mark after a purchase, so the
                    // display follows the server's confirmation rather than the click.
                    SetSelectedJackpot(buyResult.jackpotVal);

                    if(mSyncAnotherBuyScript !=null)
                    {
                        mSyncAnotherBuyScript.SetSelectedJackpot(buyResult.jackpotVal);
                    }


                }
                else
                {
                    hintString = string.Format(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_2), buyResult.jackpotVal);//购买额度失败
                }

                ShowHintText(hintString);
            }
        }

        /// <summary>
        /// Every hint goes through GameManager.ShowErrorTips as the tip kind with an empty third
        /// argument.
        /// </summary>
        private void ShowHintText(string content)
        {
            GameManager.ShowErrorTips(content, GameManager.MessageBoxKind.enType_Tip, string.Empty);
        }

        #region 更新额度列表
        /// <summary>
        /// Performs the same storing, labelling and hiding as SetJackpotValues.
        /// </summary>
        public void ApplyJackpotValues(int firstOption, int secondOption, int thirdOption)
        {
            mBuyJackpotMoney1 = firstOption;
            mBuyJackpotMoney2 = secondOption;
            mBuyJackpotMoney3 = thirdOption;

            m500Text.text = CoinFormatter.ConvertNumToShortNum(firstOption, 1);
            m1000Text.text = CoinFormatter.ConvertNumToShortNum(secondOption, 1);
            m2000Text.text = CoinFormatter.ConvertNumToShortNum(thirdOption, 1);

            if (firstOption <= 0)
            {
                m500Button.gameObject.SetActive(false);
            }
            if (secondOption <= 0)
            {
                m1000Button.gameObject.SetActive(false);
            }
            if (thirdOption <= 0)
            {
                m2000Button.gameObject.SetActive(false);
            }

        }
        #endregion

        /// <summary>
        /// Wraps the amount as jackpotVal in JSON and sends it with the current game id from
        /// RootForPointGame; the answer comes back through CmdReq.
        /// </summary>
        private void DoBuyOption(int tag)
        {
            string dataJson = JsonUtility.ToJson(new DominoProto.CS_SUBS_BUY_JACKPOT { jackpotVal = tag });
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, RootForPointGame.Instance().mGameID, 6, dataJson);
        }

        /// <summary>
        /// Must mirror OnEnable with the same key, code and method so the handler is really
        /// removed.
        /// </summary>
        private void OnDisable()
        {
            SocketManager.ClearNamedHandler("5", 6, CmdReq);

            m500Button.onClick.RemoveListener(On500ButtonClick);
            m1000Button.onClick.RemoveListener(On1000ButtonClick);
            m2000Button.onClick.RemoveListener(On2000ButtonClick);
        }

    }
}
