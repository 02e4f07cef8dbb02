/// <summary>
/// Sound keys of the lottery (game 40) sound table (FenbeNex.Sound_Lottery, mSoundID).
/// Zero means no sound; append new cues after the last value.
/// </summary>
public enum SoundIds3
{
    Lottery_CLICK = 1,
    Lottery_LOST_BG
}
