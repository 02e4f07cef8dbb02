/// <summary>
/// Names nine integer event codes, 0 through 8; zero means none.
/// </summary>
public enum PrisalixEvent
{
    PRISALIX_NONE = 0,
    PRISALIX_BG = 1,
    PRISALIX_TICK = 2,
    PRISALIX_WIN_LUCK = 3,
    PRISALIX_CLICK = 4,
    PRISALIX_CHIPS = 5,
    PRISALIX_CHIPS_ADD = 6,
    PRISALIX_WIN = 7,
    PRISALIX_CHIPS_ANIME = 8,
}
