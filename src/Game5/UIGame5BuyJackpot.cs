/*
 * Lets the player pick one of three jackpot buy-in amounts, checks the coin balance before sending
 * the choice to the game server, and shows the server's reply as a tip. Prices come from
 * SetJackpotMoney or SetJackpotPrices, which also label the buttons and hide any tier priced at
 * zero or less. OnEnable hooks up the button listeners and the socket handler for sub-command 6,
 * and OnDisable removes them, so clicks and replies only act while the component is enabled. A
 * successful reply moves the check mark to the matching tier here and on an optional linked
 * instance, keeping two panels in step.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;
using DominoProto;

namespace Game5
{
    public class UIGame5BuyJackpot : MonoBehaviour
    {
        [SerializeField]
        private UIGame5BuyJackpot         mSyncAnotherBuyScript;
        [SerializeField]
        private Button              m500Button = null;
        [SerializeField]
        private Button              m1000Button = null;
        [SerializeField]
        private Button              m2000Button = null;
        [SerializeField]
        private Image m500CheckImg = null;
        [SerializeField]
        private Image m1000CheckImg = null;
        [SerializeField]
        private Image m2000CheckImg = null;
        [SerializeField]
        private Text m500Text = null;
        [SerializeField]
        private Text m1000Text = null;
        [SerializeField]
        private Text m2000Text = null;
        /// <summary>
        /// Label tint; Init and ClearSelectionState reset all three labels to this white.
        /// </summary>
        private Color mUnChooseColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        private Color mChooseColor = new Color(1.0f, 214.0f / 255.0f, 25.0f / 255.0f, 1.0f);

        /// <summary>
        /// Tier prices matched to the 500, 1000 and 2000 widgets by position only, not by the
        /// numbers in the widget names; they stay zero until one of the price setters runs.
        /// </summary>
        private int mBuyJackpotMoney1 = 0;
        private int mBuyJackpotMoney2 = 0;
        private int mBuyJackpotMoney3 = 0;

        /// <summary>
        /// Shows the single check mark whose tier price equals jackpotMoney, or hides all three for
        /// zero or less; an amount matching no tier leaves the marks as they were. If two tiers
        /// share a price the earlier tier wins, e.g. prices 500, 500, 2000 and input 500 check only
        /// the first.
        /// </summary>
        public void ShowSelectedCheck(int jackpotMoney)
        {
            if (jackpotMoney <= 0)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if(jackpotMoney == mBuyJackpotMoney1)
            {
                m500CheckImg.gameObject.SetActive(true);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotMoney == mBuyJackpotMoney2)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(true);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotMoney == mBuyJackpotMoney3)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(true);
            }
        }

        private void __OnClickMBTN2()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            AccountBaseInfo userData = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
            if (userData != null)
            {
                long money = userData.coin;
                // A purchase is refused only when the balance is short and this tier is not
                // already checked, so a checked tier can be resent regardless of coins. Example:
                // coin 800, price 1000, unchecked gives the tip and no request; the same balance
                // with the mark shown sends 1000. With no account info nothing is sent and no tip
                // appears.
                if(money < mBuyJackpotMoney2 && m1000CheckImg.gameObject.activeSelf == false)
                {
                    __ShowTipsInfo(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                    return;
                }
                __SendBuyJackpotPrama(mBuyJackpotMoney2);
            }
        }

        /// <summary>
        /// Same flow as the second-tier handler, using the third price and its check mark.
        /// </summary>
        private void __OnClickMBTN3()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            AccountBaseInfo userData = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
            if (userData != null)
            {
                long money = userData.coin;
                if (money < mBuyJackpotMoney3 && m2000CheckImg.gameObject.activeSelf == false)
                {
                    __ShowTipsInfo(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                    return;
                }
                __SendBuyJackpotPrama(mBuyJackpotMoney3);
            }
        }

        void Start()
        {

        }

       /// <summary>
       /// Resets only the marks and label colors; prices and button visibility are kept.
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
        /// Unregisters with the same name and sub-id used in OnEnable and removes the same
        /// delegates, so repeated enable and disable cycles do not stack listeners or handlers.
        /// </summary>
        void OnDisable()
        {
            SocketManager.ClearNamedHandler("5", 6, new SocketManager.MessageHandler(__HandleBuyJackpotMsg));
            m500Button.onClick.RemoveListener(__OnClickMBTN1);
            m1000Button.onClick.RemoveListener(__OnClickMBTN2);
            m2000Button.onClick.RemoveListener(__OnClickMBTN3);
        }

        /// <summary>
        /// Stores the prices, writes each as a short number with one decimal place, and hides
        /// buttons for tiers at zero or below. Buttons are only ever hidden here: a later positive
        /// price does not show a button hidden earlier.
        /// </summary>
        public void SetJackpotMoney(int value1, int value2, int value3)
        {
            mBuyJackpotMoney1 = value1;
            mBuyJackpotMoney2 = value2;
            mBuyJackpotMoney3 = value3;
            m500Text.text = CoinFormatter.ConvertNumToShortNum(value1, 1);
            m1000Text.text = CoinFormatter.ConvertNumToShortNum(value2, 1);
            m2000Text.text = CoinFormatter.ConvertNumToShortNum(value3, 1);

            if(value1 <=0)
            {
                m500Button.gameObject.SetActive(false);
            }
            if (value2 <= 0)
            {
                m1000Button.gameObject.SetActive(false);
            }
            if (value3 <= 0)
            {
                m2000Button.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Wraps the amount in the buy request, serializes it with JsonUtility and sends it as a
        /// game message for the current game ID under sub-command 6, the id the reply handler is
        /// registered on.
        /// </summary>
        private void __SendBuyJackpotPrama(int jackpotVal)
        {
            string body = JsonUtility.ToJson(new CS_SUBS_BUY_JACKPOT() {jackpotVal = jackpotVal});
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, UIGame5Root.GetInstance().mGameID, 6, body);
        }

        /// <summary>
        /// If the tips page cannot be opened or lacks UITipsPage, the message is dropped without
        /// notice.
        /// </summary>
        private void __ShowTipsInfo(string content)
        {
            GameObject _objAck = PageManager.OpenPage(PageManager.TipsPagePath(), false);
            if (_objAck != null)
            {
                UITipsPage _tipsScript = _objAck.GetComponent<UITipsPage>();
                if (_tipsScript != null)
                {
                    _tipsScript.ShowTips(content, 1f);
                }
            }
        }

        private void __OnClickMBTN1()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_CLICK));
            AccountBaseInfo userData = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
            if (userData != null)
            {
                long money = userData.coin;
                // Same balance rule as the other tiers, applied to the first price and its mark.
                if (money < mBuyJackpotMoney1 && m500CheckImg.gameObject.activeSelf == false)
                {
                    __ShowTipsInfo(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_0));
                    return;
                }
                __SendBuyJackpotPrama(mBuyJackpotMoney1);
            }
        }

        /// <summary>
        /// Registration must mirror OnDisable exactly, since OnDisable removes these same handlers
        /// by name, id and method.
        /// </summary>
        void OnEnable()
        {
            SocketManager.RegisterNamedHandler("5", 6, new SocketManager.MessageHandler(__HandleBuyJackpotMsg));
            m500Button.onClick.AddListener(__OnClickMBTN1);
            m1000Button.onClick.AddListener(__OnClickMBTN2);
            m2000Button.onClick.AddListener(__OnClickMBTN3);
        }

        /// <summary>
        /// Parses the game message, then the buy reply from its privatedata JSON. On success a
        /// jackpotVal of 0 selects the fourth tip text and clears all marks; any other value
        /// formats the first tip with the amount and checks the matching tier on both panels. On
        /// failure the second tip is formatted with the amount and the marks stay unchanged. A tip
        /// is shown for every non-null reply.
        /// </summary>
        private void __HandleBuyJackpotMsg(JsonEnvelope data)
        {
            if (data != null)
            {
                string content = string.Empty;
                SC_CMD_GAME_MESSAGE recvCmd = data.Parse<SC_CMD_GAME_MESSAGE>();
                SC_SUBS_BUY_JACKPOT subsBuyMsg = JsonUtility.FromJson<SC_SUBS_BUY_JACKPOT>(recvCmd.body.privatedata);
                if (subsBuyMsg.result == true)
                {
                    if (subsBuyMsg.jackpotVal == 0)
                    {
                        content = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_4);
                    }
                    else
                    {
                        content = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_1), subsBuyMsg.jackpotVal);
                    }
                    ShowSelectedCheck(subsBuyMsg.jackpotVal);
                    if (mSyncAnotherBuyScript != null)
                    {
                        mSyncAnotherBuyScript.ShowSelectedCheck(subsBuyMsg.jackpotVal);
                    }
                }
                else
                {
                    content = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_2), subsBuyMsg.jackpotVal);
                }
                __ShowTipsInfo(content);
            }
        }

        /// <summary>
        /// Resets marks and label colors exactly as Init does; prices and buttons stay.
        /// </summary>
        public void ClearSelectionState()
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }

        /// <summary>
        /// Same storage, labels and hide-only button rule as SetJackpotMoney.
        /// </summary>
        public void SetJackpotPrices(int value1, int value2, int value3)
        {
            mBuyJackpotMoney1 = value1;
            mBuyJackpotMoney2 = value2;
            mBuyJackpotMoney3 = value3;
            m500Text.text = CoinFormatter.ConvertNumToShortNum(value1, 1);
            m1000Text.text = CoinFormatter.ConvertNumToShortNum(value2, 1);
            m2000Text.text = CoinFormatter.ConvertNumToShortNum(value3, 1);

            if (value1 <= 0)
            {
                m500Button.gameObject.SetActive(false);
            }
            if (value2 <= 0)
            {
                m1000Button.gameObject.SetActive(false);
            }
            if (value3 <= 0)
            {
                m2000Button.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same matching rules as ShowSelectedCheck: zero or less clears all marks, and an
        /// unmatched amount changes nothing.
        /// </summary>
        public void UpdateSelectedCheck(int jackpotMoney)
        {
            if (jackpotMoney <= 0)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotMoney == mBuyJackpotMoney1)
            {
                m500CheckImg.gameObject.SetActive(true);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotMoney == mBuyJackpotMoney2)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(true);
                m2000CheckImg.gameObject.SetActive(false);
            }
            else if (jackpotMoney == mBuyJackpotMoney3)
            {
                m500CheckImg.gameObject.SetActive(false);
                m1000CheckImg.gameObject.SetActive(false);
                m2000CheckImg.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Drops the button and label references; check images and prices are left as they are.
        /// </summary>
        void OnDestroy()
        {
            m500Button = null;
            m1000Button = null;
            m2000Button = null;
            m500Text = null;
            m1000Text = null;
            m2000Text = null;
        }
    }
}
