/// <summary>
/// The lottery's ("40") game messages on channel 9: eventtype is the sub-id, and the field of that
/// message is set.
/// </summary>
public class GameCommand
{
    public int eventtype;
    public LotteryProto.SC_SUBS_SEND_BET sendBet;
    public LotteryProto.SC_SUBS_ROOM_BACKLOBBY backLobby;
    public LotteryProto.SC_SUBS_QUERY_COUNTRYLIST mList;
}
