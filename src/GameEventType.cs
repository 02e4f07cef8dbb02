/// <summary>
/// GlobalEventNotify ids as LobbyManager's Notify dialect names them; each equals the literal id
/// the same message goes out under elsewhere.
/// </summary>
public static class GameEventType
{
    /// <summary>A game message wrapped in its game's event class.</summary>
    public const int GameStatusChange = 9;
    public const int UpdateGameResult = 11;
    public const int StandUp = 13;
    public const int BankQueryRet = 20;
    public const int BankOtherRet = 21;
    public const int NoticeMsg = 26;
    public const int UpdateRoomData = 30;
    /// <summary>The Sicbo room list; UIRoomSICBOPage listens under 32.</summary>
    public const int QUERY_ROOMLIST_OK = 32;
    public const int NoticeLotteryWinningInfo = 43;
}
