/*
 * A panel offers three jackpot buy-in amounts, each with a button, a check image and a label.
 * SetJackpotAmounts stores the amounts, writes their short labels and hides any button whose
 * amount is not positive. A click checks the player's coins and sends a JSON buy request for that
 * amount. The reply arrives through the "4", 6 handler, which is registered only while the panel
 * is enabled. The reply handler shows a tip and marks the returned amount on this panel and on an
 * optional linked panel.
 */
using ClientProto;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

public class UIGame4BuyJackpot : MonoBehaviour
{
    #region Unity lifecycle
    /// <summary>
    /// Label color for amounts that are not chosen; mChooseColor colors the chosen amount's label.
    /// </summary>
    private Color mUnChooseColor = new Color(1, 1, 1, 1);
    private Color mChooseColor = new Color(1.0F,0.8392157F,0.09803922F,1);

    /// <summary>
    /// Matches cash against the three stored amounts in order, so if two amounts are equal the
    /// first one wins. Example: with amounts 500/1000/2000 and cash 1000, only the second check
    /// shows and only the second button gets the selected sprite. A positive cash that matches no
    /// amount leaves the visuals as they were.
    /// </summary>
    public void ShowSelectedJackpot(int cash)
    {
        // Zero or negative cash clears everything, even if a stored amount is also zero, because
        // this branch is tested first.
        if (cash <= 0)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if (cash == mBuyJackpotMoney1)
        {
            m500CheckImg.gameObject.SetActive(true);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if (cash == mBuyJackpotMoney2)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(true);
            m2000CheckImg.gameObject.SetActive(false);
        }
        else if (cash == mBuyJackpotMoney3)
        {
            m500CheckImg.gameObject.SetActive(false);
            m1000CheckImg.gameObject.SetActive(false);
            m2000CheckImg.gameObject.SetActive(true);
        }

        // Same matching as above, applied to button sprites and label colors.
        if (cash <= 0)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if (cash == mBuyJackpotMoney1)
        {
            m500Button.GetComponent<Image>().sprite = mSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m500Text.color = mChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if (cash == mBuyJackpotMoney2)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m500Text.color = mUnChooseColor;
            m1000Text.color = mChooseColor;
            m2000Text.color = mUnChooseColor;
        }
        else if (cash == mBuyJackpotMoney3)
        {
            m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
            m2000Button.GetComponent<Image>().sprite = mSelectedSprite;
            m500Text.color = mUnChooseColor;
            m1000Text.color = mUnChooseColor;
            m2000Text.color = mChooseColor;
        }
    }


    #region life
    private void Start()
    {

    }

    /// <summary>
    /// The click listeners added here are removed in OnDisable, so each enable adds exactly one
    /// set. Buy replies are handled only while the panel is active.
    /// </summary>
    private void OnEnable()
    {
        //添加网络协议
        SocketManager.RegisterNamedHandler("4", 6, new SocketManager.MessageHandler(OnBuyJackPotMessage));
        m500Button.onClick.AddListener(On500ButtonClick);
        m1000Button.onClick.AddListener(On1000ButtonClick);
        m2000Button.onClick.AddListener(On2000ButtonClick);
    }

    /// <summary>
    /// RemoveListener finds the listener by delegate equality (same target and method), so the
    /// method group removes the one added in OnEnable.
    /// </summary>
    private void OnDisable()
    {
        //网络事件解绑
        SocketManager.ClearNamedHandler("4", 6, new SocketManager.MessageHandler(OnBuyJackPotMessage));
        m500Button.onClick.RemoveListener(On500ButtonClick);
        m1000Button.onClick.RemoveListener(On1000ButtonClick);
        m2000Button.onClick.RemoveListener(On2000ButtonClick);
    }

    private void OnDestroy()
    {
        m500Button = null;
        m1000Button = null;
        m2000Button = null;
        m500Text = null;
        m1000Text = null;
        m2000Text = null;
        mSelectedSprite = null;
        mUnSelectedSprite = null;
    }
    #endregion

    /// <summary>
    /// Puts every option in the unselected state; gives the same visuals as ShowSelectedJackpot(0).
    /// </summary>
    public void Init()
    {
        m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m500CheckImg.gameObject.SetActive(false);
        m1000CheckImg.gameObject.SetActive(false);
        m2000CheckImg.gameObject.SetActive(false);

        m500Text.color = mUnChooseColor;
        m1000Text.color = mUnChooseColor;
        m2000Text.color = mUnChooseColor;
    }

    /// <summary>
    /// Identical to Init; it clears the check images, sprites and label colors.
    /// </summary>
    public void ResetSelection()
    {
        m500Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m1000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m2000Button.GetComponent<Image>().sprite = mUnSelectedSprite;
        m500CheckImg.gameObject.SetActive(false);
        m1000CheckImg.gameObject.SetActive(false);
        m2000CheckImg.gameObject.SetActive(false);

        m500Text.color = mUnChooseColor;
        m1000Text.color = mUnChooseColor;
        m2000Text.color = mUnChooseColor;
    }

    #endregion

    #region UI event
    /// <summary>
    /// The sound plays before any checks, so it also plays when the request is refused or no
    /// account info is available. If GetAccountInfo returns null, nothing is sent and no tip is
    /// shown.
    /// </summary>
    private void On500ButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        //查询钱够不够
        AccountBaseInfo playerInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        if (playerInfo != null)
        {
            long playerCoin = playerInfo.coin;
            // Low coins block the request only when this amount is not already checked. Example:
            // 300 coins and an unchecked 500 option shows the tip, but a checked 500 option still
            // sends.
            if (playerCoin < mBuyJackpotMoney1 && !m500CheckImg.gameObject.activeSelf)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_0));
                return;
            }
            SendMessageByCash(mBuyJackpotMoney1);
        }
    }
    /// <summary>
    /// Same flow as On500ButtonClick, for the second amount and its check image.
    /// </summary>
    private void On1000ButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        //查询钱够不够
        AccountBaseInfo playerInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        if (playerInfo != null)
        {
            long playerCoin = playerInfo.coin;
            if (playerCoin < mBuyJackpotMoney2 && !m1000CheckImg.gameObject.activeSelf)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_0));
                return;
            }
            SendMessageByCash(mBuyJackpotMoney2);
        }
    }
    /// <summary>
    /// Same flow as On500ButtonClick, for the third amount and its check image.
    /// </summary>
    private void On2000ButtonClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        //查询钱够不够
        AccountBaseInfo playerInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        if (playerInfo != null)
        {
            long playerCoin = playerInfo.coin;
            if (playerCoin < mBuyJackpotMoney3 && !m2000CheckImg.gameObject.activeSelf)
            {
                ShowTip(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_0));
                return;
            }
            SendMessageByCash(mBuyJackpotMoney3);
        }
    }
    #endregion
    /// <summary>
    /// These stay zero until SetJackpotAmounts is called. ShowSelectedJackpot compares against
    /// them, and the click handlers send them as the request value.
    /// </summary>
    private int mBuyJackpotMoney1;
    private int mBuyJackpotMoney2;
    private int mBuyJackpotMoney3;
    /// <summary>
    /// Labels are formatted with ConvertNumToShortNum using 1 as its second argument. Buttons are
    /// only ever hidden here, never shown again, so a button hidden by a zero amount stays hidden
    /// after later calls with positive amounts.
    /// </summary>
    public void SetJackpotAmounts(int Jackpot1, int Jackpot2, int Jackpot3)
    {
        mBuyJackpotMoney1 = Jackpot1;
        mBuyJackpotMoney2 = Jackpot2;
        mBuyJackpotMoney3 = Jackpot3;

        m500Text.text = CoinFormatter.ConvertNumToShortNum(Jackpot1, 1);
        m1000Text.text = CoinFormatter.ConvertNumToShortNum(Jackpot2, 1);
        m2000Text.text = CoinFormatter.ConvertNumToShortNum(Jackpot3, 1);
        if (Jackpot1 <= 0)
        {
            m500Button.gameObject.SetActive(false);
        }
        if (Jackpot2 <= 0)
        {
            m1000Button.gameObject.SetActive(false);
        }
        if (Jackpot3 <= 0)
        {
            m2000Button.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Forwards unchanged to SetJackpotAmounts.
    /// </summary>
    public void ApplyJackpotAmounts(int Jackpot1, int Jackpot2, int Jackpot3)
    {
        SetJackpotAmounts(Jackpot1, Jackpot2, Jackpot3);
    }

    /// <summary>
    /// Opens the tips page through PageManager and shows the text with 1f as the second argument.
    /// If the page or its UITipsPage component is missing, nothing is shown.
    /// </summary>
    private void ShowTip(string tip)
    {
        var g = PageManager.OpenPage(PageManager.TipsPagePath(), false);
        if (g != null)
        {
            var com = g.GetComponent<UITipsPage>();
            if (com != null)
            {
                com.ShowTips(tip, 1f);
            }
        }
    }

    
    #region Private Property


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

    [SerializeField]
    private Sprite mSelectedSprite;

    [SerializeField]
    private Sprite mUnSelectedSprite;

    /// <summary>
    /// Optional second instance of this panel that receives the same RefreshSelection value after a
    /// successful reply, so both stay in step.
    /// </summary>
    [SerializeField]
    private UIGame4BuyJackpot mSyncAnotherBuyScript;
    #endregion



    #region Message 监听

    public void RefreshSelection(int money)
    {
        ShowSelectedJackpot(money);
    }

    /// <summary>
    /// The envelope is parsed into SC_CMD_GAME_MESSAGE. Its body.privatedata field holds a second
    /// JSON string, which is read into SC_SUBS_BUY_JACKPOT. A tip is shown for every non-null
    /// message.
    /// </summary>
    private void OnBuyJackPotMessage(JsonEnvelope msg)
    {
        if (msg != null)
        {
            string tip = string.Empty;
            var msgBody = msg.Parse<SC_CMD_GAME_MESSAGE>();
            var cmdBody = UnityEngine.JsonUtility.FromJson<SC_SUBS_BUY_JACKPOT>(msgBody.body.privatedata);
            if (cmdBody.result)
            {
                // A successful reply with jackpotVal 0 uses the TIPS_4 text. The RefreshSelection
                // call below then clears every selection through the cash-not-positive branch.
                if (cmdBody.jackpotVal == 0)
                {
                    tip = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_4);
                }
                else
                {
                    tip = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_1), cmdBody.jackpotVal);
                }
                // The selection follows the server's jackpotVal, not the clicked amount, because
                // clicks never change the visuals directly.
                RefreshSelection(cmdBody.jackpotVal);
                if (mSyncAnotherBuyScript != null)
                {
                    mSyncAnotherBuyScript.RefreshSelection(cmdBody.jackpotVal);
                }
            }
            else
            {
                // On failure the selection is left untouched and the TIPS_2 text is formatted with
                // the returned value.
                tip = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_2), cmdBody.jackpotVal);
            }

            ShowTip(tip);
        }
    }
    #endregion

    /// <summary>
    /// Wraps cash in CS_SUBS_BUY_JACKPOT, serializes it with JsonUtility and sends it under
    /// CMD_GAME_MESSAGE with "4", 6, the same pair OnEnable listens on. The visuals change only
    /// when the reply comes back.
    /// </summary>
    private void SendMessageByCash(int cash)
    {
        var jackPotRequest = new CS_SUBS_BUY_JACKPOT
        {
            jackpotVal = cash
        };
        var jackPotRet = UnityEngine.JsonUtility.ToJson(jackPotRequest);
        PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "4", 6, jackPotRet);
    }

}
