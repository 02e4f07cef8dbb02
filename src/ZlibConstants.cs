/// <summary>
/// Holds shared zlib integers: window-bit settings, flush modes, negative error codes and buffer
/// sizes; DefaultBufferSize is sixteen times SmallBufferSize (16384 / 1024).
/// </summary>
public static class ZlibConstants
{
    public const int WindowBits = 15;
    public const int MaxWindowBits = 15;
    public const int ZNoFlush = 0;
    public const int ZPartialFlush = 1;
    public const int ZSyncFlush = 2;
    public const int ZStreamError = -2;
    public const int ZDataError = -3;
    public const int ZBufError = -5;
    public const int DefaultBufferSize = 16384;
    public const int SmallBufferSize = 1024;
}
