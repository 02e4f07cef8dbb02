/*
 * Holds one list row's vertical placement together with whichever bet record it was built from.
 * Each constructor stores the given position negated, so a larger position gives a lower y, and
 * sets a length of 100 or 116. The query methods compare the row's top (Position) and bottom
 * (Position minus length) against y bounds, always using strict comparisons.
 */
using UnityEngine;

public class LotteryRow
{
    public float Position;
    public float length;
    public GameObject RowObject;
    public UIGame40HisBetList.BetRow HistoryBet;
    public UILotteryDetailsPage.BetRow DetailsBet;
    public LotteryProto.oneBet ProtoBet;
    public ClientProto.oneBetHistory_Lottery ClientBetHistory;
    public int Slot;
    public long RecordId, TimeStamp, Serial;
    public LotteryItemPool.BetKind ItemKind = LotteryItemPool.BetKind.Money;
    /// <summary>
    /// 上中下3层
    /// </summary>
    public float GetDetailsPageTop()
    {
        // A positive slot drops the top 116 below Position instead of 100.
        if (DetailsBet.slot > 0)
        {
            return Position - 116;
        }
        return Position - 100;
    }

    /// <summary>
    /// Reads HistoryBet, which only the UIGame40HisBetList.BetRow constructor assigns;
    /// GetDetailsPageTop likewise depends on DetailsBet, which only the UILotteryDetailsPage.BetRow
    /// constructor assigns.
    /// </summary>
    public float GetHistoryListTop()
    {
        if (HistoryBet.slot > 0)
        {
            return Position - 116;
        }
        return Position - 100;
    }

    public float GetBottom()
    {
        return Position - length;
    }

    public LotteryRow(float position, long recordId, long timeStamp, long serial, int slot = -1, LotteryItemPool.BetKind kind = LotteryItemPool.BetKind.Money)
    {
        RecordId = recordId;
        TimeStamp = timeStamp;
        Serial = serial;
        Slot = slot;
        ItemKind = kind;
        // A position of 300 becomes -300, and with length 100 the bottom is -400.
        Position = position * -1;
        length = 100;
    }
    public LotteryRow(float position, ClientProto.oneBetHistory_Lottery history, int slot, LotteryItemPool.BetKind kind)
    {
        ClientBetHistory = history;
        ItemKind = kind;
        Position = position * -1;
        length = 100;
        Slot = slot;
    }
    public LotteryRow(float position, UIGame40HisBetList.BetRow bet, LotteryItemPool.BetKind kind = LotteryItemPool.BetKind.Title)
    {
        HistoryBet = bet;
        ItemKind = kind;
        Position = position * -1;
        length = 116;
        Slot = bet.slot;
    }

    public LotteryRow(float position, LotteryProto.oneBet bet, LotteryItemPool.BetKind kind)
    {
        ProtoBet = bet;
        ItemKind = kind;
        Position = position * -1;
        length = 116;
        if (kind == LotteryItemPool.BetKind.Money)
        {
            Slot = -1;
        }
        else
        {
            // Non-Money kinds map to slot (int)kind + 1; Money keeps -1, the same value the first
            // constructor uses as its default.
            Slot = (int)kind + 1;
        }
    }

    public LotteryRow(float position, UILotteryDetailsPage.BetRow bet)
    {
        DetailsBet = bet;
        Position = position * -1;
        length = 116;
        Slot = bet.slot;
    }

    public bool IsBottomBetween(float upper, float lower)
    {
        if (GetBottom() < upper && GetBottom() > lower)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when either value lies strictly inside the row's span; with Position -300 and length
    /// 116, first = -350 is inside (-416, -300), while a value equal to Position or to the bottom
    /// is not.
    /// </summary>
    public bool IsAnyInRangeAbove(float first, float second)
    {
        if ((Position > first && first > GetBottom()))
        {
            return true;
        }
        if (Position > second && second > GetBottom())
        {
            return true;
        }
        return false;
    }

    public bool IsYBetween(float upper, float lower)
    {
        if (Position < upper && Position > lower)
        {
            return true;
        }
        return false;
    }
}
