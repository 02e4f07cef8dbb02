/// <summary>
/// Lists three strategy choices; Default is zero, so an unset value selects it.
/// </summary>
public enum CompressionStrategy
{
    Default = 0,
    Filtered = 1,
    HuffmanOnly = 2,
}
