/*
 * Shows a panel listing past bets for games "7", "12" and "13". OpenHistory decides from a type
 * label whether the list is in win mode, records the period number, wires both close buttons and
 * shows the panel. RefreshHistoryList then clears old rows, sets the title and builds one row per
 * bet from a prefab under mValueContent. Win mode, held in IsShowWinValue, decides which bets get
 * rows, which timestamp they show and whether the win/lose cell is visible, so OpenHistory has to
 * run before RefreshHistoryList. Bet cells are drawn as icon clones picked by clamped index from
 * two serialized sprite arrays, and OnCloseClicked removes the listeners, deletes the rows and
 * hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LM = LMMonoSingleton<LocManager>;
using Game7;
using UnityEngine.Events;

namespace Game12
{
    /// <summary>
    /// State lives across one open, refresh and close cycle; the fields set in OpenHistory are read
    /// by every row built afterwards.
    /// </summary>
    public class UIGame12DataHistroyItem : MonoBehaviour
    {
        /// <summary>
        /// Toggled together with IsShowWinValue in OpenHistory, so it is visible only in win mode.
        /// </summary>
        [SerializeField]
        GameObject mTextWinGo;
        /// <summary>
        /// Row template cloned once per shown bet. makeOneLine finds its children by name
        /// (text_time, text_periode, text_odds, text_amount, text_bet, image_bet_prefab,
        /// text_winlose), and a missing child throws while that row is filled.
        /// </summary>
        [SerializeField]
        GameObject mOneTiaoPrefab;
        /// <summary>
        /// Parent of every row clone; all of its children are destroyed on refresh and on close, so
        /// it should hold nothing but rows.
        /// </summary>
        [SerializeField]
        GameObject mValueContent;
        /// <summary>
        /// Both close buttons get OnCloseClicked in OpenHistory and lose it again in
        /// OnCloseClicked.
        /// </summary>
        [SerializeField]
        Button mCloseButton;
        [SerializeField]
        Button mBkgCloseButton;
        /// <summary>
        /// RefreshHistoryList and OpenHistory index the first three Image components under this
        /// label, so it needs at least three of them.
        /// </summary>
        [SerializeField]
        Text mTitleText;

        /// <summary>
        /// Game "12" icons, looked up through GetCardTypeSpriteClamped; it must be non-empty,
        /// because with no elements the clamp leaves no valid index and the indexer throws.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardTypeSpt;
        /// <summary>
        /// Game "13" icons, looked up with the game value minus one.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardSICBOSpt;

        /// <summary>
        /// Value passed to OpenHistory and written unchanged into the period cell of every row.
        /// </summary>
        private int CurProide = 0;

        /// <summary>
        /// Starts true, so a refresh before any OpenHistory call behaves as win mode.
        /// </summary>
        private bool IsShowWinValue = true;

        /// <summary>
        /// Clones the icon prefab as a child of the bet text cell, sets its sprite and activates it
        /// whatever the prefab's own active state is.
        /// </summary>
        private void instCard(Transform parent, GameObject goPrefab, Sprite spt)
        {
            GameObject imageGo = GameObject.Instantiate(goPrefab, parent);
            imageGo.GetComponent<Image>().sprite = spt;
            imageGo.SetActive(true);
        }

        /// <summary>
        /// Destroy is deferred to the end of the frame, so childCount does not shrink during the
        /// loop and every child is visited; the rows stay in the hierarchy until then.
        /// </summary>
        private void destroyClildrenGameObjects()
        {
            for (int i = 0; i < mValueContent.transform.childCount; i++)
            {
                GameObject.Destroy(mValueContent.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Bet and pending labels select bet mode, win and void labels select win mode, and any
        /// other label also falls back to bet mode.
        /// </summary>
        public void OpenHistory(int currentProide, string type)
        {
            if (type.CompareTo(GameTables.BetLabel) == 0 || type.CompareTo(GameTables.PendingLabel) == 0)
            {
                this.IsShowWinValue = false;
                this.mTextWinGo.SetActive(false);
            }
            else if (type.CompareTo(GameTables.WinLabel) == 0 || type.CompareTo(GameTables.VoidLabel) == 0)
            {
                this.IsShowWinValue = true;
                this.mTextWinGo.SetActive(true);
            }
            else
            {
                this.IsShowWinValue = false;
                this.mTextWinGo.SetActive(false);
            }

            // Clears any title left from an earlier open and hides the three icons until
            // RefreshHistoryList chooses a title.
            if (this.mTitleText)
            {
                this.mTitleText.text = String.Empty;
                ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[0])).enabled = false;
                ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[1])).enabled = false;
                ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[2])).enabled = false;
            }

            // Each open adds one listener per button, which OnCloseClicked removes again, so opens
            // and closes are meant to alternate.
            this.mCloseButton.onClick.AddListener(new UnityAction(OnCloseClicked));
            this.mBkgCloseButton.onClick.AddListener(new UnityAction(OnCloseClicked));

            // Stored before the panel shows; makeOneLine reads it for every row.
            this.CurProide = currentProide;
            // The panel is activated last, so it appears with its mode, title and listeners
            // already set.
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// Second public entry point with the same effect as OpenHistory.
        /// </summary>
        public void OpenHistoryPage(int currentProide, string type)
        {
            this.OpenHistory(currentProide, type);
        }

        /// <summary>
        /// A missing Text component logs and skips, so the row's other cells still fill; otherwise
        /// the text is set and then passed to UIGame7Config.AutoFixTextSize with 16.
        /// </summary>
        private void settingText(Text text, string content)
        {
            if (text == null)
            {
                Debug.LogError("<color=09FF00>no text now</color>");
                return;
            }

            text.text = content;
            UIGame7Config.AutoFixTextSize(text, 16);
        }

        /// <summary>
        /// Title rules: win mode with game "7" and one param formats that param into the win title;
        /// "12" or "13" with exactly three params shows three icons; any other win-mode combination
        /// keeps the cleared title; bet mode always uses the bet title. datas must be non-null or
        /// the row loop throws.
        /// </summary>
        public void RefreshHistoryList(RouletteProto.HistoryBet[] datas, int[] listParams, string gameID)
        {
            // Old rows go first; because destruction is deferred, old and new rows share
            // mValueContent until the frame ends.
            this.destroyClildrenGameObjects();

            if (this.mTitleText)
            {
                if (this.IsShowWinValue)
                {
                    // A null listParams in win mode leaves the empty title from OpenHistory; the
                    // rows are still built below.
                    if (listParams == null)
                    {
                    }
                    else if (gameID.Equals("7") && listParams.Length == 1)
                    {
                        // Only listParams[0] fills the format slot, e.g. a param of 5 puts 5 into
                        // the localized win title.
                        this.mTitleText.text = string.Format(LM.GetInstance().GetText(Game7LocKeys.KEY_GAME7_HISTORY_DETAIL_WINTITLE), listParams[0]);
                        ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[0])).enabled = false;
                        ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[1])).enabled = false;
                        ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[2])).enabled = false;
                    }
                    else if (gameID.Equals("12") && listParams.Length == 3)
                    {
                        this.mTitleText.text = LM.GetInstance().GetText(Game12TextKey.KEY_GAME12_HISTORY_DETAIL_WINTITLE);
                        // Values go to the clamp unshifted: with six sprites, 3 gives index 3, 9
                        // gives 5 and -1 gives 0.
                        this.mTitleText.GetComponentsInChildren<Image>()[0].sprite = GetCardTypeSpriteClamped(listParams[0]);
                        this.mTitleText.GetComponentsInChildren<Image>()[1].sprite = GetCardTypeSpriteClamped(listParams[1]);
                        this.mTitleText.GetComponentsInChildren<Image>()[2].sprite = GetCardTypeSpriteClamped(listParams[2]);
                        ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[0])).enabled = true;
                        ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[1])).enabled = true;
                        ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[2])).enabled = true;
                    }
                    else if (gameID.Equals("13") && listParams.Length == 3)
                    {
                        this.mTitleText.text = LM.GetInstance().GetText(Game12TextKey.KEY_GAME12_HISTORY_DETAIL_WINTITLE);
                        // Shifted down one before lookup: 1 gives index 0, 6 gives index 5, and 0
                        // clamps to 0 as well.
                        this.mTitleText.GetComponentsInChildren<Image>()[0].sprite = GetSicboSpriteClamped(listParams[0] - 1);
                        this.mTitleText.GetComponentsInChildren<Image>()[1].sprite = GetSicboSpriteClamped(listParams[1] - 1);
                        this.mTitleText.GetComponentsInChildren<Image>()[2].sprite = GetSicboSpriteClamped(listParams[2] - 1);
                        ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[0])).enabled = true;
                        ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[1])).enabled = true;
                        ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[2])).enabled = true;
                    }
                }
                else
                {
                    // Bet mode needs no params and ignores gameID when choosing the title.
                    this.mTitleText.text = LM.GetInstance().GetText(Game7LocKeys.KEY_GAME7_HISTORY_DETAIL_BETTITLE);
                    ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[0])).enabled = false;
                    ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[1])).enabled = false;
                    ((Image)(this.mTitleText.GetComponentsInChildren<Image>()[2])).enabled = false;
                }
            }

            // Rows follow array order. makeOneLine may skip a bet, so there can be fewer rows than
            // datas.Length, and an exception in one row ends the loop.
            for (int i = 0; i < datas.Length; i++)
            {
                makeOneLine(datas[i], gameID, listParams);
            }
        }

        /// <summary>
        /// Second public entry point with the same effect as RefreshHistoryList.
        /// </summary>
        public void RefreshHistory(RouletteProto.HistoryBet[] datas, int[] listParams, string gameID)
        {
            this.RefreshHistoryList(datas, listParams, gameID);
        }

        /// <summary>
        /// Same lookup as GetSicboSpriteClamped: the index is clamped to the array bounds without a
        /// shift.
        /// </summary>
        internal Sprite GetSicboSprite(int i)
        {
            i = Mathf.Clamp(i, 0, this.m_CardSICBOSpt.Length - 1);
            return this.m_CardSICBOSpt[i];
        }

        internal Sprite GetSicboSpriteClamped(int i)
        {
            i = Mathf.Clamp(i, 0, this.m_CardSICBOSpt.Length - 1);
            return this.m_CardSICBOSpt[i];
        }

        /// <summary>
        /// Same lookup as GetCardTypeSpriteClamped in this class.
        /// </summary>
        internal Sprite GetCardTypeSprite(int i)
        {
            i = Mathf.Clamp(i, 0, this.m_CardTypeSpt.Length - 1);
            return this.m_CardTypeSpt[i];
        }

        /// <summary>
        /// Clamps to 0..Length-1 without a shift, e.g. with six sprites 0 gives 0, 9 gives 5 and -4
        /// gives 0. Every game "12" lookup goes through here.
        /// </summary>
        internal Sprite GetCardTypeSpriteClamped(int i)
        {
            i = Mathf.Clamp(i, 0, this.m_CardTypeSpt.Length - 1);
            return this.m_CardTypeSpt[i];
        }

        /// <summary>
        /// In win mode a bet with win of zero or less gets no row, e.g. win 0 or -200 draws
        /// nothing. In bet mode every bet gets a row.
        /// </summary>
        private void makeOneLine(RouletteProto.HistoryBet alltimes, string gameID, int[] ids)
        {
            // Missing references log once per bet and build nothing.
            if (mValueContent == null || mOneTiaoPrefab == null)
            {
                Debug.LogError("misssing gameObject perfab at history detail page.");
                return;
            }

            if (alltimes.win <= 0 && this.IsShowWinValue)
            {
                return;
            }

            // The clone is created without a parent, and assigning transform.parent keeps its
            // world position, so local scale, position and rotation are reset right after to place
            // it at the content's origin.
            GameObject go = GameObject.Instantiate(mOneTiaoPrefab);
            if (go == null)
            {
                return;
            }
            go.transform.parent = mValueContent.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);

            try
            {
                // Win mode shows winTime and bet mode shows time; both are read as milliseconds
                // since 1970.
                long milliseconds = this.IsShowWinValue ? alltimes.winTime : alltimes.time;
                // Integer division drops the milliseconds, and a fixed seven-hour offset is added
                // rather than a local zone: 3,600,999 ms becomes 3,600 s, a clock of 01:00:00,
                // shown as 08:00:00.
                this.settingText(go.transform.Find("text_time").GetComponent<Text>(), new DateTime(1970, 1, 1).AddSeconds(milliseconds / 1000).AddHours(7).ToString("dd/MM/yyyy  HH:mm:ss"));

                // The period cell is identical in every row.
                this.settingText(go.transform.Find("text_periode").GetComponent<Text>(), this.CurProide + string.Empty);

                this.settingText(go.transform.Find("text_odds").GetComponent<Text>(), alltimes.odds + string.Empty);

                // alltimes.bet must be non-null here; a null bet throws, and the catch below
                // rethrows it.
                this.settingText(go.transform.Find("text_amount").GetComponent<Text>(), CoinFormatter.MoneyMinus(alltimes.bet.betCount));

                // Games "12" and "13" draw icons into text_bet, and game "7" writes a name from
                // UIGame7DataHistroyItem. Any other ID leaves text_bet as it is in the prefab.
                if (gameID.Equals("12"))
                {
                    this.InitBetItem(go.transform.Find("text_bet"), go.transform.Find("image_bet_prefab").gameObject, alltimes.bet);
                }
                else if (gameID.Equals("7"))
                {
                    go.transform.Find("text_bet").GetComponent<Text>().text = UIGame7DataHistroyItem.GetBetTypeNameByOneBet(alltimes.bet);
                }
                else if (gameID.Equals("13"))
                {
                    this.InitBetItem7(go.transform.Find("text_bet"), go.transform.Find("image_bet_prefab").gameObject, alltimes.bet);
                }

                // The win/lose text is filled in both modes but visible only in win mode.
                this.settingText(go.transform.Find("text_winlose").GetComponent<Text>(), getBetValue(alltimes.win));
                go.transform.Find("text_winlose").GetComponent<Text>().gameObject.SetActive(this.IsShowWinValue);

                go.SetActive(true);
            }
            catch (Exception ex)
            {
                // After logging, the rethrow ends RefreshHistoryList's loop, so later bets get no
                // rows and the partly filled clone stays under mValueContent until the next clear.
                Debug.LogError("<color=09FF00FF>" + ex.Message + "</color>");
                throw;
            }
        }

        /// <summary>
        /// Drops the serialized references when the component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            mOneTiaoPrefab = null;
            mValueContent = null;
            mCloseButton = null;
            mBkgCloseButton = null;
            mTitleText = null;
        }

        /// <summary>
        /// Game "12" bet cell: the text is cleared, then betType picks the content. 0 gives one
        /// icon, 1 the words "any triple", 2 three copies, 3 two copies, 4 the four digits of
        /// betStart and 5 its two digits. Other types leave the cell empty.
        /// </summary>
        private void InitBetItem(Transform text, GameObject goPrefab, RouletteProto.oneBet _bet)
        {
            if (_bet == null)
            {
                return;
            }
            text.GetComponent<Text>().text = string.Empty;
            switch (_bet.betType)
            {
                case 0:
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped(_bet.betStart));
                    break;
                case 1:
                    text.GetComponent<Text>().text = "any triple";
                    break;
                case 2:
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped(_bet.betStart));
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped(_bet.betStart));
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped(_bet.betStart));
                    break;
                case 3:
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped(_bet.betStart));
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped(_bet.betStart));
                    break;
                case 4:
                    // Four decimal digits, e.g. 1234 gives 1, 2, 3, 4; in 12345 the first value is
                    // 12, which is then clamped.
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped(_bet.betStart / 1000));
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped((_bet.betStart / 100) % 10));
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped((_bet.betStart / 10) % 10));
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped((_bet.betStart % 10)));
                    break;
                case 5:
                    // Two digits, e.g. 35 gives 3 and 5. Digits are not shifted here, so 0 maps to
                    // the first sprite.
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped(_bet.betStart / 10));
                    this.instCard(text, goPrefab, this.GetCardTypeSpriteClamped(_bet.betStart % 10));
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Game "13" bet cell: values are 1-based and shifted down one before lookup in
        /// m_CardSICBOSpt. Types with no matching branch leave the cell empty.
        /// </summary>
        private void InitBetItem7(Transform text, GameObject goPrefab, RouletteProto.oneBet onebet)
        {
            if (onebet == null)
            {
                return;
            }
            text.GetComponent<Text>().text = string.Empty;

            if (onebet.betType == 0)
            {
                this.instCard(text, goPrefab, this.GetSicboSpriteClamped(onebet.betStart - 1));
            }
            else if (onebet.betType == 1)
            {
                text.GetComponent<Text>().text = "Any triple";
            }
            else if (onebet.betType == 2)
            {
                this.instCard(text, goPrefab, this.GetSicboSpriteClamped((onebet.betStart - 1)));
                this.instCard(text, goPrefab, this.GetSicboSpriteClamped((onebet.betStart - 1)));
                this.instCard(text, goPrefab, this.GetSicboSpriteClamped((onebet.betStart - 1)));
            }
            else if (onebet.betType == 3)
            {
                // A pair packed as two digits: 25 gives indices 1 and 4.
                this.instCard(text, goPrefab, this.GetSicboSpriteClamped(onebet.betStart / 10 - 1));
                this.instCard(text, goPrefab, this.GetSicboSpriteClamped(onebet.betStart % 10 - 1));
            }
            else if (onebet.betType == 4)
            {
                // Only 4 and 17 get a label; any other betStart leaves the cell empty.
                if (onebet.betStart == 4)
                {
                    text.GetComponent<Text>().text = "Small";
                }
                else if (onebet.betStart == 17)
                {
                    text.GetComponent<Text>().text = "Big";
                }
            }
            else if (onebet.betType == 5)
            {
                // Only 5 and 6 get a label; other values leave the cell empty.
                if (onebet.betStart == 5)
                {
                    text.GetComponent<Text>().text = "Odd";
                }
                else if (onebet.betStart == 6)
                {
                    text.GetComponent<Text>().text = "Even";
                }
            }
            else if (onebet.betType == 6)
            {
                this.instCard(text, goPrefab, this.GetSicboSpriteClamped(onebet.betStart - 1));
                this.instCard(text, goPrefab, this.GetSicboSpriteClamped(onebet.betStart - 1));
            }
            else if (onebet.betType >= 7 && onebet.betType <= 20)
            {
                // Types 7 through 20 show betStart as plain text, e.g. 11 shows "11".
                text.GetComponent<Text>().text = onebet.betStart.ToString();
            }
        }

        /// <summary>
        /// Negative amounts use the lose template, and zero or positive amounts use the win
        /// template. {WIN} becomes the formatted amount, and the coloured ({NUM}) fragment is
        /// stripped only when the template contains it exactly as written.
        /// </summary>
        private string getBetValue(long num)
        {
            string result = null;
            if (num < 0)
            {
                result = LM.GetInstance().GetText(Game7LocKeys.KEY_GAME7_HISTORY_STR_LOSE).Replace("{WIN}", CoinFormatter.MoneyMinus(num)).Replace("<color=#f5e100>({NUM})</color>", string.Empty);
            }
            else
            {
                result = LM.GetInstance().GetText(Game7LocKeys.KEY_GAME7_HISTORY_STR_WIN).Replace("{WIN}", CoinFormatter.MoneyMinus(num)).Replace("<color=#f5e100>({NUM})</color>", string.Empty);
            }
            return result;
        }

        /// <summary>
        /// Undoes OpenHistory: removes its listeners, deletes the rows and hides the panel.
        /// </summary>
        public void OnCloseClicked()
        {
            this.mCloseButton.onClick.RemoveListener(new UnityAction(OnCloseClicked));
            this.mBkgCloseButton.onClick.RemoveListener(new UnityAction(OnCloseClicked));
            this.destroyClildrenGameObjects();
            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Second public entry point with the same effect as OnCloseClicked.
        /// </summary>
        public void OnCloseDetailPage()
        {
            this.OnCloseClicked();
        }

        private void Start()
        {

        }
    }
}
