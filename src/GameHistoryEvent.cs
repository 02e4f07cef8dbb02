using System.Collections.Generic;

/// <summary>
/// A game's history list (channel 11): the server's hisList, copied in its order.
/// </summary>
public class GameHistoryEvent
{
    public List<string> msgHistory;
}
