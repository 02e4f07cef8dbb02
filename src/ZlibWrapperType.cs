/// <summary>
/// Three wrapper formats, ZLIB, DEFLATE and GZIP, with consecutive codes starting at 1950.
/// </summary>
internal enum ZlibWrapperType
{
    ZLIB = 1950,
    DEFLATE = 1951,
    GZIP = 1952,
}
