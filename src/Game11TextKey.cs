/// <summary>
/// Keys of the Bandar Sakong (game 11) text table (FenbeNex.Language_BanderSK); 0 is no key.
/// </summary>
public enum Game11TextKey
{
    Key_GAME11BDSK_RULE_TITLE1 = 1,
    Key_GAME11BDSK_RULE_TITLE2,
    Key_GAME11BDSK_RULE_TITLE3,
    Key_GAME11BDSK_RULE_TITLE4
}
