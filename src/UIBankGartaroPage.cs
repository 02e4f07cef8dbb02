/// <summary>
/// The bank page of the live app on phones (PageManager.BankPageGartaroPath()); it works as
/// UIBankPage.
/// </summary>
public class UIBankGartaroPage : UIBankPage
{
}
