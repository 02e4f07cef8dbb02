/// <summary>
/// Names three calendar units, day, month and year, coded 0 to 2.
/// </summary>
public enum DateUnit
{
    Day = 0,
    Month = 1,
    Year = 2,
}
