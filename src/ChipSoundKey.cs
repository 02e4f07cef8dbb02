/// <summary>
/// Sound keys of the Sicbo (game 13) sound table (FenbeNex.Sound_SICBO, mSoundID).
/// Zero means no sound; append new cues after the last value.
/// The cues follow the order of PrisalixEvent, whose table has the same set.
/// </summary>
public enum ChipSoundKey
{
    SICBO_BG = 1,
    SICBO_TICK,
    SICBO_WIN_LUCK,
    SICBO_CLICK,
    SICBO_CHIPS,
    SICBO_CHIPS_ADD,
    SICBO_WIN
}
