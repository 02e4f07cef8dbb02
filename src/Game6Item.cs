/*
 * Runs one bet row of a lottery-style betting panel. It builds a stake digit by digit in curBet
 * and shows the odds, the discount and the discounted subtotal. It also packs the stake into a
 * LotteryProto.oneBet for the order. The shared UIGame40Root singleton supplies the maximum digit
 * count and the country, game and room values, and it is told when the row's pay-bet button is
 * clicked. The discount rate (from a roomDisc, in ten-thousandths) and the multiplier both start
 * at 0, so amounts stay 0 until both are set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each bet row has one instance. The serialized Text and Button references must be assigned in the
/// Inspector. The children looked up by name (ImageBg, TextS, TextNum, Texth, TextDis,
/// TextSubtotal) must exist, or Find returns null.
/// </summary>
public class Game6Item : MonoBehaviour {

    [SerializeField]
    private Text numsTit;
    [SerializeField]
    private Text numsBtn;
    [SerializeField]
    private Text txtOdds;
    [SerializeField]
    private Text txtDiscount;
    [SerializeField]
    private Text txtSubtotal;
    [SerializeField]
    private Button payBet;

    [HideInInspector]
    public int curItemId;
    

    /// <summary>
    /// Holds the stake typed so far as decimal digits, never with a leading zero. An empty value
    /// means no stake, and every getter that parses it throws, except GetBetAmount and GetBetTotal.
    /// </summary>
    private string curBet = string.Empty;
    private int curLuckNum = 0;
    private int targetLuckNum = 9;
    private string numType = string.Empty;
    /// <summary>
    /// Discount rate in ten-thousandths, so 500 means 5%. It stays 0 (no discount) until
    /// ApplyRoomDiscount or ApplyDiscountSettings sets it.
    /// </summary>
    private float curDisNum = 0;
    /// <summary>
    /// Factor applied to the typed stake in every amount. It is 0 until SetMultiplier or
    /// SetMultiple is called, so all totals are 0 before then.
    /// </summary>
    private int multiple = 0;
    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();
    /// <summary>
    /// Writes the odds through WriteAllCoinData, then enables the label and hides its Texth
    /// placeholder child.
    /// </summary>
    public void ShowOdds(int odds)
    {       
        WriteAllCoinData.SetOddsMultiplierLabel(txtOdds,odds);   
        txtOdds.GetComponent<Text>().enabled = true;
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
    }
    /// <summary>
    /// Returns the button to its idle look (no highlight, prompt or number; placeholder shown),
    /// restores the discount and subtotal placeholders and clears the stake.
    /// </summary>
    public void ResetBet()
    {        
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);         
        ResetDiscountView();

        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = string.Empty;
    }
    private void Start()
    {

    }
    private void Update()
    {
             
        
    }
    //回复
    public void ResetBetState()
    {
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        ResetDiscountView();

        curBet = string.Empty;
        curLuckNum = 0;
        targetLuckNum = 9;
        numType = string.Empty;
    }
    /// <summary>
    /// Subscribes the click handler each time the object is enabled. OnDisable removes it, so
    /// repeated enable/disable cycles do not stack handlers.
    /// </summary>
    void OnEnable()
    {
        payBet.onClick.AddListener(Handle_OnClick);
    }
    /// <summary>
    /// A value of -1 acts as backspace. Any other value is appended as a digit while the length is
    /// below the root's betCount, and a 0 is refused while the stake is empty. Example with
    /// betCount 3: "" + 0 stays "", "" + 1 gives "1", "12" + 5 gives "125", "125" + 7 stays "125",
    /// and -1 then gives "12".
    /// </summary>
    public void AppendBetDigit(int str)
    {
        if (str == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
                          
        }
        else
        {
            if (curBet == string.Empty && str != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)              
                curBet += str;
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)             
                curBet += str;
        }
        // A non-empty stake stops the prompt blink and shows the number with live totals. An empty
        // stake hides the number, restarts the blink and resets the totals to placeholders.
        if (curBet != string.Empty)
        {            
            StopCoroutine("LoopFlash");
            // betCount must keep the digits within int range, or int.Parse throws
            // OverflowException.
            ShowSubTotal(curDisNum, int.Parse(curBet));
            payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet; 
            payBet.transform.Find("TextS").gameObject.SetActive(false);         
            payBet.transform.Find("TextNum").gameObject.SetActive(true);         
        }
        else
        {
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            ShowSubTotal(0, 0);
        }       
    }

    /// <summary>
    /// Applies the same editing and display rules as AppendBetDigit.
    /// </summary>
    public void AppendBetInput(int str)
    {
        if (str == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else
        {
            if (curBet == string.Empty && str != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
                curBet += str;
            else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
                curBet += str;
        }
        if (curBet != string.Empty)
        {
            StopCoroutine("LoopFlash");
            ShowSubTotal(curDisNum, int.Parse(curBet));
            payBet.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
            StartCoroutine("LoopFlash");
            ShowSubTotal(0, 0);
        }
    }

    
    /// <summary>
    /// The button shows the raw id and the title shows it one-based, so id 0 gives "0" and "1.".
    /// </summary>
    public void SetItemIndex(int AllItemId)
    {

        curItemId = AllItemId;
        numsBtn.text = AllItemId.ToString();
        numsTit.text = (curItemId + 1) + ".";
    }

    /// <summary>
    /// 创建订单第一步===上传区域折扣
    /// </summary>
    public void ApplyRoomDiscount(LotteryProto.roomDisc proto)
    {
        // Only disc_normal is read. It becomes the rate that every amount getter and ShowSubTotal
        // divide by 10000.
        curDisNum = proto.disc_normal;
    }

    /// <summary>
    /// 创建订单第二步===获取具体下注项
    /// </summary>
    public LotteryProto.oneBet BuildBetProto()
    {
        LotteryProto.oneBet oneBet=new LotteryProto.oneBet();
        oneBet.countryType=UIGame40Root.GetInstance().curCountryId;

        // Game ids of 4 or more are used directly as the room type. Lower ids fall back to the
        // root's speace4D value.
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            oneBet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else {
            oneBet.roomType = UIGame40Root.GetInstance().speace4D;
        }
        // The bet type is the fixed 201, and the bet number is the row's id as text.
        oneBet.betType=201;
        oneBet.betNumber=curItemId.ToString();        
        // This needs a non-empty stake, because long.Parse throws FormatException on an empty
        // string. Example: "25" with multiple 10 gives 250.
        oneBet.betJetton=long.Parse(curBet) * multiple;
        return oneBet;
    }

    /// <summary>
    /// 下注金额
    /// </summary>
    public int GetBetAmount()
    {
        // Returns 0 for an empty stake instead of parsing. Otherwise it returns an int product,
        // such as "25" × 10 = 250.
        if (curBet == string.Empty)
            return 0;
        else
            return int.Parse(curBet) * multiple;
    }

    /// <summary>
    /// 下注金额
    /// </summary>
    public int GetBetTotal()
    {
        // Gives the same result as GetBetAmount.
        if (curBet == string.Empty)
            return 0;
        else
            return int.Parse(curBet) * multiple;
    }
     void OnDisable()
    {

        payBet.onClick.RemoveListener(Handle_OnClick);

    }

    /// <summary>
    /// Sets the same id and labels as SetItemIndex.
    /// </summary>
    public void SetItemId(int itemId)
    {
        curItemId = itemId;
        numsBtn.text = itemId.ToString();
        numsTit.text = (curItemId + 1) + ".";
    }

    public int GetItemId()
    {
        return curItemId;
    }

    public int GetItemIndex()
    {
        return curItemId;
    }

    /// <summary>
    /// Builds the same oneBet as BuildBetProto, with the same room choice, type 201 and stake ×
    /// multiple.
    /// </summary>
    public LotteryProto.oneBet BuildBetMessage()
    {
        LotteryProto.oneBet oneBet = new LotteryProto.oneBet();
        oneBet.countryType = UIGame40Root.GetInstance().curCountryId;

        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            oneBet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            oneBet.roomType = UIGame40Root.GetInstance().speace4D;
        }
        oneBet.betType = 201;
        oneBet.betNumber = curItemId.ToString();
        oneBet.betJetton = long.Parse(curBet) * multiple;
        return oneBet;
    }
    /// <summary>
    /// 折扣金额
    /// </summary>
    public long GetDiscountValue()
    {
        // Stake × multiple is computed in int, then scaled by the rate, and the cast truncates
        // toward zero. For example, 250 at rate 500 gives 12.5, which becomes 12. An empty stake
        // throws.
        return (long)(int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }

    /// <summary>
    /// 折扣金额+下注金额
    /// </summary>
    private void ShowSubTotal(float curDisNum, int curBetNum)
    {
        // Both labels truncate through an int cast. Stake 25, multiple 10 and rate 500 give a
        // subtotal of 250 − 12.5 = 237.5, shown as 237, and a discount of 12. The curDisNum
        // parameter shadows the field, so ShowSubTotal(0, 0) shows zeros whatever rate is stored.
        txtSubtotal.text = CoinFormatter.MoneyMinus((int)((curBetNum * multiple) - (curBetNum * multiple) * (curDisNum / 10000f)));
        txtDiscount.text = CoinFormatter.MoneyMinus((int)(curBetNum * multiple * (curDisNum / 10000f)));
        // A zero stake swaps both amount texts for their Texth placeholders. Any other stake shows
        // the amounts.
        if (curBetNum == 0)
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
    /// <summary>
    /// 折扣下注金额
    /// </summary>
    public long GetNetAmount()
    {
        // Gross minus discount is computed in float before truncation. So 250 at rate 500 gives
        // 237 here while GetDiscountValue gives 12, and the two need not add back to the gross.
        return (long)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }
    /// <summary>
    /// 折扣下注金额
    /// </summary>
    public long GetSubtotalAmount()
    {
        // Uses the same formula and truncation as GetNetAmount.
        return (long)(int.Parse(curBet) * multiple - int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }
    /// <summary>
    /// 设置折扣
    /// </summary>
    public void ApplyDiscountSettings(LotteryProto.roomDisc zhe)
    {
        // Stores disc_normal the same way ApplyRoomDiscount does.
        curDisNum = zhe.disc_normal;
    }
    /// <summary>
    /// 折扣金额
    /// </summary>
    public long GetDiscountAmount()
    {
        // Uses the same formula and truncation as GetDiscountValue.
        return (long)(int.Parse(curBet) * multiple * (curDisNum / 10000f));
    }
    /// <summary>
    /// 初始折扣和下注金额
    /// </summary>

    public void ResetDiscountView()
    {
        // Hides the discount and subtotal amounts and shows their Texth placeholders, the same
        // state ShowSubTotal sets for a zero stake.
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    /// <summary>
    /// 初始折扣和下注金额
    /// </summary>
    public void ResetDiscountLabels()
    {
        // Sets the same placeholder state as ResetDiscountView.
        transform.Find("TextDis").GetComponent<Text>().enabled = false;
        transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }
    

    /// <summary>
    /// Shows TextS for 0.7 s, hides it for 0.7 s, then starts a new instance by name. Starting it
    /// by string lets StopCoroutine("LoopFlash") end the cycle at any point.
    /// </summary>
    IEnumerator LoopFlash()
    {
        payBet.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");

    }
    /// <summary>
    /// Ends the blinking and the highlight. The placeholder comes back only when no stake is typed;
    /// otherwise the number stays visible.
    /// </summary>
    public void HandlePayBetExit()
    {

        StopCoroutine("LoopFlash");
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        if (curBet == string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("Texth").gameObject.SetActive(true);
        }

    }
    private void Handle_OnClick()
    {
        // The root is switched to bet mode and refreshed before this row is made current. Then the
        // button gets its highlight and loses its placeholder.
        UIGame40Root.GetInstance().btnData=UIGame40Root.ButtonMode.bet;
        UIGame40Root.GetInstance().AddBetToAccount();
        UIGame40Root.GetInstance().RefreshItemStatus();
        UIGame40Root.GetInstance().SetCurItemData(curItemId);
        payBet.transform.Find("ImageBg").gameObject.SetActive(true);
        payBet.transform.Find("Texth").gameObject.SetActive(false);
        // With a stake the number is shown. Without one the prompt blinks until a digit is typed
        // or the exit or release handler stops it.
        if (curBet != string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            payBet.transform.Find("TextNum").gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// 设置倍数
    /// </summary>
    public void SetMultiplier(int num)
    {
        // Only stores the factor. Amounts already on screen are refreshed at the next digit edit.
        multiple = num;
    }

    /// <summary>
    /// 设置倍数
    /// </summary>
    public void SetMultiple(int num)
    {
        // Stores the factor the same way SetMultiplier does.
        multiple = num;
    }


    /// <summary>
    /// Shows the odds the same way ShowOdds does.
    /// </summary>
    public void ShowOddsText(int odds)
    {       
        WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, odds);
        txtOdds.GetComponent<Text>().enabled = true;
        txtOdds.transform.Find("Texth").gameObject.SetActive(false);        
    }
    /// <summary>
    /// Ends the blink and highlight under the same rules as HandlePayBetExit.
    /// </summary>
    public void HandlePayBetRelease()
    {
        StopCoroutine("LoopFlash");
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        if (curBet == string.Empty)
        {
            payBet.transform.Find("TextS").gameObject.SetActive(false);
            payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }
}
