using UnityEngine;

/// <summary>
/// The bank page that holds a landscape and a portrait layout (Prefabs/Special/BankPageVertical,
/// used when LoginManager.IsBankRequireRule is set); it works as UIBankPage and shows one of its
/// two layouts.
/// </summary>
public class UIBankPageForVertical : UIBankPage
{
    [SerializeField]
    private GameObject mHorizontalRoot;
    [SerializeField]
    private GameObject mVerticalRoot;

    /// <summary>
    /// Every caller opens the landscape layout (isVertical false), some by leaving it out.
    /// </summary>
    public void OpenBankPage(bool needShowOption, bool isLobby, string tbcode, bool isVertical = false)
    {
        mHorizontalRoot.SetActive(!isVertical);
        mVerticalRoot.SetActive(isVertical);
        base.OpenBankPage(needShowOption, isLobby, tbcode);
    }
}
