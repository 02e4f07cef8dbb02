/*
 * Drives one row of a two-part bet made of four dropdowns, a stake button and odds, subtotal and
 * discount labels. Choosing options in two dropdowns records them in the paired lists typeBetOn
 * and typeNum, masks the other dropdowns and invokes writeOdds. Digits passed to AppendBetDigit
 * build the stake string curBet, whose amount is scaled by multiple and reduced by curDisNum in
 * ten-thousandths. The row tells the UIGame40Root singleton when it becomes the current item or
 * opens a bet, and BuildBetRequest turns the two picks and the stake into a oneBet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LotteryProto;


public class Game15Item : MonoBehaviour {

    public delegate void OddsChangeHandler();
    /// <summary>
    /// Invoked with no arguments after every dropdown change and without a null check, so a handler
    /// must be assigned before any dropdown fires.
    /// </summary>
    public OddsChangeHandler writeOdds;
    [SerializeField]
    private Dropdown[] typeObj;
    [SerializeField]
    private Text txtDiscount;
    [SerializeField]
    private Text txtSubtotal;
    [SerializeField]
    private Text txtOdds;

    [SerializeField]
    private Button payBet;

    private int curItemId;
    
    private int index = -1;
    private GameObject curBtn;
    /// <summary>
    /// Dropdown indices in the order they were picked; typeNum holds each one's chosen option at
    /// the same position, so entries are always added and removed in pairs.
    /// </summary>
    private List<int> typeBetOn = new List<int>();
    /// <summary>
    /// Stake digits as typed, never starting with 0; an empty string means no stake yet.
    /// </summary>
    private string curBet = string.Empty;
    /// <summary>
    /// Discount in ten-thousandths, so 500 takes 5 percent off.
    /// </summary>
    private int curDisNum;
    private string[] type = { "AS", "KOP", "KEPALA", "EKOR" };
    private List<int> typeNum = new List<int>();
    private int multiple;
    public void SetBetPreset(int a)
    {
    }
    private int specialOddNum;

    private int specialOdd1;
    private int specialOdd2;
    public void LoadSpecialOdds(LotteryProto.specalNumRoomOdds[] okd)
    {
        // Each pass overwrites both fields, so they end up holding the last entry's values, while
        // the odds come from the first entry; an empty array leaves all three unchanged.
        for (int i = 0; i < okd.Length; i++)
        {
           
            specialOdd1 = okd[i].betType;
            specialOdd2 = int.Parse(okd[i].detail[0].specalNum);
        }
        if(okd.Length>0)
            specialOddNum = okd[0].detail[0].odds;

    }

    void OnEnable()
    {
        payBet.onClick.AddListener(onPlayBetDown);
        for (int j = 0; j < typeObj.Length; j++)
        {
            // Copies the loop index so each listener keeps its own dropdown index rather than the
            // final value of j.
            int num = j;
            typeObj[j].onValueChanged.AddListener((a) => {
                UIGame40Root.GetInstance().SetCurItemData(curItemId);
                UIGame40Root.GetInstance().ResetRoomTotalFakeData();
                ChangeTypeNum(a, num);
            });
        }
    }
    void OnDisable()
    {
        // Clearing listeners here stops OnEnable from adding duplicate handlers when the row is
        // re-enabled.
        payBet.onClick.RemoveAllListeners();
        for (int j = 0; j < typeObj.Length; j++)
        {
           
            typeObj[j].onValueChanged.RemoveAllListeners();
        }
    }

    public void SetItemIndex(int a)
    {
        curItemId = a;
        // The integer addition runs before the string concatenation, so index 0 shows "1.".
        transform.Find("TextTitle").GetComponent<Text>().text = curItemId + 1 + ".";
        InitItemData();
    }

    public void ResetBetState()
    {
        for (int j = 0; j < typeObj.Length; j++)
        {
            // Option 4 is the unchosen state that ChangeTypeNum treats as clearing a pick.
            typeObj[j].value = 4;
            typeObj[j].transform.Find("ImageGuess").gameObject.SetActive(true);
            typeObj[j].transform.Find("ImageMask").gameObject.SetActive(false);
        }
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        ShowDiscountText();
        InitItemData();
        // Stopping by name halts whichever LoopFlash instance is running, because each cycle
        // restarts itself by the same name.
        StopCoroutine("LoopFlash");
        curBtn = null;
        index = -1;
        typeBetOn.Clear();
        curBet = string.Empty;
        // Both lists are cleared here regardless of what the dropdown listeners did while the
        // values were being reset.
        typeNum.Clear();

    }
    public void ShowDiscountText()
    {
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    public void ResetCurrentButton()
    {
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);

            // The placeholder is restored only on the stake button and only when no stake was
            // typed; a typed stake keeps showing its digits.
            if (curBet == string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }

            index = -1;
            curBtn = null;
        }
    }

    void LightBtn(bool a)
    {
        if (a)
        {

        }
        else
        {
            // A true argument leaves the button as it is; a false one shows the placeholder if no
            // stake was entered, otherwise hides it so the digits stay visible.
            if (curBet == string.Empty)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }}
    }

    void Update()
    {

    }

    void Start()
    {
        for (int j = 0; j < typeObj.Length; j++)
        {
            for (int k = 0; k < typeObj[j].options.Count - 1; k++)
            {
                // Every option except the last is localised: options 0 and 1 use keys 60 and 61,
                // options 2 and 3 use 58 and 59.
                typeObj[j].options[k].text = LocManager.GetInstance().GetText((GameTextKey)(k >= 2 ? k + 56 : k + 60));
                typeObj[j].transform.Find("ImageGuess/Text").GetComponent<Text>().text = LocManager.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_GUESS);
            }
        }
        txtOdds.verticalOverflow = VerticalWrapMode.Overflow;
    }

    IEnumerator LoopFlash()
    {
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        // Restarts itself by name, giving a 1.4 second on-off cycle that runs until a
        // StopCoroutine("LoopFlash") call.
        StartCoroutine("LoopFlash");
    }

    void SaveBet(UnityEngine.Transform nowBtn)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.bet;
        // OpenBtn must run before curBtn is updated, because it compares the new button with the
        // previous one to unhighlight it.
        OpenBtn(nowBtn);
        curBtn = nowBtn.gameObject;
        if (curBet != string.Empty)
        {
            nowBtn.Find("TextS").gameObject.SetActive(false);
            nowBtn.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            nowBtn.Find("TextNum").gameObject.SetActive(false);
        }
    }

    void ChangeTypeNum(int a, int b)
    {

        Debug.Log("当前X为:" + a + " 当前j为：" + b);
        // Here a is the chosen option and b the dropdown index; 4 removes that dropdown's pick.
        if (a == 4)
        {
            typeObj[b].transform.Find("ImageGuess").gameObject.SetActive(true);
            if (typeBetOn.Contains(b))
            {
                // The matching typeNum entry is removed by position before typeBetOn drops b,
                // keeping the pairs aligned.
                for (int i = 0; i < typeBetOn.Count; i++)
                {
                    if (typeBetOn[i] == b)
                    {
                        typeNum.RemoveAt(i);
                        break;
                    }
                }
                typeBetOn.Remove(b);
            }
        }
        else
        {
            typeObj[b].transform.Find("ImageGuess").gameObject.SetActive(false);
            if (typeBetOn.Contains(b))
            {
                for (int i = 0; i < typeBetOn.Count; i++)
                {
                    if (typeBetOn[i] == b)
                    {
                        // The new option replaces the old one in the same slot, so typeNum stays
                        // paired with typeBetOn.
                        typeNum[i] = a;
                        break;
                    }
                }
            }
            else
            {
                typeBetOn.Add(b);
                typeNum.Add(a);
            }
        }
        for (int i = 0; i < typeObj.Length; i++)
        {
            // Once two dropdowns hold picks, every other dropdown is masked and disabled, so the
            // UI cannot add a third pick.
            if (typeNum.Count == 2 && !(typeBetOn.Contains(i)))
            {
                Debug.Log("显示遮罩:" + i);
                typeObj[i].transform.Find("ImageMask").gameObject.SetActive(true);
                typeObj[i].enabled = false;
            }
            else
            {
                typeObj[i].transform.Find("ImageMask").gameObject.SetActive(false);
                typeObj[i].enabled = true;
            }
        }

        writeOdds();
        // The preview is cleared first and recalculated below only when both picks exist and a
        // stake is typed.
        SetDisCal(curDisNum, 0);

        if (typeNum.Count == 2)
        {
            Debug.Log("当前类型1:" + (typeBetOn[0] * 4 + typeNum[0] + 2001) + " 当前类型二为:" + (typeBetOn[1] * 4 + typeNum[1] + 2001));

            int curType1 = typeBetOn[0] * 4 + typeNum[0] + 2001;
             int curType2 = typeBetOn[1] * 4 + typeNum[1] + 2001;
             if (curBet != string.Empty)
            {
                SetDisCal(curDisNum, int.Parse(curBet));
            }

        }
        else
        {
            InitItemData();
        }

    }

    void onPlayBetDown()
    {

        SaveBet(payBet.transform);

    }

    public LotteryProto.oneBet BuildBetRequest()
    {
        LotteryProto.oneBet bet = new LotteryProto.oneBet();
        bet.countryType = UIGame40Root.GetInstance().curCountryId;
        // Game ids of 4 and above are sent as the room type directly; lower ids use speace4D.
        if(UIGame40Root.GetInstance().curGameId>=4)
            bet.roomType = UIGame40Root.GetInstance().curGameId;
        else
            bet.roomType = UIGame40Root.GetInstance().speace4D;
        // Requires two picks and a non-empty stake. Each code is dropdown index times 4 plus
        // option plus 2001, so dropdown 1 with option 2 gives 2007.
        bet.betType = typeBetOn[0] * 4 + typeNum[0] + 2001;
        bet.betType_2 = typeBetOn[1] * 4 + typeNum[1] + 2001;
        bet.betNumber = "0";
        // The stake is parsed as a long before scaling, so stake 5 with multiple 1000 gives 5000
        // without int arithmetic.
        bet.betJetton = (long.Parse(curBet)) * multiple;
        return bet;
    }

    public int GetBetAmount()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        return int.Parse(curBet) * multiple;
    }

    public int GetNetAmount()
    {
        // Requires a non-empty stake. Each result is truncated separately: stake 7, multiple 1 and
        // discount 500 give a net of 6.65, shown as 6, and a discount of 0.35, shown as 0.
        return (int)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * ((float)curDisNum / 10000));
    }

    public int GetDiscountedAmount()
    {
        return (int)(int.Parse(curBet) * multiple * ((float)curDisNum / 10000));
    }

    public int GetTypeCount()
    {
        return typeNum.Count;
    }

    public void SetDiscountFromRoom(LotteryProto.roomDisc a)
    {
        // Only the normal discount rate from the room is kept.
        curDisNum = a.disc_normal;
    }

    public void ApplyMultiple(int a)
    {
        // Scales the stake in every amount, preview and request.
        multiple = a;
    }

    void InitItemData()
    {
        // The dash placeholder uses a larger font than the odds value set in ShowOddsAmount.
        txtOdds.text = "-";
        txtOdds.fontSize = 80;
    }

    private void LightButton(Transform nowBtn, int flag)
    {
     
    }
    private void OpenBtn(Transform button)
    {
        // The account and item-status updates run on every press, including a press on the button
        // that is already current.
        UIGame40Root.GetInstance().AddBetToAccount();
        UIGame40Root.GetInstance().RefreshItemStatus();
        UIGame40Root.GetInstance().SetCurItemData(curItemId);

        button.Find("ImageBg").gameObject.SetActive(true);
        button.Find("Texth").gameObject.SetActive(false);
        StopCoroutine("LoopFlash");
        // The previous button is unhighlighted and restored through LightBtn while curBtn still
        // refers to it.
        if (curBtn != button.gameObject && curBtn != null)
        {
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            if (curBtn.name == "ButtonBet")
            {
                LightBtn(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                LightBtn(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    void SetDisCal(float disNum, int curBets)
    {
        // The preview scales the stake by multiple. For example, a stake of 3 with multiple 1000
        // and a discount of 500 shows a subtotal of 2850 and a discount of 150.
        txtSubtotal.text = CoinFormatter.MoneyMinus((int)(curBets * multiple - curBets * multiple * ((float)disNum / 10000)));
        txtDiscount.text = CoinFormatter.MoneyMinus((int)(curBets * multiple * ((float)disNum / 10000)));
        // When either the stake or the discount is zero, the value labels are hidden and their
        // placeholder children shown instead.
        if (curBets == 0 || disNum == 0)
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        }
        else
        {
            transform.Find("TextDis").GetComponent<Text>().enabled = true;
            transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }
    public void ShowOddsAmount(int a)
    {
        WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, a);
        txtOdds.fontSize = 25;
    }
    public void AppendBetDigit(int curNum)
    {
        // A value of -1 acts as a backspace and does nothing on an empty stake.
        if (curNum == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            // A leading 0 is ignored, and digits are accepted only while the stake is shorter than
            // betCount; with betCount 3, "125" takes no further digits.
            if (curBet == string.Empty && curNum != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += curNum;
            }
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += curNum;
            }
        }
        // With no current button, the stake changes without updating any label or preview.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet != string.Empty)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                SetDisCal(curDisNum, int.Parse(curBet));
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                // Deleting the last digit restarts the prompt flashing and clears the subtotal and
                // discount preview.
                StartCoroutine("LoopFlash");
                SetDisCal(0, 0);
            }
        }
    }
}
