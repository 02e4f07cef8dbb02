/*
 * A bet row with four toggle buttons, each labelled with odds loaded from the game root for this
 * row's id. Choosing a button marks it, parses its label into odds and encodes the choice as
 * betType = itemId * 4 + 800 + suffix. Choosing the same button again clears the choice. Several
 * public methods reset or read this state for the owning screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game16Item1 : MonoBehaviour, IRoomView
{
    private Dictionary<int, float> oddList = new Dictionary<int, float>();

    [SerializeField]
    private Button[] toogleType;

    private int curItemId;

    /// <summary>
    /// Button whose "Image" child is shown as selected; null when nothing is chosen.
    /// </summary>
    private GameObject curBtn;

    private int betType;

    /// <summary>
    /// -1 means no choice. Otherwise it holds the suffix 1 to 4 used in betType.
    /// </summary>
    private int typeLast = -1;

    [SerializeField]
    private Text[] oddsT;

    private int itemId;

    private float odds;
    public Game16Item1() {}

    /// <summary>
    /// Clears the root's fake total, betType and odds, then the highlight.
    /// </summary>
    public void ClearRoom()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        betType = 0;
        odds = 0f;
        ClearBetSelection();
    }

    private void Start()
    {}

    public int GetBetType()
    {
        return betType;
    }

    public void ClearBetSelection()
    {
        betType = 0;
        typeLast = -1;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
        }
    }

    /// <summary>
    /// Odds ids run from id * 4 + 801 to 804 and feed buttons 2, 3, 0 and 1 in that order, matching
    /// the click mapping. For id 2, button 0 shows odd 811, and picking it gives betType 811.
    /// </summary>
    public void SetOddsForItem(List<LotteryProto.roomOdds> odd, int id)
    {
        itemId = id;
        // Cleared first because Dictionary.Add throws on an existing key when odds are reloaded.
        oddList.Clear();
        int num = 0;
        num = UIGame40Root.GetInstance().GetOdd(id * 4 + 801, 10).odds;
        WriteAllCoinData.SetOddsText(oddsT[2], num);
        oddList.Add(2, (float)(num / 10000));
        num = UIGame40Root.GetInstance().GetOdd(id * 4 + 802, 10).odds;
        WriteAllCoinData.SetOddsText(oddsT[3], num);
        oddList.Add(3, (float)(num / 10000));
        num = UIGame40Root.GetInstance().GetOdd(id * 4 + 803, 10).odds;
        WriteAllCoinData.SetOddsText(oddsT[0], num);
        oddList.Add(0, (float)(num / 10000));
        num = UIGame40Root.GetInstance().GetOdd(id * 4 + 804, 10).odds;
        WriteAllCoinData.SetOddsText(oddsT[1], num);
        oddList.Add(1, (float)(num / 10000));
    }

    public void ShowRoom(LotteryProto.oneRoom roomList)
    {}

    public void ApplyOddsForItem(List<LotteryProto.roomOdds> odd, int id)
    {
        itemId = id;
        oddList.Clear();
        int num = 0;
        num = UIGame40Root.GetInstance().GetOdd(id * 4 + 801, 10).odds;
        WriteAllCoinData.SetOddsText(oddsT[2], num);
        oddList.Add(2, (float)(num / 10000));
        num = UIGame40Root.GetInstance().GetOdd(id * 4 + 802, 10).odds;
        WriteAllCoinData.SetOddsText(oddsT[3], num);
        oddList.Add(3, (float)(num / 10000));
        num = UIGame40Root.GetInstance().GetOdd(id * 4 + 803, 10).odds;
        WriteAllCoinData.SetOddsText(oddsT[0], num);
        oddList.Add(0, (float)(num / 10000));
        num = UIGame40Root.GetInstance().GetOdd(id * 4 + 804, 10).odds;
        WriteAllCoinData.SetOddsText(oddsT[1], num);
        oddList.Add(1, (float)(num / 10000));
    }

    public void OnRoomUpdated(LotteryProto.oneRoom roomList)
    {}

    /// <summary>
    /// Returns the selected odds, or 0 when nothing is chosen.
    /// </summary>
    public float GetElapsedTime()
    {
        return odds;
    }

    public void ResetBetSelection()
    {
        UIGame40Root.GetInstance().ResetRoomTotalFakeData();
        betType = 0;
        odds = 0f;
        ClearBetSelection();
    }

    /// <summary>
    /// Returns betType.
    /// </summary>
    public int GetRoomId()
    {
        return betType;
    }

    public float GetOdds()
    {
        return odds;
    }

    /// <summary>
    /// Both setters store the id that a click later passes to SetCurItemData.
    /// </summary>
    public void SetCurrentItemId(int id)
    {
        curItemId = id;
    }

    public void SetPlayerCount(int id)
    {
        curItemId = id;
    }

    public void ResetBetState()
    {
        betType = 0;
        typeLast = -1;
        if (curBtn != null)
        {
            curBtn.transform.Find("Image").gameObject.SetActive(false);
            curBtn = null;
        }
    }

    /// <summary>
    /// Walks all four buttons and hides every highlight except the clicked one, so toogleType and
    /// oddsT need at least four entries.
    /// </summary>
    private void OnToggleTypeClicked(int index)
    {
        for (int i = 0; i < 4; i++)
        {
            if (index == i)
            {
                // typeLast holds the mapped suffix (buttons 0, 1, 2, 3 -> 3, 4, 1, 2), so the
                // index is mapped the same way before the compare.
                if (typeLast == (index + 2) % 4 + 1)
                {
                    typeLast = -1;
                    toogleType[index].transform.Find("Image").gameObject.SetActive(false);
                    UIGame40Root.GetInstance().ResetRoomTotalFakeData();
                    betType = 0;
                    odds = 0f;
                }
                else
                {
                    // A new choice notifies the root before the local state changes.
                    UIGame40Root.GetInstance().AddBetToAccount();
                    UIGame40Root.GetInstance().SetCurItemData(curItemId);
                    UIGame40Root.GetInstance().RefreshItemStatus();
                    switch (index)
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
                    toogleType[index].transform.Find("Image").gameObject.SetActive(true);
                    curBtn = toogleType[index].gameObject;
                    // The whole label text is parsed, so it must hold a plain number or
                    // float.Parse throws.
                    odds = float.Parse(oddsT[index].text.Substring(0, oddsT[index].text.Length));
                    betType = itemId * 4 + (800 + typeLast);
                    // oddList[index] is read here, so odds must be loaded before any click or the
                    // lookup throws.
                    Debug.Log(string.Concat(new object[]
                    {   "当前的ODDS为: ",odds,
                        " 当前字典的值",oddList.Count,"  ",oddList[index],
                        "当前类型为：",betType
                    }));
                }
            }
            else
            {
                toogleType[i].transform.Find("Image").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Removes every listener on the buttons, including the ones OnEnable added.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            toogleType[i].onClick.RemoveAllListeners();
        }
    }

    private void OnEnable()
    {
        for (int i = 0; i < toogleType.Length; i++)
        {
            // Each lambda captures its own copy. Capturing i would give every button the final
            // loop value.
            int index = i;
            toogleType[i].onClick.AddListener(() => OnToggleTypeClicked(index));
        }
    }
}
