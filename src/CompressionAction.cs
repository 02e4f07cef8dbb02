/// <summary>
/// Chooses between two operations; Compress is zero, so it is the default.
/// </summary>
public enum CompressionAction
{
    Compress = 0,
    Decompress = 1,
}
