/// <summary>
/// Names twelve integer event codes, 0 through 11; SUPERDRAGON_NONE is zero, the value any
/// uninitialized field of this type holds.
/// </summary>
public enum SuperDragonEvent
{
    SUPERDRAGON_NONE = 0,
    SUPERDRAGON_BGINGAME = 1,
    SUPERDRAGON_BGINLOBBY = 2,
    SUPERDRAGON_CLICK = 3,
    SUPERDRAGON_BETCHANGE = 4,
    SUPERDRAGON_WINCHANGE = 5,
    SUPERDRAGON_SPINCLICK = 6,
    SUPERDRAGON_REELSTART = 7,
    SUPERDRAGON_REELSTOP = 8,
    SUPERDRAGON_WIN = 9,
    SUPERDRAGON_WINBIG = 10,
    SUPERDRAGON_COINFLY = 11,
}
