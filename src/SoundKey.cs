/// <summary>
/// Sound keys of the TelriVex (game 18) sound table (FenbeNex.Sound_TelriVex, mSoundID).
/// Zero means no sound; append new cues after the last value.
/// </summary>
public enum SoundKey
{
    TELRIVEX_CLICK = 1,
    TELRIVEX_CLICK_SPIN,
    TELRIVEX_BET_CHANGE,
    TELRIVEX_BET_WIN
}
