/// <summary>
/// The client's language, as UIDropDown.GetCurrentLanguage picks it from the saved code ("EN",
/// "TH", "IN") and as the login, register and language-choose requests send it (as its number).
/// The order is the order of the languages in the text tables: English, Thai, Indonesian.
/// </summary>
public enum eConfigLanguage
{
    enLanguage_EN,
    enLanguage_TH,
    enLanguage_IN,
}
