/// <summary>
/// Four text coloring modes coded 0 to 3; SingleNormal is the default.
/// </summary>
public enum TextColorMode
{
    SingleNormal = 0,
    SingleColorful = 1,
    MultiNormal = 2,
    MultiColorufl = 3,
}
