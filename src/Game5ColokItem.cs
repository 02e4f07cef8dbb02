/*
 * Drives one bet row of a number game: four position buttons each hold one digit, and a stake
 * button holds an amount typed digit by digit. Clicking a button selects it through ClearAllDta,
 * which notifies UIGame40Root and moves the highlight off the previous selection. An empty
 * selection blinks its TextS child through the self-restarting LoopFlash coroutine. SetNumBet
 * stores a digit at the selected position, moves the selection to the stake button and masks the
 * other empty positions. SetDataType then derives the bet type code and the discount rate from
 * whichever position is filled. multiple starts at 0, so every amount this row reports stays 0
 * until SetMultiple is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game5ColokItem : MonoBehaviour{


    [SerializeField]
    private Button[] numsBtn;//按钮数组

    [SerializeField]
    private Text txtType;//当前文本类型

    [SerializeField]
    private Text txtOdds;//赔率文本

    [SerializeField]
    private Text txtDiscount;//折扣类型

    [SerializeField]
    private Text txtSubtotal;//小计类型

    [SerializeField]
    private Button payBet;//花注


    [HideInInspector]
    public int curItemId;//当前列的id

    /// <summary>
    /// Position of the selected digit button, or -1 when none is selected; selecting the stake
    /// button leaves it at the last digit position.
    /// </summary>
    private int index = -1;//目前操作的按钮的索引

    /// <summary>
    /// One slot per position button, -1 meaning unset.
    /// </summary>
    private int[] numBet = { -1,-1,-1,-1};//投注的数字集合
    /// <summary>
    /// Stake kept as a digit string, empty when nothing has been typed; it is parsed on every
    /// amount calculation.
    /// </summary>
    private string curBet= string.Empty;//当前的投注金额

    private bool openFlash = false;//是否开启闪烁

    private GameObject curBtn;//当前按钮

    private int curLuckNum=0;//当前的中奖数字

    private int targetLuckNum = 9;//目标中奖数字

    private int numType=0;//投注类型

    /// <summary>
    /// Discount rate in ten-thousandths, so 500 means 5%; it is reset to 0 whenever no position is
    /// filled.
    /// </summary>
    private float curDisNum;//当前折扣比例

    /// <summary>
    /// Final number chosen by StartNumberAnimation after avoiding a repeat of the old digit.
    /// </summary>
    private int stopLucklyNum=0;//停止的数字

    /// <summary>
    /// Factor applied to the typed stake in every amount calculation.
    /// </summary>
    private int multiple=0;//倍数

    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();//当前房间的折扣表


    /// <summary>
    /// 外部添加当前的Item id
    /// </summary>
    /// <param name="itemId"></param>
    public void SetItemIdAndTitle(int itemId)
    {
        this.curItemId = itemId;
        // The title is 1-based, so item id 0 shows "1.".
        this.transform.Find("TextTitle").GetComponent<Text>().text = (curItemId + 1) + ".";
    }

    /// <summary>
    /// 清空数据
    /// </summary>
    private void ClearAllDta(Transform curTran)
    {
        
        // Stopping the blink before switching buttons keeps the old button from blinking on after
        // it loses focus.
        this.StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().AddBetToAccount();

        UIGame40Root.GetInstance().RefreshItemStatus();


        UIGame40Root.GetInstance().SetCurItemData(curItemId);

        

        // Each button has an ImageBg highlight and a Texth placeholder; the new selection shows
        // the highlight and hides the placeholder.
        curTran.Find("ImageBg").gameObject.SetActive(true);

        curTran.Find("Texth").gameObject.SetActive(false);
        //关闭上一个按钮的显示
        if (curBtn != curTran.gameObject && curBtn != null)
        {
            // curBtn and index still describe the previous button here, because callers overwrite
            // them only after this method returns.
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);

            // The stake button is recognised by its object name ButtonBet; any other name is
            // treated as a digit button.
            if (curBtn.name == "ButtonBet")
            {
                SetBtnText(false);


                Debug.Log("上一个按钮是钱");
            }
            else
            {
                SetBtnText(true);


                Debug.Log("上一个按钮是数字");

            }
        }

    }

    /// <summary>
    /// 展示相关文字
    /// </summary>
    public void ResetOddsDisplay()
    {

        txtOdds.GetComponent<Text>().enabled = false;


        txtOdds.transform.Find("Texth").gameObject.SetActive(true);

        this.transform.Find("TextDis").GetComponent<Text>().enabled = false;

        this.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;

        this.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;

        this.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;



    }

    /// <summary>
    /// Listeners are added on every enable and all of them are removed on disable, so re-enabling
    /// does not stack duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        //添加点击事件
        for (int i = 0; i < 4; i++)
        {
            // Copying the loop variable gives each lambda its own position instead of the value
            // the loop ends on.
            var btnIndex = i;

            numsBtn[i].onClick.AddListener(() => { ClickNumBtn(numsBtn[btnIndex].transform, btnIndex); });
        }

        payBet.onClick.AddListener(OnClickClear);
    }

    private void OnDisable()
    {
        //移除点击事件
        for (int i = 0; i < 4; i++)
        {
            numsBtn[i].onClick.RemoveAllListeners();

        }
        payBet.onClick.RemoveAllListeners();
    }

    

    /// <summary>
    /// 将金额按钮文字设置为默认文字
    /// </summary>
    private void SetBtnText(bool isZero)
    {
        // isZero true means the previous button was a digit button, judged by numBet[index]; false
        // means the stake button, judged by curBet. In both cases the placeholder comes back only
        // when the button holds nothing.
        if (isZero)
        {
            //设置正常开奖闪烁


            if (numBet[index] == -1)
            {

                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
        else
        {
            //设置正常开奖闪烁

            if (curBet == string.Empty)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// 获取当前投注的类型
    /// </summary>
    /// <returns></returns>
    public int GetBetType()
    {
        return numType;
    }

    /// <summary>
    /// 点击数字按钮
    /// </summary>
    private void ClickNumBtn(Transform curTran, int curIndex)
    {
        // The mode tells UIGame40Root that keypad input now targets a digit position.
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.num;
        //清除数据并添加数据

        ClearAllDta(curTran);

        index = curIndex;

        curBtn = curTran.gameObject;

        // A filled position shows its digit; an empty one starts blinking and hides the number
        // text.
        if (numBet[curIndex] != -1)
        {
            curTran.Find("TextS").gameObject.SetActive(false);

            curTran.Find("TextNum").gameObject.SetActive(true);
            
        }
        else
        {
            this.StartCoroutine("LoopFlash");

            curTran.Find("TextNum").gameObject.SetActive(false);

        }
    }


    /// <summary>
    /// 清除点击效果
    /// </summary>
    public void ClearSelection()
    {

        // Does nothing when no button is selected.
        if (curBtn != null)
        {
            this.StopCoroutine("LoopFlash");

            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);


            // Restores the placeholder only for an empty selection: an unset digit position, or a
            // stake button with no amount.
            if (index != -1 && numBet[index] == -1 && curBtn.name != "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);

                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }

            if(curBet== string.Empty && curBtn.name == "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);

                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }

            index = -1;

            curBtn = null;
        }
    }

    /// <summary>
    /// 获取当前投注的金额
    /// </summary>
    /// <returns></returns>
    public int GetBetAmount()
    {
        if (curBet == string.Empty)
        {
            return 0;
        }
        else
        {

            // Example: stake "20" with multiple 100 returns 2000; the product is computed in int.
            return int.Parse(curBet) * multiple;
        }

    }


    /// <summary>
    /// 创建一条投注数据
    /// </summary>
    public LotteryProto.oneBet CreateBetRequest()
    {
        // curBet must be non-empty, because long.Parse would throw on an empty string.
        LotteryProto.oneBet oneItem = new LotteryProto.oneBet();

        //赋值该条记录

        oneItem.countryType = UIGame40Root.GetInstance().curCountryId;//当前国家


        oneItem.roomType = 3;//房间类型

        oneItem.betType = numType;//当前的投注类型


        string tempNum = string.Empty;

        // Only filled positions contribute, in position order; for example, only position 2 set to
        // 7 gives "7".
        for (int i = 0; i < numBet.Length; i++)
        {
            if (numBet[i] != -1)
            {
                tempNum += numBet[i];
            }
        }
        oneItem.betNumber = tempNum;//投注的号码0 1 2

        // Parsed as long here, so the stake-times-multiple product is computed in 64-bit
        // arithmetic.
        oneItem.betJetton = long.Parse(curBet) * multiple;//投注的多少金额

        oneItem.betType_2 = 0;//投注的类型

        oneItem.betActualJetton = 0;//实际投注金额


        return oneItem;

    }


    /// <summary>
    /// 获取投注的位置集合
    /// </summary>
    /// <returns>返回每个位置的数字，未选为-1</returns>
    public int[] GetNumBetArray()
    {
        // Returns the live array rather than a copy, so a caller writing to it changes this row's
        // bet.
        return numBet;
    }



    /// <summary>
    /// 重置按钮是否可点击
    /// </summary>
    void SetReset(bool isMask)
    {
        // Only unset positions are touched; with isMask true they are covered and their Button
        // disabled, and false re-enables them. A filled position always stays clickable.
        for (int i = 0; i < numBet.Length; i++)
        {
            if (numBet[i] == -1)
            {
                numsBtn[i].transform.Find("ImageMask").gameObject.SetActive(isMask);
                numsBtn[i].GetComponent<Button>().enabled = !isMask;
            }

        }
    }


    /// <summary>
    /// 开始闪烁效果
    /// </summary>
    IEnumerator LoopFlash()
    {
        // Shows TextS for 0.7 s, hides it for 0.7 s, then starts a fresh run under the same name,
        // so StopCoroutine("LoopFlash") can end the cycle at any point.
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        this.StartCoroutine("LoopFlash");
    }


    /// <summary>
    /// 清除所有数据
    /// </summary>
    public void ResetBetState()
    {
        // Each button returns to its empty look: no highlight, blink or number, no mask or spinner
        // child, placeholder shown.
        for (int i = 0; i < numsBtn.Length; i++)
        {
            numBet[i] = -1;

            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);

            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);

            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);

            numsBtn[i].transform.Find("ImageMask").gameObject.SetActive(false);

            numsBtn[i].transform.Find("GameObject").gameObject.SetActive(false);

            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);

        }




        txtType.GetComponent<Text>().enabled = false;

        txtType.transform.Find("Texth").gameObject.SetActive(true);

        txtOdds.GetComponent<Text>().enabled = false;

        txtOdds.transform.Find("Texth").gameObject.SetActive(true);

        payBet.transform.Find("ImageBg").gameObject.SetActive(false);

        payBet.transform.Find("TextS").gameObject.SetActive(false);

        payBet.transform.Find("TextNum").gameObject.SetActive(false);

        payBet.transform.Find("Texth").gameObject.SetActive(true);

        // multiple, discT and curDisNum are kept, so the row keeps its room settings after a
        // reset.
        ResetOddsDisplay();

        SetReset(false);

        this.StopCoroutine("LoopFlash");
        openFlash = false;

        curBtn = null;

        index = -1;//目前操作的按钮的索引

        for (int i = 0; i < numBet.Length; i++)
        {
            numBet[i] = -1;
        }

        curBet = string.Empty;//当前的投注金额

        curLuckNum = 0;//当前的中奖数字

        targetLuckNum = 9;//目标中奖数字

        numType = 0;//投注类型
    }




    /// <summary>
    /// 点击投注按钮
    /// </summary>
    private void ClickBetBtn(Transform curTran)
    {
        // The mode tells UIGame40Root that keypad input now edits the stake.
        UIGame40Root.GetInstance().btnData = UIGame40Root.ButtonMode.bet;

        //清空数据并添加数据
        ClearAllDta(curTran);


        curBtn = curTran.gameObject;


        // Shows the typed amount if there is one, otherwise blinks.
        if (curBet!=string.Empty)
        {
            curTran.Find("TextS").gameObject.SetActive(false);

            curTran.Find("TextNum").gameObject.SetActive(true);

        }
        else
        {

            this.StartCoroutine("LoopFlash");

            curTran.Find("TextNum").gameObject.SetActive(false);

        }

    }



    public void StartNumberAnimation(int targetLuckNum)
    {

        int oldLuckNum = 0;//上一个原始的数字

        // An unset position counts as 0 for the spin start, and index must point at a valid
        // position.
        if (numBet[index] != -1)
        {
            oldLuckNum = numBet[index];
            
        }

        // The spin must land on a different digit than it starts from: 0 becomes 1, 9 becomes 0,
        // and any other digit moves up by one, so old 4 and target 4 spin 4→5.
        if (oldLuckNum == targetLuckNum)
        {
            if (targetLuckNum == 0)
                targetLuckNum = 1;
            else if (targetLuckNum == 9)
                targetLuckNum = 0;
            else
                targetLuckNum++;

        }

        stopLucklyNum = targetLuckNum;

        
        //设置旋转数字

        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().BeginSpin(oldLuckNum, targetLuckNum);
        
    }




    /// <summary>
    /// 追加或删除投注金额的一位数字（-1为删除）
    /// </summary>
    public void AppendDigit(int changeCost)
    {



        // -1 removes the last digit, and deleting from an empty stake does nothing.
        if (changeCost == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else if (curBet == string.Empty && changeCost != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += changeCost;
        }
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += changeCost;
        }


        if (curBtn != null)
        {

            this.StopCoroutine("LoopFlash");

            if (curBet != string.Empty)
            {
                // Redraws the discount and subtotal with the current rate after each edit.
                ChangeDis(curDisNum, int.Parse(curBet));

                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;

                curBtn.transform.Find("TextS").gameObject.SetActive(false);

                curBtn.transform.Find("TextNum").gameObject.SetActive(true);

            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);

                // An emptied stake blinks again and clears the discount and subtotal figures.
                this.StartCoroutine("LoopFlash");

                //改变数据
                ChangeDis(0, 0);
            }
        }
    }

    /// <summary>
    /// 改变数字  
    /// </summary>
    public void SetNumBet(int changeCost)
    {
        if (curBtn != null)
        {
            this.StopCoroutine("LoopFlash");


            // Passing -1 clears the selected position.
            numBet[index] = changeCost;


            if (changeCost != -1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = changeCost.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);


                // After a digit is set, the selection jumps to the stake button, and the other
                // empty positions are locked so only one position carries a digit.
                ClickBetBtn(payBet.transform);

                SetReset(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                this.StartCoroutine("LoopFlash");

                SetReset(false);
            }

            // Recomputes the type and discount from the updated positions.
            SetDataType();

        }


    }


    public void ShowCalendarAnimation()
    {

        // Requires a selected button with a CalendarAni on its child named GameObject.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().FinishAnimation();

    }


    /// <summary>
    /// 获取折扣金额
    /// </summary>
    /// <returns></returns>
    public long GetDiscountAmount()
    {
        // curBet must be non-empty. Example: stake 20, multiple 100, rate 300 gives 2000 × 0.03 =
        // 60.
        return (long)(int.Parse(curBet) * multiple * (curDisNum / 10000));
    }

    /// <summary>
    /// 改变折扣类型
    /// </summary>
    /// <param name="curDiscount"></param>
    /// <param name="curBet"></param>

    private void ChangeDis(float curDiscount, int curBet)
    {
        Debug.Log("当前的：" + curDiscount + "  当前押注的钱数为" + curBet);

        // With no bet type yet, it returns before the visibility toggles below, leaving the labels
        // as they were.
        if (numType == 0)
        {
            Debug.Log("需要写入当前的类型");
            return;
        }
        else
        {
            // The display scales the stake by multiple. For example, bet 5 with multiple 1000 and
            // discount 500 gives discount 5000*0.05 = 250 and subtotal 5000-250 = 4750.
            txtSubtotal.text = CoinFormatter.MoneyMinus((int)(curBet * multiple - (curBet * multiple * (curDiscount / 10000))));

            txtDiscount.text = CoinFormatter.MoneyMinus((int)(curBet * multiple * (curDiscount / 10000)));
        }

        // A zero stake shows the placeholders instead of the figures.
        if (curBet == 0)
        {
            this.transform.Find("TextDis").GetComponent<Text>().enabled = false;

            this.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;

            this.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;

            this.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        }
        else
        {
            this.transform.Find("TextDis").GetComponent<Text>().enabled = true;

            this.transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;

            this.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;

            this.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }

    /// <summary>
    /// 获取扣除折扣后的金额
    /// </summary>
    /// <returns></returns>
    public long GetNetAmount()
    {
        // Stake times multiple minus the discount; with stake 20, multiple 100 and rate 300 this
        // is 2000 − 60 = 1940.
        return (long)((int.Parse(curBet) * multiple) - (int.Parse(curBet) * multiple * (curDisNum / 10000)));
    }



    /// <summary>
    /// 改变倍数与当前的倍数
    /// </summary>
    public void SetMultiple(int num)
    {
        multiple = num;
    }


    /// <summary>
    /// 设置当前房间的折扣表
    /// </summary>
    public void SetDiscountTable(LotteryProto.roomDisc disc)
    {
        discT = disc;
    }


    /// <summary>
    /// 更改显示内容
    /// </summary>
    public void SetOddsValue(int num)
    {


        // The label is formatted first and only then shown in place of its placeholder.
        WriteAllCoinData.SetOddsMultiplierLabel(txtOdds,num);

        txtOdds.GetComponent<Text>().enabled = true;

        txtOdds.transform.Find("Texth").gameObject.SetActive(false);
    }


    /// <summary>
    /// 点击花注按钮
    /// </summary>
    private void OnClickClear()
    {
        // The stake button's click selects it in the same way SetNumBet does.
        ClickBetBtn(payBet.transform);
    }


    /// <summary>
    /// 设置投注数据类型
    /// </summary>
    private void SetDataType()
    {
        curDisNum = 0;

        string nowType = "-";

        numType = 0;

        txtType.fontSize = 30;

        // Positions are checked in order 0 to 3 and the first filled one sets the type code 101 to
        // 104. All four types use the room's normal discount rate.
        if (numBet[0] != -1)
        {
            nowType = "As";
            numType = 101;
            curDisNum = discT.disc_normal;

        }
        else if (numBet[1] != -1)
        {
            nowType = "Kop";
            numType = 102;
            curDisNum = discT.disc_normal;

        }
        else if (numBet[2] != -1)
        {
            nowType = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Head);
            // The localised text is drawn at size 25 instead of 30.
            txtType.fontSize = 25;

            numType = 103;
            curDisNum = discT.disc_normal;

        }
        else if (numBet[3] != -1)
        {
            nowType = LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_Tail);

            numType = 104;
            curDisNum = discT.disc_normal;

        }
        else
        {
            // With nothing filled, numType and curDisNum stay 0 and the type label falls back to
            // its placeholder.
            txtType.GetComponent<Text>().enabled = false;

            txtType.transform.Find("Texth").gameObject.SetActive(true);
            return;
        }

        txtType.GetComponent<Text>().enabled = true;

        txtType.transform.Find("Texth").gameObject.SetActive(false);

        txtType.text = nowType;

        // With no stake, the discount figures are left as they are.
        if (curBet != string.Empty)
        {
            //改变数据
            ChangeDis(curDisNum, int.Parse(curBet));
        }



    }


}
