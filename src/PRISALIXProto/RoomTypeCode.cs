
namespace PRISALIXProto
{
    /// <summary>
    /// The room kind a history entry belongs to, as the server numbers it. No code reads a value by
    /// name.
    /// </summary>
    public enum RoomTypeCode
    {
    }
}
