using UnityEngine;

/// <summary>
/// The lottery's bet page ("LotterySendBet"): the bets just accepted, each with the server's word
/// (OnHandlerShowBets), or one bet of a transaction with its result (OnHandlerShowWin, the
/// transaction detail reply). Each bet is one row of the kind its bet type needs
/// (DetailsDataItem4DC, 5050, KK or SHIO, through IBetResultView), rows laid out top down.
/// </summary>
public class UILotteryDetailsPage : LotteryRowsPage
{
    /// <summary>
    /// Layout data of one row of the page (LotteryRow): slot is the row's place, 0 the first.
    /// </summary>
    public class BetRow
    {
        public int slot;
    }

    private float nextTop;

    protected override string PrefabKey
    {
        get { return PageManager.LotterySendBetPrefab; }
    }

    /// <summary>
    /// One bet of a transaction. Until the draw (isGameFinish false), or when isIn, the result text
    /// is left out.
    /// </summary>
    public void OnHandlerShowWin(ClientProto.oneBetHistory_Lottery bet, bool isIn, bool isGameFinish)
    {
        ClearRows();
        if (bet == null)
        {
            return;
        }
        bool pending = !isGameFinish;
        IBetResultView view = AddRow(bet.betType);
        if (view != null)
        {
            view.AddBetHistory(bet, GameIdOfBetType(bet.betType), isIn || pending, pending);
        }
    }

    /// <summary>
    /// The bets just accepted, each with text (the server's status word).
    /// </summary>
    public void OnHandlerShowBets(LotteryProto.oneBet[] bets, string text)
    {
        ClearRows();
        if (bets == null)
        {
            return;
        }
        foreach (LotteryProto.oneBet bet in bets)
        {
            IBetResultView view = AddRow(bet.betType);
            if (view != null)
            {
                view.SetBetResult(bet, text ?? string.Empty);
            }
        }
    }

    protected override void ClearRows()
    {
        base.ClearRows();
        nextTop = 0;
    }

    private IBetResultView AddRow(int betType)
    {
        GameObject obj = TakeRow(KindOfBetType(betType));
        if (obj == null)
        {
            return null;
        }
        LotteryRow row = new LotteryRow(nextTop, new BetRow { slot = RowCount - 1 });
        RectTransform rect = obj.GetComponent<RectTransform>();
        if (rect != null)
        {
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, row.Position);
        }
        nextTop = -row.GetBottom();
        return obj.GetComponent<IBetResultView>();
    }

    /// <summary>
    /// The game (and room) a bet type belongs to: 1-5 4D/3D/2D, 21-29 special, 101-104 colok jitu,
    /// 201 bebas, 301-303 bebas 2D, 401-402 naga, 501- shio, 601- tengah tepi, 701- dasar, 801-
    /// 50-50, 901- silang homo, 1001- kembang kempis, 2001- kombinasi.
    /// </summary>
    public static int GameIdOfBetType(int betType)
    {
        if (betType >= 2001) return 13;
        if (betType >= 1001) return 12;
        if (betType >= 901) return 11;
        if (betType >= 801) return 10;
        if (betType >= 701) return 9;
        if (betType >= 601) return 8;
        if (betType >= 501) return 7;
        if (betType >= 401) return 6;
        if (betType >= 301) return 5;
        if (betType >= 201) return 4;
        if (betType >= 101) return 3;
        if (betType >= 21) return 2;
        return 1;
    }

    /// <summary>
    /// The row kind of a bet type (LotteryItemPool.BetKind follows the games from 4D/3D/2D on).
    /// </summary>
    public static LotteryItemPool.BetKind KindOfBetType(int betType)
    {
        int gameId = GameIdOfBetType(betType);
        // Games 1 and 2 share the 4D/3D/2D kind; the others follow one kind each from 2 on.
        return gameId <= 2 ? LotteryItemPool.BetKind.Digits4To2 : (LotteryItemPool.BetKind)(gameId - 1);
    }
}
