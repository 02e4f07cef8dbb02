using UnityEngine;

/// <summary>
/// The lottery's bet list ("LotteryBetList"): the bets of a country (cmd 106 with isBetList,
/// answered on channel 11 as a LotteryHistoryEvent). Each transaction shows a title row
/// (UIGame40HisTransItem) and then one row per bet of the kind its bet type needs
/// (IBetResultView), laid out top down through LotteryRow and reused through LotteryItemPool.
/// </summary>
public class UIGame40HisBetList : LotteryRowsPage
{
    private const int HistoryEvent = 11;

    /// <summary>
    /// Layout data of a transaction's title row (LotteryRow): slot is the transaction's place,
    /// 0 the first.
    /// </summary>
    public class BetRow
    {
        public int slot;
    }

    [SerializeField]
    private GameObject titleItem;

    private int countryType;

    protected override string PrefabKey
    {
        get { return PageManager.LotteryBetListPrefab; }
    }

    void OnDestroy()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(HistoryEvent, OnBetListGet);
        }
    }

    /// <summary>
    /// Shows the bets of country countryId; request asks the server for them (the list is empty
    /// until the reply).
    /// </summary>
    public void initBetInfo(int countryId, bool request)
    {
        countryType = countryId;
        ClearRows();
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(HistoryEvent, OnBetListGet);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(HistoryEvent, OnBetListGet);
        if (!request)
        {
            return;
        }
        PageManager.OpenPage(PageManager.NetTipsPagePrefab, false);
        string text = JsonUtility.ToJson(new ClientProto.CS_SUBS_QUERY_LOTTERY_HISTORY
        {
            cmd = (int)CommandCodes.CMD_QUERY_GAMEHISTORY_LOTTERY,
            countryType = countryId,
            isBetList = true,
        });
        SocketManager.SendRaw(text, false);
    }

    private void OnBetListGet(int eventId, object data)
    {
        LotteryHistoryEvent history = data as LotteryHistoryEvent;
        // The transaction history (UIGame40HisTrans) answers on the same channel.
        if (history == null || !history.isBetList)
        {
            return;
        }
        PageManager.ClosePopupByKey(PageManager.NetTipsPagePrefab);
        ClearRows();
        if (!history.isOK)
        {
            if (!string.IsNullOrEmpty(history.error))
            {
                GameManager.ShowErrorTips(history.error, GameManager.MessageBoxKind.enType_Tip, null);
            }
            return;
        }
        if (history.his == null)
        {
            return;
        }
        float top = 0;
        for (int i = 0; i < history.his.Count; i++)
        {
            ClientProto.oneMoveListHistory_Lottery one = history.his[i];
            GameObject title = TakeRow(LotteryItemPool.BetKind.Title);
            LotteryRow titleRow = new LotteryRow(top, new BetRow { slot = i });
            Place(title, titleRow);
            top = -titleRow.GetBottom();
            if (title != null && title.GetComponent<UIGame40HisTransItem>() != null)
            {
                title.GetComponent<UIGame40HisTransItem>().SetData(one);
            }
            if (one.betDetail == null)
            {
                continue;
            }
            for (int j = 0; j < one.betDetail.Length; j++)
            {
                ClientProto.oneBetHistory_Lottery bet = one.betDetail[j];
                LotteryItemPool.BetKind kind = UILotteryDetailsPage.KindOfBetType(bet.betType);
                GameObject obj = TakeRow(kind);
                LotteryRow betRow = new LotteryRow(top, bet, j, kind);
                Place(obj, betRow);
                top = -betRow.GetBottom();
                if (obj != null && obj.GetComponent<IBetResultView>() != null)
                {
                    obj.GetComponent<IBetResultView>().AddBetHistory(bet, UILotteryDetailsPage.GameIdOfBetType(bet.betType), false, false);
                }
            }
        }
        content.sizeDelta = new Vector2(content.sizeDelta.x, top);
    }

    private static void Place(GameObject obj, LotteryRow row)
    {
        if (obj == null)
        {
            return;
        }
        row.RowObject = obj;
        RectTransform rect = obj.GetComponent<RectTransform>();
        if (rect != null)
        {
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, row.Position);
        }
    }

    protected override GameObject TemplateOf(LotteryItemPool.BetKind kind)
    {
        return kind == LotteryItemPool.BetKind.Title ? titleItem : base.TemplateOf(kind);
    }
}
