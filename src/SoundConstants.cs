/*
 * Declares three enums of identifiers with implicit integer values and no logic.
 */
using UnityEngine;

/// <summary>
/// Values run from SevenPoker_NONE at 0 to SevenPoker_JIPPY_LOOP at 25, so inserting a member
/// shifts every later value.
/// </summary>
public enum SoundKeys
{
    SevenPoker_NONE,
    SevenPoker_BG,
    SevenPoker_GAME_IN,
    SevenPoker_GAME_OUT,
    SevenPoker_GAME_START,
    SevenPoker_GAME_TIMER,
    SevenPoker_CLOSE,
    SevenPoker_CLICK,
    SevenPoker_CARD_DEALER,
    SevenPoker_CARD_FLIPPING,
    SevenPoker_GAME_FOLD,
    SevenPoker_GAME_BET,
    SevenPoker_GAME_WIN,
    SevenPoker_GAME_WIN_BIG,
    SevenPoker_GAME_LOSE,
    SevenPoker_CHIPS_REDEEM,
    SevenPoker_CHIPS_TAKEOUT,
    SevenPoker_CHIPS_FLY,
    SevenPoker_CHIPS_MOVETO_TABLE,
    SevenPoker_FUL_GOLD,
    SevenPoker_CARDTYPE_ROYALFLUSH,
    SevenPoker_CARDTYPE_5OFKIND,
    SevenPoker_CARDTYPE_4OFKIND,
    SevenPoker_CARDTYPE_STRAIGHTFLUSH,
    SevenPoker_JIPPY_WIN,
    SevenPoker_JIPPY_LOOP,
}
/// <summary>
/// NONE comes first, so it is the default value 0.
/// </summary>
public enum SoundIds
{
    BANDERADuQ_NONE,
    BANDERADuQ_BG,
    BANDERADuQ_UICLOSE,
    BANDERADuQ_UICLICK,
    BANDERADuQ_TIME,
    BANDERADuQ_PLAYRSELF,
    BANDERADuQ_WIN,
    BANDERADuQ_START,
    BANDERADuQ_SEE,
    BANDERADuQ_LOST,
}
/// <summary>
/// The first eight members of SoundIds have the same suffixes in the same order, so matching pairs
/// share the values 0 to 7.
/// </summary>
public enum BasicEventKind
{
    BANDERDADU_NONE,
    BANDERDADU_BG,
    BANDERDADU_UICLOSE,
    BANDERDADU_UICLICK,
    BANDERDADU_TIME,
    BANDERDADU_PLAYRSELF,
    BANDERDADU_WIN,
    BANDERDADU_START,
}
