/*
 * Shows four betting choices as buttons with odds labels and lets the player pick at most one,
 * which is encoded as a bet type from 701 to 704. OnEnable wires each button to OnClick with its
 * index. OnClick shows the chosen button's child "Image", hides the others, parses the odds from
 * that button's label and notifies the shared UIGame40Root, and clicking the same choice again
 * undoes the pick. ShowRoom and UpdateOddsDisplay fill the labels from the root's odds, and the
 * clear and reset methods drop the pick so that the bet-type getters return 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game16Item2 : MonoBehaviour ,IRoomView{

    [SerializeField] Button[] toogleType;
    [SerializeField] Text[] oddsT;//赔率

    private int curItemId;  //当前单选题投注项ID
    private GameObject curBtn;  //单选题被选中按钮
    private int betType = 0;    //投注类型
    private float odds;
    /// <summary>
    /// The mapped type of the current pick (1 to 4), or -1 when nothing is picked; OnClick compares
    /// it to tell a repeat click from a new pick.
    /// </summary>
    private int typeLast = -1;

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

    public void SetCurrentItemId(int id)
    {
        curItemId = id;
    }

    public int GetRoomId()
    {
        return betType;
    }

    public float GetCurrentOdds()
    {
        return odds;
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

    void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Copy of the loop index, so each lambda keeps its own button index instead of sharing
            // the loop variable.
            int a = i;
            toogleType[i].onClick.AddListener(() => OnClick( a));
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
        // Maps button index to type: button 0 to 3, 1 to 4, 2 to 1 and 3 to 2. For example, button
        // 0 gives typeLast 3 and betType 703, which matches the label filled from GetOdd(703, 9).
        int[] typeMap = { 3, 4, 1, 2 };
        // The bound is fixed at four, so toogleType and oddsT need at least four entries; every
        // button other than the clicked one is hidden.
        for (int i = 0; i < 4; i++)
        {
            if (a == i)
            {

                // The same choice was clicked twice, so the pick is undone and betType and odds
                // return to 0.
                if (typeLast == typeMap[a])
                {
                    typeLast = -1;
                    toogleType[a].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.GetInstance().ResetRoomTotalFakeData();
                    betType = 0;
                    odds = 0;
                }
                else
                {
                    toogleType[a].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[a].gameObject;
                    // Reads the odds back from the label text, so this throws if the text is not a
                    // number that float.Parse accepts.
                    odds = float.Parse( oddsT[a].text.Substring(0, oddsT[a].text.Length));
                    UIGame40Root.GetInstance().AddBetToAccount();
                    // Passes the item id stored earlier through SetCurrentItemId or
                    // SetPlayerCount.
                    UIGame40Root.GetInstance().SetCurItemData(curItemId);
                    UIGame40Root.GetInstance().RefreshItemStatus();
                    switch (a)
                    {
                        case 0:
                            typeLast = 3;
                            break;
                        case 1:
                            typeLast = 4;
                            break;
                        case 2:
                            typeLast = 1;
                            break;
                        case 3:
                            typeLast = 2;
                            break;
                    }
                    betType = 700 + typeLast;

                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    public void ShowRoom(LotteryProto.oneRoom info)
    {
        // Labels are filled out of button order: oddsT[2] and oddsT[3] take types 701 and 702, and
        // oddsT[0] and oddsT[1] take 703 and 704, in line with the map in OnClick.
        WriteAllCoinData.SetOddsText(oddsT[2],UIGame40Root.GetInstance().GetOdd(701, 9).odds);
        WriteAllCoinData.SetOddsText(oddsT[3],UIGame40Root.GetInstance().GetOdd(702, 9).odds);
        WriteAllCoinData.SetOddsText(oddsT[0],UIGame40Root.GetInstance().GetOdd(703, 9).odds);
        WriteAllCoinData.SetOddsText(oddsT[1],UIGame40Root.GetInstance().GetOdd(704, 9).odds);

    }

    public float GetElapsedTime()
    {
        return odds;
    }
    // Use this for initialization
    void Start () {
       
    }

    public void UpdateOddsDisplay(LotteryProto.oneRoom info)
    {
        WriteAllCoinData.SetOddsText(oddsT[2],UIGame40Root.GetInstance().GetOdd(701, 9).odds);
        WriteAllCoinData.SetOddsText(oddsT[3],UIGame40Root.GetInstance().GetOdd(702, 9).odds);
        WriteAllCoinData.SetOddsText(oddsT[0],UIGame40Root.GetInstance().GetOdd(703, 9).odds);
        WriteAllCoinData.SetOddsText(oddsT[1],UIGame40Root.GetInstance().GetOdd(704, 9).odds);
    }

    void OnDisable()
    {

        for (int i = 0; i < toogleType.Length; i++)
        {
            // Removes the click handlers added in OnEnable, so enabling the object again does not
            // attach a second handler to each button.
            toogleType[i].onClick.RemoveAllListeners();
        }
    }

    public int GetBetTypeValue()
    {
        return betType;
    }

    public void SetPlayerCount(int id)
    {
        curItemId = id;
    }
}
