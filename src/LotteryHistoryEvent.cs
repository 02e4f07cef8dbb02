using System.Collections.Generic;

/// <summary>
/// The lottery bet history of one country (channel 11), as SC_SUBS_QUERY_LOTTERY_HISTORY carries it.
/// </summary>
public class LotteryHistoryEvent
{
    public List<ClientProto.oneMoveListHistory_Lottery> his;
    public int countryType;
    public string error;
    public bool isBetList;
    public bool isOK;
}
