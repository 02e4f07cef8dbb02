/// <summary>
/// Sent (channel 14) when a room entry reply comes while the game state is already on: the game
/// reads the stored room entry again. It carries nothing.
/// </summary>
public struct RoomReenterEvent
{
}
