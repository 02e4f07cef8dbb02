/// <summary>
/// Sound keys of Super Dragon Deluxe (game 20); LocManager names each sound after its key.
/// Zero means no sound; append new cues after the last value.
/// </summary>
public enum SE
{
    SDDELUXE_CLICK = 1,
    SDDELUXE_CLICK_SPIN
}
