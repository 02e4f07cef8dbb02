/// <summary>
/// Keys of the Super Dragon (game 19) text table (FenbeNex.Language_SUPERDRAGON); 0 is no key.
/// A label may carry the number (locID), so append new keys.
/// </summary>
public enum LocKeysGame19
{
    KEY_GAME19_GAMENAME = 1,
    KEY_GAME19_RECORDS_BASEGAME_WIN
}
