/*
 * Shows two betting choices and keeps at most one picked, encoding it as bet type 601 or 602.
 * Clicks reach OnClick through handlers added in OnEnable and removed in OnDisable. A click shows
 * that button's child "Image", hides the other one, parses the odds from its label and notifies
 * UIGame40Root, and a second click on the same button undoes the pick. ShowRoom and
 * UpdateOddsDisplay write the root's odds for types 601 and 602 into the two labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class Game16Item3 : MonoBehaviour,IRoomView {

    [SerializeField] Button[] toogleType;
    [SerializeField] Text[] oddsT;//赔率

    private int curItemId;  //当前双选题投注项ID
    private GameObject curBtn;  //单选题被选中按钮
    private int betType = 0;    //投注类型
    private float odds;

    /// <summary>
    /// Index of the picked button (0 or 1), or -1 when none is picked.
    /// </summary>
    private int typeLast = -1;

    public void ShowRoom(LotteryProto.oneRoom info)
    {
        int odd = UIGame40Root.GetInstance().GetOdd(601, 8).odds;
        WriteAllCoinData.SetOddsText(oddsT[0],odd);

        odd = UIGame40Root.GetInstance().GetOdd(602, 8).odds;
        WriteAllCoinData.SetOddsText(oddsT[1],odd);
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
        // The bound is fixed at two, so only the first two buttons and labels take part.
        for (int i = 0; i < 2; i++)
        {
            if (a == i)
            {
				if (typeLast == a) {//取消选择
					typeLast = -1;
					toogleType [a].transform.Find ("Image").gameObject.SetActive (false);
					UIGame40Root.GetInstance().ResetRoomTotalFakeData ();
					betType = 0;
					odds = 0;
				}else
                {
                    typeLast = a;
                    toogleType[a].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[a].gameObject;
                    // Button 0 gives 601 and button 1 gives 602, the same types whose odds
                    // ShowRoom put on that button's label.
                    betType = 601 + typeLast;
                    // Throws if the label text is not a number that float.Parse accepts.
                    odds = float.Parse(oddsT[a].text.Substring(0, oddsT[a].text.Length));
                    UIGame40Root.GetInstance().AddBetToAccount();
                    // Uses the item id stored earlier through SetCurrentItemId or SetPlayerCount.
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

    public void ClearRoom()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        betType = 0;
        ClearSelection();
    }

    public void ClearSelection()
    {
        betType = 0;
        // Cleared even when no button is held, so after this the next click is never read as an
        // undo.
        typeLast = -1;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
        }
    }

    public void CancelBet()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        betType = 0;
        ClearSelection();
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

    public void UpdateOddsDisplay(LotteryProto.oneRoom info)
    {
        int odd = UIGame40Root.GetInstance().GetOdd(601, 8).odds;
        WriteAllCoinData.SetOddsText(oddsT[0], odd);

        odd = UIGame40Root.GetInstance().GetOdd(602, 8).odds;
        WriteAllCoinData.SetOddsText(oddsT[1], odd);
    }
    public void ResetSelection()
    {
        betType = 0;
        typeLast = -1;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
        }
    }
    public int GetRoomId()
    {
        return betType;
    }

    // Use this for initialization
    void Start () {
       
		
	}
    public void SetPlayerCount(int type)
    {
        curItemId = type;
    }

    public float GetElapsedTime()
    {
        return odds;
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
}
