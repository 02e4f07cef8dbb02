/// <summary>
/// GlobalEventNotify ids the point game's back page listens under. No message raises them, so they
/// have numbers of their own.
/// </summary>
public static class EGameEvent
{
    public const int CHANGE_CHAIR = 110;
    public const int SHOW_UITAKE = 111;
}
