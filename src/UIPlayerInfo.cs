/*
 * Shows the logged-in account's name, balance and head icon, reading them from the login manager's
 * account info. Start fills all three once, and while the component is enabled the head-icon and
 * balance events refresh them. OnEnable adds those event handlers and the head-button click, and
 * OnDisable removes them. The balance is divided by 100 before display when CurId is 6. Clicking
 * the head opens the profile page and tells it to show the profile.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIPlayerInfo : MonoBehaviour
{
    [SerializeField]
    private Button mHeadButton;
    [SerializeField]
    private Image mHeadImage;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mChipsText;

	[SerializeField]
    int CurId = 0; //0 房卡,金币场显示金豆；6乐豆场（百人牛牛，拼三张）显示乐豆

    void OnHeadButtonClick()
    {
        Debug.Log("弹出用户详情");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.COIN_DEPOSIT);
        // ShowProfile runs only when OpenPage returns an object that has a UIProfilePage
        // component; otherwise the click just plays the sound.
        GameObject ins= PageManager.OpenPage(PageManager.ProfilePageAltPath(),false);
        if(ins != null)
        {
            UIProfilePage page = ins.GetComponent<UIProfilePage>();
            if(page != null)
            {
                page.ShowProfile();
            }
        }

    }
    void OnDestroy()
    {
        // OnDisable runs before OnDestroy for an enabled object, so the click listener is already
        // removed before these references are cleared.
        mHeadButton = null;
	    mHeadImage = null;
	    mNameText = null;
	    mChipsText = null;
    }
    /// <summary>
    /// Ignores eventId and param and re-reads the balance from the login manager; integer division
    /// truncates, so with CurId 6 a coin of 12345 shows as 123.
    /// </summary>
    void OnCoinChanged(int eventId, object param)
    {
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        if (accountBaseInfo != null)
        {
            long coin = accountBaseInfo.coin;
            if (CurId == 6) coin /= 100;
            mChipsText.text = CoinFormatter.MoneyMinus(coin);
        }
    }
    void OnDisable()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            // If this lookup returns null, nothing is removed; OnEnable uses GetInstance instead.
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GameEventType.HandHeadIconChanged, new GlobalEventHandler(OnAccountInfoChanged));
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(GameEventType.ASK_QUERY_BALANCE, new GlobalEventHandler(OnCoinChanged));

        }
        // Pairs with AddListener in OnEnable, so each enable and disable cycle leaves one click
        // handler.
        mHeadButton.onClick.RemoveListener(OnHeadButtonClick);
    }
    #region
    void Start()
    {
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        if (accountBaseInfo != null)
        {
            string name = accountBaseInfo.name;
            mNameText.text = name;
            long coin = accountBaseInfo.coin;
            if (CurId == 6) coin /= 100;
            mChipsText.text = CoinFormatter.MoneyMinus(coin);
            int result = 0;
            string str = accountBaseInfo.icon;
            // A null or empty icon falls back to 0; any other text goes to int.Parse, which throws
            // on non-numeric input, and "3" passes 3 to GetHeadSpriteAlt.
            if (str == null || (str != null && str.Length == 0))
            {
                result = 0;
            }
            else
            {
                result = int.Parse(str);
            }
            Sprite headSprite = PageManager.GetHeadSpriteAlt(result);
            // A null sprite leaves the current image as it is.
            if (headSprite != null)
            {
                mHeadImage.sprite = headSprite;
            }
        }
    }
    #endregion

    #region
    /// <summary>
    /// With no account info, result stays 0, so the sprite for 0 is still applied while the name is
    /// left unchanged.
    /// </summary>
    void OnAccountInfoChanged(int eventId, object param)
    {
        int result = 0;
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        if (accountBaseInfo != null)
        {
            string str = accountBaseInfo.icon;
            if (str == null || (str != null && str.Length == 0))
            {
                result = 0;
            }
            else
            {
                result = int.Parse(str);
            }
        }
        Sprite sprite2 = PageManager.GetHeadSpriteAlt(result);
        if( sprite2 != null && mHeadImage != null )
        {
            mHeadImage.sprite = sprite2;
        }
        if (accountBaseInfo != null)
        {
            mNameText.text = accountBaseInfo.name;
        }
    }
    #endregion

    #region
    /// <summary>
    /// Unity calls OnEnable before the first Start, so Start sets the initial values and these
    /// handlers apply later changes.
    /// </summary>
    void OnEnable()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GameEventType.HandHeadIconChanged, new GlobalEventHandler(OnAccountInfoChanged));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(GameEventType.ASK_QUERY_BALANCE, new GlobalEventHandler(OnCoinChanged));
        mHeadButton.onClick.AddListener(OnHeadButtonClick);
    }
    #endregion

}
