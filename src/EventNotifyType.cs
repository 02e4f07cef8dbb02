/// <summary>
/// GlobalEventNotify ids of the Joker game pages (callers cast them to int).
/// </summary>
public enum EventNotifyType
{
    /// <summary>A reply to a single-game global message (cmd 302); these go out under 9.</summary>
    RECEIVE_GAME_MSG302 = 9,
}
