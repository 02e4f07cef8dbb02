/// <summary>
/// Sound keys of the roulette (game 7) sound table (FenbeNex.Sound_Roulette, mSoundID).
/// Zero means no sound; append new cues after the last value.
/// </summary>
public enum RouletteSoundKey
{
    ROULETTE_STARTDEALING = 1,
    ROULETTE_BETCONFIRM,
    ROULETTE_PLACEYOURBETS,
    ROULETTE_NOMOREBET,
    ROULETTE_CLICK2
}
