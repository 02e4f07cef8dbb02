/// <summary>
/// Names two layout axes; Horizontal is zero and therefore the default.
/// </summary>
public enum Orientation
{
    Horizontal = 0,
    Vertical = 1,
}
