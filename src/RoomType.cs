/// <summary>
/// Stake class of a room, as the server numbers it. The hall's five tabs (smallest to VIP) ask
/// for room type tab index + 2 and highlight tab roomType - 2 of a reply, so the classes are 2 to
/// 6; the number is sent as is in room list and player count requests.
/// </summary>
public enum RoomType
{
    enRoomType_Smallest = 2,
    enRoomType_Small = 3,
    enRoomType_Medium = 4,
    enRoomType_Large = 5,
    enRoomType_VIP = 6,
}
