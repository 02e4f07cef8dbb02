/*
 * Fills one row of a bet list from a bet amount, a bet string and a room's settings, and lets the
 * row ask to be removed. ShowBetNumbers first resets the row's widgets. It then sorts the bet
 * string into a 4D, 3D or front, middle or rear 2D bet, places its digits on four number buttons,
 * and writes the discount and subtotal. That class becomes a numeric bet type, raised by 20 when
 * UIGame40Root's speace4D is 2, which is matched in turn against the room's block list, its odds
 * table and, through ForOdds, its fixed odds, so later steps overwrite earlier labels. The clear
 * button reports curItemId through clearD, and is wired only while the component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

public class Game3Item : MonoBehaviour
{
    /// <summary>
    /// 委托事件
    /// </summary>
    /// <param name="itemId"></param>
    public delegate void ClearHandler(int itemId);
    /// <summary>
    /// Assigned by whoever owns the row; OnClear_Func calls Invoke on it with no null check, so it
    /// must be set before the clear button can be clicked.
    /// </summary>
    public ClearHandler clearD;

    /// <summary>
    /// Indexed 0 to 3, so at least four buttons are needed, and each one needs a child named
    /// TextNum; digits are right-aligned into these slots.
    /// </summary>
    [SerializeField]
    private Button[] numsBtn;
    /// <summary>
    /// Shows 2D, 3D or 4D; its child TYPEM holds the localized front, middle or rear label and is
    /// turned on only for 2D bets.
    /// </summary>
    [SerializeField]
    private Text txtType;
    /// <summary>
    /// Main odds label, or BLOCK for a blocked number; its children TextOdds1 and TextOdds2 are
    /// shown only for bet types 21 and 22.
    /// </summary>
    [SerializeField]
    private Text txtOdds;
    [SerializeField]
    private Text txtDiscount;
    [SerializeField]
    private Text txtSubtotal;
    /// <summary>
    /// Its TextNum child shows the raw bet amount string passed as val.
    /// </summary>
    [SerializeField]
    private Button payBet;
    [SerializeField]
    private Button btnClear;

    private int index = -1;
    [HideInInspector]
    public int curItemId = -1;

    private int[] numBet = new int[4] { -1, -1, -1, -1 };
    private bool openFlash = false;
    private GameObject curBtn = null;
    private string curBet = string.Empty;//当前的投注内容
    private int curLuckNum = 0;//当前彩票数
    private int targetLuckNum = 9;//彩票数目标

    /// <summary>
    /// Set in ShowBetNumbers: 1 for 4D, 2 for 3D, and 3, 4 and 5 for front, middle and rear 2D,
    /// plus 20 when speace4D is 2; matched against betType in blockNum, odds and specailOdds.
    /// </summary>
    private int numType = 0;//游戏类型
    private int disNum = 0;//折扣
    /// <summary>
    /// Copied from the room on every show and multiplied into the amount before the discount is
    /// taken.
    /// </summary>
    private int multiple = 0;//倍数

    /// <summary>
    /// 固定赔率
    /// </summary>
    /// <param name="oj"></param>
    /// <param name="oi"></param>
    /// <param name="type"></param>
    /// <param name="txtOdds"></param>
    private void ForOdds(LotteryProto.oneRoom oj
        , int oi, string type, Text txtOdds)
    {
        // Only the first specailOdds group whose betType equals oi is searched, because the outer
        // break leaves the loop once that group is found, whether or not a detail matched. If
        // nothing matches, the label keeps the text it already had, here the value from the
        // odds-table step.
        for (int i = 0; i < oj.specailOdds.Length; i++)
        {
            if (oj.specailOdds[i].betType == oi)
            {
                for (int j = 0; j < oj.specailOdds[i].detail.Length; j++)
                {
                    // An exact string compare of specalNum against type, so the caller chooses
                    // which form of the bet string is matched.
                    if (oj.specailOdds[i].detail[j].specalNum == type)
                    {
                        WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, oj.specailOdds[i].detail[j].odds);
                        break;
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// val is the bet amount as integer text and goes through long.Parse, so non-numeric text
    /// throws a FormatException partway through the update. val1 is the bet string, either plain
    /// digits or two digits followed by F, M or R.
    /// </summary>
    public void ShowBetNumbers(int id, string val, string val1, LotteryProto.oneRoom betInfo)
    {
        curItemId = id;
        multiple = betInfo.multiple;
        // Cleared at the start, so a bet with a suffix letter has an empty curBet until the 2D
        // branch below fills it.
        curBet = string.Empty;
        Debug.Log("当前ID为: " + (id + 1) + " 当前数字为：" + val1);
        // Suffixed bets skip the direct digit copy; the switch further down places their two
        // digits.
        if (val1.Contains("F") || val1.Contains("M") || val1.Contains("R"))
        {

        }
        else
        {
            for (int j = val1.Length - 1; j >= 0; j--)
            {
                // Digits are right-aligned. A string of four or more characters maps character j
                // to slot j, and a shorter one maps it to slot j+1. For "123", slots 1, 2 and 3
                // get 1, 2 and 3, and slot 0 keeps its old text until the 3D branch hides it.
                numsBtn[val1.Length >= 4 ? j : (j + 1)].transform.Find("TextNum").GetComponent<Text>().text = val1[j].ToString();
            }

            curBet = val1;
        }

        // Every slot is shown again because an earlier call on the same row may have hidden some
        // of them.
        for (int j = 0; j < 4; j++)
        {
            numsBtn[j].transform.Find("TextNum").gameObject.SetActive(true);
        }
        // The stored Screen preference picks the x position; y 0 is the resting height used by 3D
        // and 4D rows.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, 0);
        }
        else
        {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-232, 0);
        }

        // Hidden by default and shown again only in the 2D branch.
        txtType.transform.Find("TYPEM").gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            // Only moved when Screen is 1; otherwise the label stays where the last call left it.
            txtOdds.transform.localPosition = new Vector3(-39, 18f, 0);
        }

        // Both sub-odds labels start hidden and are shown only for bet types 21 and 22 at the end.
        txtOdds.transform.Find("TextOdds1").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);

        // A bet counts as 2D when it is three characters with an F, or when it contains M or R
        // anywhere. curBet then becomes its first two characters, so "47M" gives curBet "47".
        if ((val1.Length == 3 && val1.Contains("F")) || val1.Contains("M") || val1.Contains("R"))
        {

            curBet = val1[0].ToString() + val1[1].ToString();
            // Raised to y 16 while the TYPEM label is shown.
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, 16);
            }
            else
            {
                txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-232, 16);
            }

            txtType.transform.Find("TYPEM").gameObject.SetActive(true);
            txtType.text = "2D";
            // The discount is amount × multiple × disc_2d / 10000, cut to a whole number by the
            // long cast. With val "100", multiple 2 and disc_2d 500, that is 200 × 0.05 = 10, and
            // the subtotal below is 200 − 10 = 190.
            txtDiscount.text = CoinFormatter.MoneyMinus((long)(long.Parse(val) * multiple * (betInfo.disc.disc_2d / 10000f)));
            txtSubtotal.text = CoinFormatter.MoneyMinus(((long.Parse(val) * multiple) - (long)(long.Parse(val) * multiple * betInfo.disc.disc_2d / 10000f)));
            // The last character picks which two of the four slots hold the digits: F uses slots 0
            // and 1, M uses 1 and 2, and R uses 2 and 3. The other two slots are hidden.
            switch (val1.Substring(val1.Length - 1, 1))
            {
                case "F":
                    txtType.transform.Find("TYPEM").GetComponent<Text>().text = LocManager.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_FRONT);
                    numsBtn[0].transform.Find("TextNum").GetComponent<Text>().text = val1[0].ToString();
                    numsBtn[1].transform.Find("TextNum").GetComponent<Text>().text = val1[1].ToString();
                    numsBtn[2].transform.Find("TextNum").gameObject.SetActive(false);
                    numsBtn[3].transform.Find("TextNum").gameObject.SetActive(false);
                    numType = 3;
                    break;
                case "M":
                    txtType.transform.Find("TYPEM").GetComponent<Text>().text = LocManager.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_MIDDLE1);
                    numsBtn[1].transform.Find("TextNum").GetComponent<Text>().text = val1[0].ToString();
                    numsBtn[2].transform.Find("TextNum").GetComponent<Text>().text = val1[1].ToString();
                    numsBtn[0].transform.Find("TextNum").gameObject.SetActive(false);
                    numsBtn[3].transform.Find("TextNum").gameObject.SetActive(false);
                    numType = 4;
                    break;
                case "R":
                    txtType.transform.Find("TYPEM").GetComponent<Text>().text = LocManager.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_REAR);
                    numsBtn[2].transform.Find("TextNum").GetComponent<Text>().text = val1[0].ToString();
                    numsBtn[3].transform.Find("TextNum").GetComponent<Text>().text = val1[1].ToString();
                    numsBtn[0].transform.Find("TextNum").gameObject.SetActive(false);
                    numsBtn[1].transform.Find("TextNum").gameObject.SetActive(false);
                    numType = 5;
                    break;
            }
        }
        else if (val1.Length == 3)
        {
            txtType.text = "3D";
            numsBtn[0].transform.Find("TextNum").gameObject.SetActive(false);
            numType = 2;
            txtDiscount.text = CoinFormatter.MoneyMinus((long)(long.Parse(val) * multiple * betInfo.disc.disc_3d / 10000f));
            txtSubtotal.text = CoinFormatter.MoneyMinus(((long.Parse(val) * multiple) - (long)(long.Parse(val) * multiple * betInfo.disc.disc_3d / 10000f)));
        }
        else
        {
            // Any other string is shown as 4D, with the discount computed once in ttt and reused
            // for the subtotal.
            txtType.text = "4D";
            numType = 1;
            long ttt = (long)(long.Parse(val) * multiple * (betInfo.disc.disc_4d / 10000f));
            txtDiscount.text = CoinFormatter.MoneyMinus(ttt);
            txtSubtotal.text = CoinFormatter.MoneyMinus(((long.Parse(val) * multiple) - ttt));
        }
        // With speace4D at 2 the codes become 21 to 25, which select other rows of the room's
        // odds, block and fixed-odds tables.
        if (UIGame40Root.GetInstance().speace4D == 2)
        {
            numType += 20;
        }

        // Written before the block check, so the amount still shows on a blocked row.
        payBet.transform.Find("TextNum").GetComponent<Text>().text = val;
        //判断blockNum是否有值，如果有就先应用blockNum的值
        if (curBet != string.Empty)
        {
            // A blockNum entry with the same betType whose specalNum equals curBet turns the odds
            // label into BLOCK at y 2 and returns. No odds or fixed odds are then written for that
            // row, while the discount, subtotal and amount already set stay as they are.
            for (int i = 0; i < betInfo.blockNum.Length; i++)
            {//判断是否是blockNum
                if (numType == betInfo.blockNum[i].betType)
                {//判断是否有blockNum值
                    for (int j = 0; j < betInfo.blockNum[i].detail.Length; j++)
                    {
                        if (curBet == betInfo.blockNum[i].detail[j].specalNum)
                        {//赋值blockNum值

                            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(false);
                            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
                            txtOdds.text = "BLOCK";
                            txtOdds.transform.localPosition = new Vector3(-39, 2f, 0);
                            return;//blockNum有值就直接退出
                        }
                    }
                }
            }
        }

        // The first odds row whose betType equals numType is used and the loop stops there.
        for (int j = 0; j < betInfo.odds.Length; j++)
        {//遍历赔率表查找相应的类型赋值

            if (betInfo.odds[j].betType == numType)
            {
                // Types 21 and 22 fill three labels, each stored value divided by 10000 with an x
                // appended; 25000 becomes "2.5x".
                if (numType == 21 || numType == 22)
                {
                    txtOdds.text = betInfo.odds[j].odds / 10000f + "x";
                    txtOdds.transform.Find("TextOdds1").GetComponent<Text>().text = betInfo.odds[j].odds_1 / 10000f + "x";
                    txtOdds.transform.Find("TextOdds2").GetComponent<Text>().text = betInfo.odds[j].odds_2 / 10000f + "x";

                    txtOdds.transform.Find("TextOdds1").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    txtOdds.transform.Find("TextOdds2").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    txtOdds.alignment = TextAnchor.MiddleCenter;
                }
                else
                {
                    // Types 23 to 25 keep the label's current position, while types 1 to 5 are
                    // also moved to y 0.
                    if (numType > 22)
                    {
                        WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, betInfo.odds[j].odds);
                    }
                    else
                    {
                        WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, betInfo.odds[j].odds);
                        txtOdds.transform.localPosition = new Vector3(txtOdds.transform.localPosition.x, 0, 0);
                    }
                }

                break;
            }
        }
        //判断是否需要显示固定赔率
        ForOdds(betInfo, numType, curBet, txtOdds);


        // The ForOdds call just above runs after the odds table, so a fixed odd for curBet
        // replaces the general value on the main label. For types 21 and 22 the two sub-labels are
        // then shown and looked up under bet types 28 and 29, or 26 and 27. They are keyed by
        // val1, which for these plain 4D and 3D bets equals curBet.
        if (numType == 21)
        {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            ForOdds(betInfo, 28, val1, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            ForOdds(betInfo, 29, val1, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }
        else if (numType == 22)
        {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            ForOdds(betInfo, 26, val1, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            ForOdds(betInfo, 27, val1, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }
    }

    /// <summary>
    /// Takes the same arguments and runs the same steps as ShowBetNumbers, with the same effects on
    /// the row's labels and buttons.
    /// </summary>
    public void ShowBetNumbersCopy(int id, string val, string val1, LotteryProto.oneRoom betInfo)
    {
        curItemId = id;
        multiple = betInfo.multiple;
        curBet = string.Empty;
        Debug.Log("当前ID为: " + (id + 1) + " 当前数字为：" + val1);
        if (val1.Contains("F") || val1.Contains("M") || val1.Contains("R"))
        {

        }
        else
        {
            for (int j = val1.Length - 1; j >= 0; j--)
            {
                numsBtn[val1.Length >= 4 ? j : (j + 1)].transform.Find("TextNum").GetComponent<Text>().text = val1[j].ToString();
            }

            curBet = val1;
        }

        for (int j = 0; j < 4; j++)
        {
            numsBtn[j].transform.Find("TextNum").gameObject.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, 0);
        }
        else
        {
            txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-232, 0);
        }

        txtType.transform.Find("TYPEM").gameObject.SetActive(false);
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            txtOdds.transform.localPosition = new Vector3(-39, 18f, 0);
        }

        txtOdds.transform.Find("TextOdds1").gameObject.SetActive(false);
        txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);

        // Same classification as ShowBetNumbers: three characters with F, or any M or R, is 2D;
        // other three-character strings are 3D; everything else is 4D.
        if ((val1.Length == 3 && val1.Contains("F")) || val1.Contains("M") || val1.Contains("R"))
        {

            curBet = val1[0].ToString() + val1[1].ToString();
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-130, 16);
            }
            else
            {
                txtType.GetComponent<RectTransform>().anchoredPosition = new Vector2(-232, 16);
            }

            txtType.transform.Find("TYPEM").gameObject.SetActive(true);
            txtType.text = "2D";
            // Same rounding as the 2D case above: the long cast truncates the discount before it
            // is formatted.
            txtDiscount.text = CoinFormatter.MoneyMinus((long)(long.Parse(val) * multiple * (betInfo.disc.disc_2d / 10000f)));
            txtSubtotal.text = CoinFormatter.MoneyMinus(((long.Parse(val) * multiple) - (long)(long.Parse(val) * multiple * betInfo.disc.disc_2d / 10000f)));
            switch (val1.Substring(val1.Length - 1, 1))
            {
                case "F":
                    txtType.transform.Find("TYPEM").GetComponent<Text>().text = LocManager.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_FRONT);
                    numsBtn[0].transform.Find("TextNum").GetComponent<Text>().text = val1[0].ToString();
                    numsBtn[1].transform.Find("TextNum").GetComponent<Text>().text = val1[1].ToString();
                    numsBtn[2].transform.Find("TextNum").gameObject.SetActive(false);
                    numsBtn[3].transform.Find("TextNum").gameObject.SetActive(false);
                    numType = 3;
                    break;
                case "M":
                    txtType.transform.Find("TYPEM").GetComponent<Text>().text = LocManager.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_MIDDLE1);
                    numsBtn[1].transform.Find("TextNum").GetComponent<Text>().text = val1[0].ToString();
                    numsBtn[2].transform.Find("TextNum").GetComponent<Text>().text = val1[1].ToString();
                    numsBtn[0].transform.Find("TextNum").gameObject.SetActive(false);
                    numsBtn[3].transform.Find("TextNum").gameObject.SetActive(false);
                    numType = 4;
                    break;
                case "R":
                    txtType.transform.Find("TYPEM").GetComponent<Text>().text = LocManager.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_REAR);
                    numsBtn[2].transform.Find("TextNum").GetComponent<Text>().text = val1[0].ToString();
                    numsBtn[3].transform.Find("TextNum").GetComponent<Text>().text = val1[1].ToString();
                    numsBtn[0].transform.Find("TextNum").gameObject.SetActive(false);
                    numsBtn[1].transform.Find("TextNum").gameObject.SetActive(false);
                    numType = 5;
                    break;
            }
        }
        else if (val1.Length == 3)
        {
            txtType.text = "3D";
            numsBtn[0].transform.Find("TextNum").gameObject.SetActive(false);
            numType = 2;
            txtDiscount.text = CoinFormatter.MoneyMinus((long)(long.Parse(val) * multiple * betInfo.disc.disc_3d / 10000f));
            txtSubtotal.text = CoinFormatter.MoneyMinus(((long.Parse(val) * multiple) - (long)(long.Parse(val) * multiple * betInfo.disc.disc_3d / 10000f)));
        }
        else
        {
            txtType.text = "4D";
            numType = 1;
            long ttt = (long)(long.Parse(val) * multiple * (betInfo.disc.disc_4d / 10000f));
            txtDiscount.text = CoinFormatter.MoneyMinus(ttt);
            txtSubtotal.text = CoinFormatter.MoneyMinus(((long.Parse(val) * multiple) - ttt));
        }
        // Turns codes 1 to 5 into 21 to 25 before any table lookup, so blockNum, odds and
        // specailOdds must use the offset codes in this mode.
        if (UIGame40Root.GetInstance().speace4D == 2)
        {
            numType += 20;
        }

        payBet.transform.Find("TextNum").GetComponent<Text>().text = val;
        //判断blockNum是否有值，如果有就先应用blockNum的值
        if (curBet != string.Empty)
        {
            for (int i = 0; i < betInfo.blockNum.Length; i++)
            {//判断是否是blockNum
                if (numType == betInfo.blockNum[i].betType)
                {//判断是否有blockNum值
                    for (int j = 0; j < betInfo.blockNum[i].detail.Length; j++)
                    {
                        if (curBet == betInfo.blockNum[i].detail[j].specalNum)
                        {//赋值blockNum值

                            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(false);
                            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(false);
                            txtOdds.text = "BLOCK";
                            txtOdds.transform.localPosition = new Vector3(-39, 2f, 0);
                            // Returning here also skips the sub-label handling for types 21 and
                            // 22, so those labels stay hidden on a blocked row.
                            return;//blockNum有值就直接退出
                        }
                    }
                }
            }
        }

        for (int j = 0; j < betInfo.odds.Length; j++)
        {//遍历赔率表查找相应的类型赋值

            if (betInfo.odds[j].betType == numType)
            {
                if (numType == 21 || numType == 22)
                {
                    txtOdds.text = betInfo.odds[j].odds / 10000f + "x";
                    txtOdds.transform.Find("TextOdds1").GetComponent<Text>().text = betInfo.odds[j].odds_1 / 10000f + "x";
                    txtOdds.transform.Find("TextOdds2").GetComponent<Text>().text = betInfo.odds[j].odds_2 / 10000f + "x";

                    txtOdds.transform.Find("TextOdds1").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    txtOdds.transform.Find("TextOdds2").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    txtOdds.alignment = TextAnchor.MiddleCenter;
                }
                else
                {
                    if (numType > 22)
                    {
                        WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, betInfo.odds[j].odds);
                    }
                    else
                    {
                        WriteAllCoinData.SetOddsMultiplierLabel(txtOdds, betInfo.odds[j].odds);
                        txtOdds.transform.localPosition = new Vector3(txtOdds.transform.localPosition.x, 0, 0);
                    }
                }

                break;
            }
        }
        //判断是否需要显示固定赔率
        ForOdds(betInfo, numType, curBet, txtOdds);


        // Sub-labels are turned on only after the main ForOdds call, and each keeps the odds-table
        // text unless its own fixed-odds type has a detail matching val1.
        if (numType == 21)
        {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            ForOdds(betInfo, 28, val1, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            ForOdds(betInfo, 29, val1, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }
        else if (numType == 22)
        {
            txtOdds.transform.Find("TextOdds1").gameObject.SetActive(true);
            txtOdds.transform.Find("TextOdds2").gameObject.SetActive(true);
            ForOdds(betInfo, 26, val1, txtOdds.transform.Find("TextOdds1").GetComponent<Text>());
            ForOdds(betInfo, 27, val1, txtOdds.transform.Find("TextOdds2").GetComponent<Text>());
        }
    }


    private void OnClear_Func()
    {
        // Passes the id stored by the most recent ShowBetNumbers call.
        clearD.Invoke(curItemId);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void OnBetSelected()
    {
    }

    public void OnBetConfirmed()
    {
    }

    public void OnBetTapped()
    {
    }

    public void OnBetUpdated()
    {
    }

    private void OnDisable()
    {
        // Pairs with the AddListener in OnEnable, so each enable cycle registers OnClear_Func once
        // and removes it again on disable instead of stacking listeners.
        btnClear.onClick.RemoveListener(OnClear_Func);
    }

    private void OnEnable()
    {
        // Registered here rather than in Start so that the listener is restored each time the row
        // is re-enabled after OnDisable removed it.
        btnClear.onClick.AddListener(OnClear_Func);
    }
}
