using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buy-in popup of the card tables (PageManager.TakeCoinPageAltPath()): the player chooses how
/// many coins to take to the table, between the table's minimum and what his balance and the
/// table's maximum allow, with the min and max buttons or the number keypad. Confirming either
/// takes the coins to a seat (takeType 1) or adds them to the chips on the table (takeType 2).
/// </summary>
public class UITakeCoinPage : MonoBehaviour
{
    public const int TAKE_TYPE_SITDOWN = 1;
    public const int TAKE_TYPE_ADD_CHIPS = 2;

    [SerializeField]
    private Button mOkButton;
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Button mMinButton;
    [SerializeField]
    private Button mMaxButton;
    [SerializeField]
    private Button mInputButton;
    [SerializeField]
    private Text mMinText;
    [SerializeField]
    private Text mMaxText;
    [SerializeField]
    private Text mCoinText;
    [SerializeField]
    private Text mTakeText;
    [SerializeField]
    private UITakeCoinInputNumPage mInputNumPage;

    private long mCoin;
    private long mMinGold;
    private long mMaxGold;
    private long mCurJetton;
    private long mTakeCoin;
    private string mGameID = string.Empty;
    private string mRoomID = string.Empty;
    private int mTakeType = TAKE_TYPE_SITDOWN;

    /// <summary>
    /// coin is the player's balance, minGold/maxGold the table's buy-in range, curJetton the chips
    /// he already has on the table (0 when sitting down).
    /// </summary>
    public void ShowTakeCoinInfo(long coin, long minGold, long maxGold, string gameId, string roomId, int takeType, int chairId, bool isSitDown, long curJetton)
    {
        mCoin = coin;
        mMinGold = minGold;
        mMaxGold = maxGold;
        mGameID = gameId;
        mRoomID = roomId;
        mTakeType = takeType;
        mCurJetton = curJetton;
        gameObject.SetActive(true);
        mInputNumPage.gameObject.SetActive(false);
        mCoinText.text = CoinFormatter.MoneyMinus(mCoin);
        mMinText.text = CoinFormatter.MoneyMinus(GetLowest());
        mMaxText.text = CoinFormatter.MoneyMinus(GetHighest());
        SetTakeCoin(GetLowest());
    }

    /// <summary>
    /// The most that can be taken: what the balance holds, and no more than brings the chips on
    /// the table to the table's maximum.
    /// </summary>
    private long GetHighest()
    {
        long highest = System.Math.Min(mCoin, mMaxGold - mCurJetton);
        return highest > 0 ? highest : 0;
    }

    /// <summary>
    /// The least: what brings the chips on the table to the table's minimum, at most the highest.
    /// </summary>
    private long GetLowest()
    {
        long lowest = System.Math.Max(mMinGold - mCurJetton, 0);
        return System.Math.Min(lowest, GetHighest());
    }

    private void SetTakeCoin(long value)
    {
        mTakeCoin = System.Math.Max(GetLowest(), System.Math.Min(value, GetHighest()));
        mTakeText.text = CoinFormatter.MoneyMinus(mTakeCoin);
    }

    private void Awake()
    {
        mInputNumPage.Init();
        mInputNumPage.onInputOk = SetTakeCoin;
    }

    private void OnEnable()
    {
        mOkButton.onClick.AddListener(OnOkClick);
        mCloseButton.onClick.AddListener(OnCloseClick);
        mMinButton.onClick.AddListener(OnMinClick);
        mMaxButton.onClick.AddListener(OnMaxClick);
        mInputButton.onClick.AddListener(OnInputClick);
    }

    private void OnDisable()
    {
        mOkButton.onClick.RemoveListener(OnOkClick);
        mCloseButton.onClick.RemoveListener(OnCloseClick);
        mMinButton.onClick.RemoveListener(OnMinClick);
        mMaxButton.onClick.RemoveListener(OnMaxClick);
        mInputButton.onClick.RemoveListener(OnInputClick);
    }

    private void OnMinClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        SetTakeCoin(GetLowest());
    }

    private void OnMaxClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        SetTakeCoin(GetHighest());
    }

    private void OnInputClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        mInputNumPage.ResetInput();
        mInputNumPage.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sitting down enters the room with the coins taken (the room enter request carries them);
    /// adding chips sends the game's add-chips message. Nothing goes out when no coin can be taken.
    /// </summary>
    private void OnOkClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        if (mTakeCoin <= 0)
        {
            return;
        }
        if (mTakeType == TAKE_TYPE_ADD_CHIPS)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().SendAddChips(mGameID, mTakeCoin);
        }
        else
        {
            LMMonoSingleton<LobbyManager>.GetInstance().EnterRoom(mGameID, mRoomID, mTakeCoin);
        }
        PageManager.ClosePopupByKey(PageManager.TakeCoinPageAltPath());
    }

    private void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.BACK);
        PageManager.ClosePopupByKey(PageManager.TakeCoinPageAltPath());
    }
}
