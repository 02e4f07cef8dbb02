/// <summary>
/// Sound keys of the Domino (game 5) sound table (FenbeNex.DominoSound, mSoundID).
/// Zero means no sound; append new cues after the last value.
/// </summary>
public enum SoundIds2
{
    DOMINO_NONE = 0,
    DOMINO_BACKGROUND = 1,
    DOMINO_GAME_IN,
    DOMINO_GAME_START,
    DOMINO_CLICK,
    DOMINO_CLOSE,
    DOMINO_PLAYER_SIT,
    DOMINO_SEND_CARD,
    DOMINO_THROW_CARD,
    DOMINO_FLIPPING_CARDS,
    DOMINO_PEEP_CARD,
    DOMINO_TRUN_ON,
    DOMINO_TIME_OUT,
    DOMINO_CHECK,
    DOMINO_FOLD,
    DOMINO_ADD_CHIPS,
    DOMINO_ALL_IN,
    DOMINO_DRAGE_CHIPS,
    DOMINO_GET_CHIPS,
    DOMINO_WIN,
    DOMINO_BIG_WIN,
    DOMINO_JACKPOT,
    DOMINO_BI_SERIES,
    DOMINO_SMALL_SERIES,
    DOMINO_TWIN_SERIES,
    DOMINO_SIX_GOD
}
