/// <summary>
/// Keys of the TelriVex (game 18) text table (FenbeNex.Language_TELRIVEX); 0 is no key.
/// A label may carry the number (locID), so append new keys.
/// </summary>
public enum LocKeysLorvivio
{
    KEY_LORVIVIO_NAME = 1,
    KEY_LORVIVIO_RECORDS_BASEGAME_WIN,
    KEY_LORVIVIO_RECORDS_BASEGAME_LOSS,
    KEY_LORVIVIO_RECORDS_FREEGAME_WIN,
    KEY_LORVIVIO_RECORDS_FREEGAME_LOSS
}
