/*
 * A Unity panel that lists a player's bet records for one period of game "7", "12" or "13".
 * ShowItem must run first: it turns a status label into the IsShowWinValue mode, clears the title,
 * hooks both close buttons and stores the period. ShowHistoryList then removes earlier rows, fills
 * the title, and clones one row per HistoryBet through AddOneItem, which writes time, period,
 * odds, stake, bet picture and win/lose text. Bet pictures come from card sprites through
 * Show2Image for game 12 and ShowThreeImage for game 13. OnCloseClicked unhooks the buttons,
 * destroys the rows and hides the panel.
 */
using RouletteProto;
using System;
using UnityEngine;
using UnityEngine.UI;
using Game7;
namespace Game13
{
    /// <summary>
    /// 历史记录详情
    /// </summary>
    public class UIGame13PayHistroyItem : MonoBehaviour
    {
        #region Inspector Properties
        /// <summary>
        /// Shown or hidden by ShowItem so it always matches IsShowWinValue.
        /// </summary>
        [SerializeField]
        private GameObject mTextWinGo;
        /// <summary>
        /// Cloned once per record; the clone needs children named text_time, text_periode,
        /// text_odds, text_amount, text_bet, image_bet_prefab and text_winlose.
        /// </summary>
        [SerializeField]
        private GameObject mOneTiaoPrefab;

        /// <summary>
        /// Parent of every cloned row; DestructionHistoryData empties it.
        /// </summary>
        [SerializeField]
        private GameObject mValueContent;

        [SerializeField]
        private Button mCloseButton;

        [SerializeField]
        private Button mBkgCloseButton;

        [SerializeField]
        private Text mTitleText;

        /// <summary>
        /// Game 12 card sprites, read with a 1-based index through GetCardSprite.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardTypeSpt;

        /// <summary>
        /// Game 13 card sprites, read with a 0-based index through GetCard13Sprite.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardTypeSpt13;
        #endregion

        /// <summary>
        /// Period given to ShowItem, written unchanged into each row's period text.
        /// </summary>
        private int CurProide;

        #region public  method
        /// <summary>
        /// 显示赢钱历史记录
        /// </summary>
        public void ShowItem(int CurPeroid, string gametype)
        {
            // Bet and pending labels hide the win column, win and void labels show it, and any
            // other label hides it as well.
            if (gametype.CompareTo(BetUiHelper.BetLabel) == 0 || gametype.CompareTo(BetUiHelper.PendingLabel) == 0)
            {
                IsShowWinValue = false;
                mTextWinGo.SetActive(false);
            }
            else if (gametype.CompareTo(BetUiHelper.WinLabel) == 0 || gametype.CompareTo(BetUiHelper.VoidLabel) == 0)
            {
                IsShowWinValue = true;
                mTextWinGo.SetActive(true);
            }
            else
            {
                IsShowWinValue = false;
                mTextWinGo.SetActive(false);
            }
            // The title is blanked and its first three child Images hidden, so the title object
            // needs at least three Images below it or the indexing throws.
            gameObject.SetActive(true);
            if (mTitleText)
            {
                mTitleText.text = string.Empty;
                mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
                mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
                mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
            }
            // These listeners are removed again in OnCloseClicked.
            mCloseButton.onClick.AddListener(OnCloseClicked);
            mBkgCloseButton.onClick.AddListener(OnCloseClicked);
            CurProide = CurPeroid;
        }

        /// <summary>
        /// Stays true until ShowItem sets it; it decides both the title style and which records
        /// become rows.
        /// </summary>
        private bool IsShowWinValue = true;

        void Start()
        {

        }

        /// <summary>
        /// 销毁
        /// </summary>
        private void OnDestroy()
        {
            // Drops the inspector references when the panel object is destroyed.
            mOneTiaoPrefab = null;
            mValueContent = null;
            mCloseButton = null;
            mBkgCloseButton = null;
            mTitleText = null;
        }

        /// <summary>
        /// 获取赢的钱的文本
        /// </summary>
        private string GetWinLosText(long AmountValue)
        {

            // A negative amount uses the lose text and zero or more uses the win text; in both,
            // {WIN} becomes the formatted amount and the colored "({NUM})" part is removed.
            string showText = null;
            if (AmountValue < 0)
            {                // 输钱
                showText = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_HISTORY_STR_LOSE).Replace("{WIN}", CoinFormatter.MoneyMinus(AmountValue)).Replace("<color=#f5e100>({NUM})</color>", string.Empty);
            }
            else
            {                                     //赢钱
                showText = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_HISTORY_STR_WIN).Replace("{WIN}", CoinFormatter.MoneyMinus(AmountValue)).Replace("<color=#f5e100>({NUM})</color>", string.Empty);
            }
            return showText;
        }
        private void AddOneItem(HistoryBet SdkParam, string gametype)
        {
            // Without a prefab or a container the record is logged and skipped.
            if (mValueContent == null || mOneTiaoPrefab == null)
            {
                Debug.LogError("misssing gameObject perfab at history detail page.");
                return;
            }
            // In win mode only records with a positive win become rows; in bet mode every record
            // does.
            if (SdkParam.win <= 0 && IsShowWinValue)
            {
                return;
            }
            GameObject oObj = GameObject.Instantiate(mOneTiaoPrefab);

            if (oObj == null)
            {
                return;
            }
            // After re-parenting, scale, position and rotation are reset so the clone sits at the
            // container's local origin.
            oObj.transform.parent = mValueContent.transform;
            oObj.transform.localScale = Vector3.one;
            oObj.transform.localPosition = Vector3.zero;
            oObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            try
            {
                // Win mode shows the payout time, bet mode the time the bet was placed.
                var timefor = IsShowWinValue ? SdkParam.winTime : SdkParam.time;
                // The value is taken as milliseconds since 1970-01-01, divided by 1000 and shifted
                // by seven hours; 3,600,000 gives "01/01/1970  08:00:00".
                SetTextContent(oObj.transform.Find("text_time").GetComponent<Text>(), new System.DateTime(1970, 1, 1).AddSeconds(timefor / 1000).AddHours(7).ToString("dd/MM/yyyy  HH:mm:ss"));

                SetTextContent(oObj.transform.Find("text_periode").GetComponent<Text>(), CurProide + string.Empty);
                SetTextContent(oObj.transform.Find("text_odds").GetComponent<Text>(), SdkParam.odds + string.Empty);
                SetTextContent(oObj.transform.Find("text_amount").GetComponent<Text>(), CoinFormatter.MoneyMinus(SdkParam.bet.betCount));
                // The "12" check stands alone, while the "7" branch belongs to the "13" check; any
                // other game type leaves text_bet as the prefab has it.
                if (gametype.Equals("12"))
                {
                    Show2Image(oObj.transform.Find("text_bet"), oObj.transform.Find("image_bet_prefab").gameObject, SdkParam.bet);
                }
                if (gametype.Equals("13"))
                {
                    ShowThreeImage(oObj.transform.Find("text_bet"), oObj.transform.Find("image_bet_prefab").gameObject, SdkParam.bet);
                }
                else if (gametype.Equals("7"))
                {
                    oObj.transform.Find("text_bet").GetComponent<Text>().text = UIGame7DataHistroyItem.GetBetTypeNameByOneBet(SdkParam.bet);
                }
                SetTextContent(oObj.transform.Find("text_winlose").GetComponent<Text>(), GetWinLosText(SdkParam.win));
                // The win/lose text is filled every time but only shown in win mode.
                oObj.transform.Find("text_winlose").GetComponent<Text>().gameObject.SetActive(IsShowWinValue);
                oObj.SetActive(true);
            
            }
            catch (Exception e)
            {
                // The error is logged and rethrown, so a missing child stops this row and also the
                // rest of ShowHistoryList's loop.
                Debug.LogError("<color=09FF00FF>" + e.Message + "</color>");
                throw;
            }
        }
        /// <summary>
        ///关闭事件
        /// </summary>
        public void OnCloseClicked()
        {
            // Undoes the AddListener calls made in ShowItem.
            mCloseButton.onClick.RemoveListener(OnCloseClicked);
            mBkgCloseButton.onClick.RemoveListener(OnCloseClicked);

            // Rows are destroyed before hiding, so the next ShowHistoryList starts from an empty
            // container.
            DestructionHistoryData();

            gameObject.SetActive(false);

        }

        internal Sprite GetCardSprite(int carType)
        {
            // The value is clamped to 1..Length and then used minus one, so 0 shows the first
            // sprite and 99 with 13 sprites shows the thirteenth.
            carType = Mathf.Clamp(carType, 1, m_CardTypeSpt.Length);

            return m_CardTypeSpt[carType - 1];
        }
        #endregion

        #region private method

        /// <summary>
        /// 设置文本
        /// </summary>
        /// <param name="text"></param>
        /// <param name="textValue"></param>
        private void SetTextContent(Text text, string textValue)
        {
            // A missing Text component is logged and its value skipped.
            if (text == null)
            {
                Debug.LogError("<color=09FF00>no text now</color>");
                return;
            }
            text.text = textValue;
            // Each text written here is refitted by BetUiHelper.FitFontSize.
            BetUiHelper.FitFontSize(text, 16);
        }
        /// <summary>
        /// 显示历史记录列表
        /// </summary>
        public void ShowHistoryList(HistoryBet[] SdkParam, int[] winvalues, string gametype)
        {
            // Old rows are cleared first so repeated calls do not stack records.
            DestructionHistoryData();
            if (mTitleText)
            {
                // The mode comes from the last ShowItem call.
                if (IsShowWinValue)
                {
                    // In win mode a null winvalues returns before any row is added.
                    if (winvalues == null)
                    {
                        return;
                    }
                    // A game type and winvalues length that match none of the branches leave the
                    // title as ShowItem blanked it.
                    if (gametype.Equals("7") && winvalues.Length == 1)
                    {
                        mTitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_HISTORY_DETAIL_WINTITLE), winvalues[0]);
                        mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
                        mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
                        mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;
                    }
                    else if (gametype.Equals("12") && winvalues.Length == 3)
                    {
                        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_HISTORY_DETAIL_WINTITLE);
                        // Game 12 passes the values straight to the 1-based GetCardSprite.
                        mTitleText.GetComponentsInChildren<Image>()[0].sprite= GetCardSprite(winvalues[0]);
                        mTitleText.GetComponentsInChildren<Image>()[1].sprite = GetCardSprite(winvalues[1]);
                        mTitleText.GetComponentsInChildren<Image>()[2].sprite = GetCardSprite(winvalues[2]);
                        mTitleText.GetComponentsInChildren<Image>()[0].enabled = true;
                        mTitleText.GetComponentsInChildren<Image>()[1].enabled = true;
                        mTitleText.GetComponentsInChildren<Image>()[2].enabled = true;
                    }
                    else if (gametype.Equals("13") && winvalues.Length == 3)
                    {
                        mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_HISTORY_DETAIL_WINTITLE);
                        // Game 13 subtracts one for the 0-based GetCard13Sprite, so value 1 shows
                        // the first sprite in both games.
                        mTitleText.GetComponentsInChildren<Image>()[0].sprite = GetCard13Sprite(winvalues[0]-1);
                        mTitleText.GetComponentsInChildren<Image>()[1].sprite = GetCard13Sprite(winvalues[1]-1);
                        mTitleText.GetComponentsInChildren<Image>()[2].sprite = GetCard13Sprite(winvalues[2]-1);
                        mTitleText.GetComponentsInChildren<Image>()[0].enabled = true;
                        mTitleText.GetComponentsInChildren<Image>()[1].enabled = true;
                        mTitleText.GetComponentsInChildren<Image>()[2].enabled = true;
                    }
                }
                else
                {
                    // Bet mode shows only the bet title text, with the three card images hidden.
                    mTitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_HISTORY_DETAIL_BETTITLE);
                    mTitleText.GetComponentsInChildren<Image>()[0].enabled = false;
                    mTitleText.GetComponentsInChildren<Image>()[1].enabled = false;
                    mTitleText.GetComponentsInChildren<Image>()[2].enabled = false;

                }
            }
            // Rows are added even when there is no title object.
            for (int i = 0; i < SdkParam.Length; i++)
            {
                AddOneItem( SdkParam[i], gametype);
            }
        }

        internal Sprite GetCard13Sprite(int carType)
        {
            // The index is clamped to 0..Length-1, so -1 shows the first sprite and values past
            // the end show the last.
            carType = Mathf.Clamp(carType, 0, m_CardTypeSpt13.Length - 1);

            return m_CardTypeSpt13[carType];
        }

        /// <summary>
        /// Fills a game 13 bet cell: the text is cleared first, and then the bet type decides
        /// whether card images or a word fill it.
        /// </summary>
        private void ShowThreeImage(Transform parentTrans, GameObject childPrefab, RouletteProto.oneBet thisbet)
        {
            if (thisbet == null)
            {
                return;
            }
            parentTrans.GetComponent<Text>().text = string.Empty;
            if (thisbet.betType == 0)
            {//任意对子
                // betStart holds a 1-based card value, so one is taken off for GetCard13Sprite.
                CreatImage(parentTrans, childPrefab, GetCard13Sprite(thisbet.betStart - 1));

            }
            else if (thisbet.betType == 1)
            {//任意三条
                parentTrans.GetComponent<Text>().text = "Any triple";


            }
            else if (thisbet.betType == 2)
            {//指定三条
                CreatImage(parentTrans, childPrefab, GetCard13Sprite(thisbet.betStart - 1));
                CreatImage(parentTrans, childPrefab, GetCard13Sprite(thisbet.betStart - 1));
                CreatImage(parentTrans, childPrefab, GetCard13Sprite(thisbet.betStart - 1));


            }
            else if (thisbet.betType == 3)
            {//前后顺子
                // A two-digit betStart holds two cards, tens then units; 23 shows sprites 1 and 2.
                CreatImage(parentTrans, childPrefab, GetCard13Sprite(thisbet.betStart/10-1));
                CreatImage(parentTrans, childPrefab, GetCard13Sprite(thisbet.betStart%10-1));
            }
            else if (thisbet.betType == 4)
            {//押大 押小
                // Only 4 and 17 have words; any other betStart leaves the cell empty.
                if (thisbet.betStart == 4)
                {
                    parentTrans.GetComponent<Text>().text = "Small";
                }
                else if (thisbet.betStart == 17)
                {
                    parentTrans.GetComponent<Text>().text = "Big";
                }
            }
            else if (thisbet.betType == 5)
            {//押单 押双
                // Only 5 and 6 have words; other values leave the cell empty.
                if (thisbet.betStart == 5)
                {
                    parentTrans.GetComponent<Text>().text = "Odd";
                }
                else if (thisbet.betStart == 6)
                {
                    parentTrans.GetComponent<Text>().text = "Even";
                }
            }
            else if (thisbet.betType == 6)
            {//对
                CreatImage(parentTrans, childPrefab, GetCard13Sprite(thisbet.betStart - 1));
                CreatImage(parentTrans, childPrefab, GetCard13Sprite(thisbet.betStart - 1));
            }
            else if (thisbet.betType >= 7 && thisbet.betType <= 20)
            {
                // Types 7 to 20 show betStart as plain text, and types not listed here leave the
                // cell empty.
                parentTrans.GetComponent<Text>().text = thisbet.betStart.ToString();
            }

        }

        /// <summary>
        /// Clones the image prefab under the bet cell, gives it the sprite and shows it; the prefab
        /// must carry an Image.
        /// </summary>
        private void CreatImage(Transform parentTrans, GameObject childPrefab, Sprite showSprite)
        {
            GameObject OneCardGO = GameObject.Instantiate(childPrefab, parentTrans);
            OneCardGO.GetComponent<Image>().sprite = showSprite;
            OneCardGO.SetActive(true);

        }
        /// <summary>
        /// Fills a game 12 bet cell the same way, but with 1-based card values passed directly to
        /// GetCardSprite.
        /// </summary>
        private void Show2Image(Transform parentTrans, GameObject childPrefab, RouletteProto.oneBet thisbet)
        {
            if (thisbet == null)
            {
                return;
            }
            parentTrans.GetComponent<Text>().text = string.Empty;
            switch (thisbet.betType)
            {
                case 0://任意3张牌对子
                    CreatImage(parentTrans, childPrefab, GetCardSprite(thisbet.betStart));
                    break;
                case 1://任意3张牌三条
                    parentTrans.GetComponent<Text>().text = "any triple";
                    break;
                case 2://固定3张牌三条
                    CreatImage(parentTrans, childPrefab, GetCardSprite(thisbet.betStart));
                    CreatImage(parentTrans, childPrefab, GetCardSprite(thisbet.betStart));
                    CreatImage(parentTrans, childPrefab, GetCardSprite(thisbet.betStart));
                    break;
                case 3://任意4张牌奥帕
                    CreatImage(parentTrans, childPrefab, GetCardSprite(thisbet.betStart));
                    CreatImage(parentTrans, childPrefab, GetCardSprite(thisbet.betStart));
                    break;
                case 4://固定4张牌奥帕
                    // Four digits give four cards, thousands to units; 1234 shows cards 1, 2, 3
                    // and 4.
                    CreatImage(parentTrans, childPrefab, GetCardSprite(thisbet.betStart / 1000));
                    CreatImage(parentTrans, childPrefab, GetCardSprite((thisbet.betStart / 100) % 10));
                    CreatImage(parentTrans, childPrefab, GetCardSprite((thisbet.betStart / 10) % 10));
                    CreatImage(parentTrans, childPrefab, GetCardSprite((thisbet.betStart) % 10));
                    break;
                case 5://5A
                    // Two digits give two cards; 15 shows cards 1 and 5.
                    CreatImage(parentTrans, childPrefab, GetCardSprite(thisbet.betStart / 10));
                    CreatImage(parentTrans, childPrefab, GetCardSprite(thisbet.betStart % 10));
                    break;
                // Unknown bet types leave the cell blank.
                default:
                    break;

            }
        }
        private void DestructionHistoryData()
        {
            // Destroy takes effect only at the end of the frame, so childCount does not shrink
            // during the loop and every index stays valid.
            for (int i = 0; i < mValueContent.transform.childCount; i++)
            {
                GameObject.Destroy(mValueContent.transform.GetChild(i).gameObject);
            }
        }
        #endregion

    }
}
