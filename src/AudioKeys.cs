/// <summary>
/// Sound keys of the Five Dragon (game 17) sound table (FenbeNex.Sound_FiveDragon, mSoundID).
/// Zero means no sound; append new cues after the last value.
/// </summary>
public enum AudioKeys
{
    FIVEDRAGON_BG_DRAGON = 1,
    FIVEDRAGON_BG_CHOOSEDRAGON,
    FIVEDRAGON_BG_FREEGAME,
    FIVEDRAGON_BG_GAMBLE,
    FIVEDRAGON_CLICK_SPIN,
    FIVEDRAGON_CREDIT_CHANGE,
    FIVEDRAGON_CREDIT_WIN,
    FIVEDRAGON_GAMBLE_WIN,
    FIVEDRAGON_COINS_RAINING,
    FIVEDRAGON_WIN_REDBAG_FREEGAME
}
