/*
 * Shows three betting choices for one item of a numbered set, using bet types itemId * 3 + 1001 to
 * itemId * 3 + 1003. RefreshItemOdds or ApplyItemOdds must run before any click: each stores
 * itemId and fills the three labels from the root's odds for those types, and OnClick builds
 * betType from the same itemId. A click shows the chosen button's "Image", hides the others,
 * parses the odds from its label and notifies UIGame40Root, and a repeat click undoes the pick.
 * ShowRoom and UpdateOddsDisplay do nothing here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game16Item5 : MonoBehaviour, IRoomView {

    [SerializeField] Button[] toogleType;
    [SerializeField] Text[] oddsT;//赔率


    /// <summary>
    /// Index of the picked button (0 to 2), or -1 when none is picked; a click on the same index
    /// undoes the pick.
    /// </summary>
    private int typeLast = -1;
    private int curItemId;
    private GameObject curBtn;  //单选题被选中按钮
    private int betType = 0;    //投注类型
    /// <summary>
    /// Index of this item within the set, set by RefreshItemOdds or ApplyItemOdds; it stays 0 until
    /// one of them runs.
    /// </summary>
    private int itemId;
    private float odds;

    public void RefreshItemOdds(List<LotteryProto.roomOdds> info,int itemId)
    {
        this.itemId = itemId;
        // Each item owns three consecutive types: item 0 uses 1001 to 1003, and item 1 uses 1004
        // to 1006.
        int odd = UIGame40Root.GetInstance().GetOdd(itemId*3 + 1001, 12).odds;
        WriteAllCoinData.SetOddsText(oddsT[0], odd);

        odd = UIGame40Root.GetInstance().GetOdd(itemId*3 + 1002, 12).odds;
        WriteAllCoinData.SetOddsText(oddsT[1], odd);

        odd = UIGame40Root.GetInstance().GetOdd(itemId*3 + 1003, 12).odds;
        WriteAllCoinData.SetOddsText(oddsT[2], odd);
    }

    public void UpdateOddsDisplay(LotteryProto.oneRoom info)
    {
    }

    void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            int a = i;
            toogleType[i].onClick.AddListener(() => OnClick(a));
        }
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

    void OnClick(int a)
    {
        // The bound is fixed at three, so toogleType and oddsT need at least three entries.
        for (int i = 0; i < 3; i++)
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
                    // For example, itemId 2 and button 2 give 2 * 3 + 1003 = 1009, the type whose
                    // odds the third label shows.
                    betType = itemId * 3 + (1001 + typeLast);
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

    public void CancelBet()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        betType = 0;
        ClearSelection();
    }

    public void ClearRoom()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        betType = 0;
        ClearSelection();
    }
    // Use this for initialization
    void Start()
    {
    }
    public void SetCurrentItemId(int id)
    {
        curItemId = id;
    }

    public int GetBetTypeValue()
    {
        return betType;
    }

    public float GetCurrentOdds()
    {
        return odds;
    }
    /// <summary>
    /// Does the same work as RefreshItemOdds; either one sets the itemId that OnClick uses.
    /// </summary>
    public void ApplyItemOdds(List<LotteryProto.roomOdds> info,int itemId)
    {
        this.itemId = itemId;
        int odd = UIGame40Root.GetInstance().GetOdd(itemId * 3 + 1001, 12).odds;
        WriteAllCoinData.SetOddsText(oddsT[0], odd);

        odd = UIGame40Root.GetInstance().GetOdd(itemId * 3 + 1002, 12).odds;
        WriteAllCoinData.SetOddsText(oddsT[1], odd);

        odd = UIGame40Root.GetInstance().GetOdd(itemId * 3 + 1003, 12).odds;
        WriteAllCoinData.SetOddsText(oddsT[2], odd);
    }
    public void ShowRoom(LotteryProto.oneRoom info)
    {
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
    public int GetRoomId()
    {
        return betType;
    }

    public void SetPlayerCount(int id)
    {
        curItemId = id;
    }

    public float GetElapsedTime()
    {
        return odds;
    }

    void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Removes the handlers added in OnEnable, so enabling the object again does not attach
            // a second handler to each button.
            toogleType[i].onClick.RemoveAllListeners();
        }
    }
}
