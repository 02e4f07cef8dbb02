/// <summary>
/// Codes 0 to 2 equal the ZNoFlush, ZPartialFlush and ZSyncFlush values in ZlibConstants.
/// </summary>
public enum SyncMode
{
    None = 0,
    Partial = 1,
    Sync = 2,
    Full = 3,
    Finish = 4,
}
