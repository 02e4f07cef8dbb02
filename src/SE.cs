/// <summary>
/// Sound keys of the Super Dragon Deluxe (game 20) sound table (FenbeNex.Sound_SDDeluxe, mSoundID).
/// Zero means no sound; append new cues after the last value.
/// </summary>
public enum SE
{
    SDDELUXE_CLICK = 1,
    SDDELUXE_CLICK_SPIN
}
