/// <summary>
/// The slot games' bank page on the live app (opened from PageManager.BankPageGartaroPath() by
/// GameTiming); it works as UIBankPage.
/// </summary>
public class UIBankWlunixPage : UIBankPage
{
}
