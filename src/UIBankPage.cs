using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cashier (bank) popup that the lobby, the game screens and the lottery open through
/// PageManager.StorePagePath(): it shows the player's coins and the bank options and closes
/// itself. The other bank skins (UIBankGartaroPage, UIBankWlunixPage, UIBankPageForVertical) are
/// this page with their own prefabs.
/// </summary>
public class UIBankPage : MonoBehaviour
{
    [SerializeField]
    protected Button mCloseButton;
    [SerializeField]
    protected Text mCoinText;
    /// <summary>
    /// The purchase options; shown only when the opener asks for them.
    /// </summary>
    [SerializeField]
    protected GameObject mOptionRoot;

    public void OpenBankPage(bool needShowOption, bool isLobby, string tbcode)
    {
        gameObject.SetActive(true);
        mOptionRoot.SetActive(needShowOption);
        RefreshCoin();
    }

    protected virtual void OnEnable()
    {
        mCloseButton.onClick.AddListener(OnCloseClick);
        // Coins change while the page is open (deposits, game results): event 18 as in the header.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(18, OnCoinChanged);
    }

    protected virtual void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(OnCloseClick);
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(18, OnCoinChanged);
        }
    }

    private void OnCoinChanged(int eventId, object param)
    {
        RefreshCoin();
    }

    protected void RefreshCoin()
    {
        ClientProto.AccountBaseInfo info = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
        mCoinText.text = info != null ? CoinFormatter.MoneyMinus(info.coin) : string.Empty;
    }

    protected void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundIds4.ClosePage);
        // The popup carries its prefab's name, whichever of the bank prefabs it came from.
        PageManager.ClosePopupByKey(gameObject.name);
    }
}
