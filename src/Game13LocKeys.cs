/// <summary>
/// Keys of the Sicbo (game 13) text table (FenbeNex.Language_SICBO); 0 is no key. A label may
/// carry the number (locID), so append new keys.
/// </summary>
public enum Game13LocKeys
{
    KEY_GAME13_TITLE = 1,
    KEY_GAME13_BOX_TITLE_LEAVE,
    KEY_GAME13_BOX_CONTENT_LEAVE,
    KEY_GAME13_PROMPT_CONFIRM_ERROR,
    KEY_GAME13_PROMPT_INPUT_ERROR,
    KEY_GAME13_PROMPT_CHIPS_NOTENOUGT,
    KEY_GAME13_PROMPT_BET_UNDO,
    KEY_GAME13_PROMPT_BET_SAME,
    KEY_GAME13_PROMPT_BET_CLEAR,
    KEY_GAME13_PROMPT_BET_2XBET
}
