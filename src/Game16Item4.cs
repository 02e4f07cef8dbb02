/*
 * Shows two betting choices for one item of a numbered set, using bet types itemId * 2 + 901 and
 * itemId * 2 + 902. RefreshItemOdds or ApplyItemOdds must run before any click: each stores itemId
 * and fills both labels from the root's odds for those types, and OnClick later builds betType
 * from the same itemId. A click shows that button's "Image", hides the other one, parses the odds
 * from its label and notifies UIGame40Root, and a repeat click undoes the pick. ShowRoom and
 * UpdateOddsDisplay do nothing here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game16Item4 : MonoBehaviour, IRoomView {

    [SerializeField] Button[] toogleType;
    [SerializeField] Text[] oddsT;//赔率

    private int curItemId;
    private GameObject curBtn;  //单选题被选中按钮
    private int betType = 0;    //投注类型
    /// <summary>
    /// Index of this item within the set, taken from RefreshItemOdds or ApplyItemOdds; it stays 0
    /// until one of them runs.
    /// </summary>
    private int itemId;
    private float odds;
    public void SetPlayerCount(int type)
    {
        curItemId = type;
    }
    void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            int a = i;
            toogleType[i].onClick.AddListener(() => OnClick(a));
        }
    }
    void OnClick(int a)
    {
        // The bound is fixed at two, so only the first two buttons are highlighted or selected.
        for (int i = 0; i < 2; i++)
        {
            if (a == i)
            {
                if (typeLast == a)
                {//取消选择
                    typeLast = -1;
                    toogleType[a].transform.Find("Image").gameObject.SetActive(false);
                    betType = 0;
                    odds = 0;
                    UIGame40Root.GetInstance().ResetRoomTotalFakeData();
                }
                else
                {
                    typeLast = a;
                    toogleType[a].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[a].gameObject;
                    // Each item takes two consecutive types. For example, itemId 3 and button 1
                    // give 3 * 2 + 902 = 908, the type whose odds that label shows.
                    betType = itemId * 2 + (901 + typeLast);
                    // Throws if the label text is not a number that float.Parse accepts.
                    odds = float.Parse(oddsT[a].text.Substring(0, oddsT[a].text.Length));
                    UIGame40Root.GetInstance().AddBetToAccount();
                    // Passes the item id set through SetCurrentItemId or SetPlayerCount; this
                    // field is separate from itemId.
                    UIGame40Root.GetInstance().SetCurItemData(curItemId);
                    UIGame40Root.GetInstance().RefreshItemStatus();
                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }
    public void RefreshItemOdds(List<LotteryProto.roomOdds> info,int itemId)
    {
        this.itemId = itemId;
        // Item 0 uses types 901 and 902, item 1 uses 903 and 904, and so on.
        int odd = UIGame40Root.GetInstance().GetOdd(itemId * 2 + 901, 11).odds;
        WriteAllCoinData.SetOddsText(oddsT[0], odd);

        odd = UIGame40Root.GetInstance().GetOdd(itemId * 2 + 902, 11).odds;
        WriteAllCoinData.SetOddsText(oddsT[1], odd);
    }
    public float GetElapsedTime()
    {
        return odds;
    }
    public void CancelBet()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        betType = 0;
        ClearSelection();
    }
    public void ShowRoom(LotteryProto.oneRoom info)
    {
    }
    /// <summary>
    /// Index of the picked button (0 or 1), or -1 when none is picked.
    /// </summary>
    private int typeLast = -1;
    public Game16Item4()
    {
    }

    public void SetCurrentItemId(int a)
    {
        this.curItemId = a;
    }

    public void ApplyItemOdds(List<LotteryProto.roomOdds> a, int b)
    {
        // Does the same work as RefreshItemOdds; either one sets the itemId that OnClick uses.
        this.itemId = b;
        int odd = UIGame40Root.GetInstance().GetOdd(b * 2 + 901, 11).odds;
        WriteAllCoinData.SetOddsText(oddsT[0], odd);
        odd = UIGame40Root.GetInstance().GetOdd(b * 2 + 902, 11).odds;
        WriteAllCoinData.SetOddsText(oddsT[1], odd);
    }

    public void ClearSelection()
    {
        betType = 0;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
            typeLast = -1;
        }
    }

    // Use this for initialization
    void Start()
    {


    }

    public void ClearRoom()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        betType = 0;
        ClearSelection();
    }
    public float GetCurrentOdds()
    {
        return odds;
    }
    public int GetBetTypeValue()
    {
        return betType;
    }
    public int GetRoomId()
    {
        return betType;
    }
    public void UpdateOddsDisplay(LotteryProto.oneRoom info)
    {
    }

    void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Removes the handlers added in OnEnable, so a later OnEnable does not attach them
            // twice.
            toogleType[i].onClick.RemoveAllListeners();
        }
    }
    public void ResetSelection()
    {
        betType = 0;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
            typeLast = -1;
        }
    }
}
