/// <summary>
/// A room's stake level, cast from the server's roomtype number and sent back as it. The numbers
/// start at 1: the point-game hall's tabs ask for tab index + 2 (Small first), 2 by default.
/// </summary>
public enum RoomType
{
    enRoomType_Smallest = 1,
    enRoomType_Small,
    enRoomType_Medium,
    enRoomType_Large,
    enRoomType_VIP,
}
