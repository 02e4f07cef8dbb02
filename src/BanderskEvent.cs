/// <summary>
/// Names eight integer event codes, 0 through 7; zero means none.
/// </summary>
public enum BanderskEvent
{
    BANDERSK_NONE = 0,
    BANDERSK_BG = 1,
    BANDERSK_UICLOSE = 2,
    BANDERSK_UICLICK = 3,
    BANDERSK_TIME = 4,
    BANDERSK_PLAYRSELF = 5,
    BANDERSK_WIN = 6,
    BANDERSK_START = 7,
}
