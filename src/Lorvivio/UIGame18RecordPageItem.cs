/*
 * Shows one recorded spin on a history page: a 3×5 grid of reel symbol images, highlight images on
 * winning cells, a title, and a stack of info text lines. The base-game and free-game methods set
 * the title and call ShowReelsAndCountWin, which splits the row strings, parses the pay-line JSON
 * and draws the grid. They then append win or loss lines through ShowNextWinInfoText, which fills
 * m_WinInfoText slots in order, with _curWillShowTextIndex as a cursor shared by every call. Only
 * ResetWinInfoTexts and ClearWinInfoTexts rewind that cursor. The base-game methods don't rewind
 * it, so lines added later by ShowBaseGameBonusInfo or ShowBonusSummary follow the earlier ones.
 * The free-game methods return the round's total win.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Lorvivio
{
    public class UIGame18RecordPageItem : MonoBehaviour
    {
        /// <summary>
        /// Indexed as row * 5 + column, so the grid loop needs at least 15 entries. If the field is
        /// null, every show or refresh method hides the page instead of drawing.
        /// </summary>
        [Tooltip(" for scorll is [3 ,5], for jackpot and gamble is 1")]
        [SerializeField]
        private Image[] m_ScrollIconImgs;

        /// <summary>
        /// Uses the same row * 5 + column layout as the icons. All of them are disabled before each
        /// draw, then enabled again for each winning cell.
        /// </summary>
        [SerializeField]
        private Image[] m_ScrollWinImgs;

        [SerializeField]
        private Text m_TitleText;

        /// <summary>
        /// Filled in array order. Once every slot is used, further lines are dropped without error.
        /// </summary>
        [SerializeField]
        private Text[] m_WinInfoText;

        /// <summary>
        /// Optional; only the free-game methods drive it.
        /// </summary>
        [SerializeField]
        private UIGame18TextForMultiplier m_MultiplierScp;

        /// <summary>
        /// Index of the next unused m_WinInfoText slot. It keeps its value between calls until a
        /// reset.
        /// </summary>
        private int _curWillShowTextIndex;
        private float _betCnt;

        /// <summary>
        /// A missing array, an out-of-range cursor or a null slot writes nothing and leaves the
        /// cursor where it is. A null entry therefore also blocks every later line. The
        /// non-best-fit branch turns best fit off again, so a slot reused after a long line goes
        /// back to its fixed size.
        /// </summary>
        private void ShowNextWinInfoText(string text, bool bestFit = false)
        {
            if (m_WinInfoText != null && m_WinInfoText.Length > _curWillShowTextIndex && m_WinInfoText[_curWillShowTextIndex] != null)
            {
                m_WinInfoText[_curWillShowTextIndex].text = text;
                m_WinInfoText[_curWillShowTextIndex].gameObject.SetActive(true);
                if (bestFit)
                {
                    // The slot's authored font size is read before best fit is enabled, so text
                    // shrinks within 10 to that size but never grows past it.
                    int maxSize = m_WinInfoText[_curWillShowTextIndex].fontSize;
                    m_WinInfoText[_curWillShowTextIndex].resizeTextForBestFit = true;
                    m_WinInfoText[_curWillShowTextIndex].resizeTextMinSize = 10;
                    m_WinInfoText[_curWillShowTextIndex].resizeTextMaxSize = maxSize;
                }
                else
                {
                    m_WinInfoText[_curWillShowTextIndex].resizeTextForBestFit = false;
                }

                _curWillShowTextIndex++;
            }
        }

        /// <summary>
        /// Appends two lines after any already shown, without resetting the cursor. Both values,
        /// including the game count, pass through CoinFormatter.MoneyMinus.
        /// </summary>
        internal void ShowBaseGameBonusInfo(long freeSpinBonus, long freeGameCount)
        {
            ShowNextWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASEGAME_FREESPIN_BONUS), CoinFormatter.MoneyMinus(freeSpinBonus)), false);
            ShowNextWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASEGAME_FREEGAMECOUNT), CoinFormatter.MoneyMinus(freeGameCount)), false);
        }

        /// <summary>
        /// HideRecord and HidePage both deactivate the page, and ShowRecord and ShowPage both
        /// activate it.
        /// </summary>
        internal void HideRecord()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Doesn't reset the text cursor, so a caller that wants an empty page must call
        /// ResetWinInfoTexts or ClearWinInfoTexts first. The title is set even when the grid images
        /// are missing.
        /// </summary>
        internal void ShowBaseGameRecord(float betCount, TelriVexProto.BaseGameRecord record, Dictionary<string, Sprite> symbolSprites)
        {
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASE_GAME_TITLE);
            }

            if (m_ScrollIconImgs != null)
            {
                // The page is activated before drawing, so if drawing fails, the HidePage in
                // ShowReelsAndCountWin's catch runs later and leaves the page hidden.
                ShowPage();
                _betCnt = betCount;
                StringBuilder sb = new StringBuilder();
                string[] scatterNames = null;
                // The amounts shown below come from record.te, not from the pay-line sum returned
                // here.
                long c1 = ShowReelsAndCountWin(record.lb, record.wo, symbolSprites, out scatterNames);
                if (record.te > 0L)
                {
                    // The bet is expressed in units of 25. A bet of 50 gives a multiplier of 2, so
                    // a total of 400 shows as 200 × 2 = 400. A bet below 25 counts as 1, so the
                    // division below never meets 0.
                    int betMultiplier = Math.Max(1, (int)(betCount / 25f));
                    // This is integer division, so a total of 401 at multiplier 2 shows a base win
                    // of 200.
                    long winWithOutMul = record.te / betMultiplier;
                    // Format arguments are {0} the win before multiplier, {1} the multiplier and
                    // {2} the total.
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_RECORDS_BASEGAME_WIN), winWithOutMul, betMultiplier, record.te));

                    // scatterNames is null when ShowReelsAndCountWin failed.
                    for (int i = 0; scatterNames != null && i < scatterNames.Length; i++)
                    {
                        sb.Append(", ");
                        sb.Append(scatterNames[i]);
                    }
                }
                else
                {
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_RECORDS_BASEGAME_LOSS), 0));
                }

                // Best fit is used because this line grows by one symbol name for each pay line.
                ShowNextWinInfoText(sb.ToString(), true);
            }
            else
            {
                HidePage();
            }
        }

        /// <summary>
        /// Splits a row like A-B-C-D-E into symbol keys for the symbolSprites lookup. A row with
        /// fewer than five parts makes the grid loop throw, and ShowReelsAndCountWin catches that.
        /// </summary>
        private string[] SplitReelRow(int rowIndex, string rowText)
        {
            string[] symbols = rowText.Split(Convert.ToChar("-"));
            return symbols;
        }

        /// <summary>
        /// Each cell maps to posX + posY * 5, with posX as the column (0–4) and posY as the row
        /// (0–2); for example, (3, 1) gives index 8. Earlier highlights are not cleared here, and
        /// an index outside m_ScrollWinImgs throws into the caller's catch.
        /// </summary>
        private void HighlightWinPayLine(TelriVexProto.winPayLine payLine)
        {
            if (m_ScrollWinImgs != null && payLine.symbolList != null)
            {
                int index = 0;
                for (int i = 0; i < payLine.symbolList.Length; i++)
                {
                    int posX = payLine.symbolList[i].posX;
                    int posY = payLine.symbolList[i].posY;
                    index = posX + posY * 5;
                    m_ScrollWinImgs[index].enabled = true;
                }
            }
        }

        internal void HidePage()
        {
            gameObject.SetActive(false);
        }

        internal void ShowRecord()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hides every slot and rewinds the cursor to 0. Unlike OnEnable, it doesn't check the
        /// array for null, so m_WinInfoText must be assigned.
        /// </summary>
        internal void ResetWinInfoTexts()
        {
            for (int i = 0; i < m_WinInfoText.Length; i++)
            {
                m_WinInfoText[i].gameObject.SetActive(false);
            }

            _curWillShowTextIndex = 0;
        }

        internal void ShowPage()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Slots are hidden only while the cursor is 0. Lines written while the object was inactive
        /// are not wiped when the page activates.
        /// </summary>
        private void OnEnable()
        {
            if (m_WinInfoText != null && _curWillShowTextIndex == 0)
            {
                for (int i = 0; i < m_WinInfoText.Length; i++)
                {
                    m_WinInfoText[i].gameObject.SetActive(false);
                }

                _curWillShowTextIndex = 0;
            }
        }

        /// <summary>
        /// Does the same as ResetWinInfoTexts: hides every slot and rewinds the cursor.
        /// </summary>
        internal void ClearWinInfoTexts()
        {
            for (int i = 0; i < m_WinInfoText.Length; i++)
            {
                m_WinInfoText[i].gameObject.SetActive(false);
            }

            _curWillShowTextIndex = 0;
        }

        /// <summary>
        /// Resets the text first, so each free-game page starts empty. Lines appear in this order:
        /// the round, win or loss, the optional retrigger line, then the multiplier display. The
        /// method returns record.tw when it is positive and 0 otherwise.
        /// </summary>
        internal long ShowFreeGameRecord(float betCount, TelriVexProto.FreeGameRecord record, Dictionary<string, Sprite> symbolSprites)
        {
            ResetWinInfoTexts();
            if (m_TitleText != null)
            {
                // The title receives record.cfs and record.tcfs as its two format arguments.
                m_TitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_TITLE), record.cfs, record.tcfs);
            }

            long result = 0L;
            if (m_ScrollIconImgs != null)
            {
                _betCnt = betCount;
                ShowPage();
                string[] symbolNames;
                long num = ShowReelsAndCountWin(record.lb, record.wo, symbolSprites, out symbolNames);
                ShowNextWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_ROUND), record.cfs));
                StringBuilder sb = new StringBuilder();
                if (record.tw > 0L)
                {
                    // For example, tw 600 with rts 3 shows 200 × 3 = 600. Because this is long
                    // division, rts must be nonzero whenever tw is positive, or a
                    // DivideByZeroException escapes this method.
                    long winWithOutMul = record.tw / record.rts; // 总奖励除以倍数
                    result = record.tw;
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_RECORDS_FREEGAME_WIN), winWithOutMul, record.rts, record.tw));

                    for (int i = 0; symbolNames != null && i < symbolNames.Length; i++)
                    {
                        sb.Append(", ");
                        sb.Append(symbolNames[i]);
                    }
                }
                else
                {
                    // This branch only runs when tw is 0 or less, and that value is what gets
                    // shown.
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_RECORDS_FREEGAME_LOSS), record.tw));
                }

                ShowNextWinInfoText(sb.ToString(), true);

                if (record.bsg) // 若免费游戏中 retrigger，增加一个免费游戏
                {
                    // The count shown is always 1.
                    ShowNextWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_ANOTHERTIMES), 1));
                }

                if (m_MultiplierScp != null)
                {
                    // Passes the multiplier minus one, so rts 3 sends 2.
                    m_MultiplierScp.ShowMultiplier(record.rts - 1);
                }
            }
            else
            {
                HidePage();
            }

            return result;
        }

        /// <summary>
        /// Takes the same steps as ShowBaseGameRecord. It also leaves the text cursor as it finds
        /// it.
        /// </summary>
        internal void RefreshBaseGameRecord(float betCount, TelriVexProto.BaseGameRecord record, Dictionary<string, Sprite> symbolSprites)
        {
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASE_GAME_TITLE);
            }

            if (m_ScrollIconImgs != null)
            {
                ShowPage();
                _betCnt = betCount;
                StringBuilder sb = new StringBuilder();
                string[] scatterNames = null;
                long c1 = ShowReelsAndCountWin(record.lb, record.wo, symbolSprites, out scatterNames);
                if (record.te > 0L)
                {
                    // Bet 75 gives multiplier 3; a bet of 10 truncates to 0 and is raised to 1.
                    int betMultiplier = Math.Max(1, (int)(betCount / 25f));
                    long winWithOutMul = record.te / betMultiplier;
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_RECORDS_BASEGAME_WIN), winWithOutMul, betMultiplier, record.te));

                    for (int i = 0; scatterNames != null && i < scatterNames.Length; i++)
                    {
                        sb.Append(", ");
                        sb.Append(scatterNames[i]);
                    }
                }
                else
                {
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_RECORDS_BASEGAME_LOSS), 0));
                }

                ShowNextWinInfoText(sb.ToString(), true);
            }
            else
            {
                HidePage();
            }
        }

        /// <summary>
        /// Takes the same steps as ShowBaseGameBonusInfo, appending after any existing lines.
        /// </summary>
        internal void ShowBonusSummary(long freeSpinBonus, long freeGameCount)
        {
            ShowNextWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASEGAME_FREESPIN_BONUS), CoinFormatter.MoneyMinus(freeSpinBonus)), false);
            ShowNextWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASEGAME_FREEGAMECOUNT), CoinFormatter.MoneyMinus(freeGameCount)), false);
        }

        /// <summary>
        /// Takes the same steps as ShowFreeGameRecord, including the reset and the return of
        /// record.tw or 0.
        /// </summary>
        internal long RefreshFreeGameRecord(float betCount, TelriVexProto.FreeGameRecord record, Dictionary<string, Sprite> symbolSprites)
        {
            ResetWinInfoTexts();
            if (m_TitleText != null)
            {
                m_TitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_TITLE), record.cfs, record.tcfs);
            }

            long result = 0L;
            if (m_ScrollIconImgs != null)
            {
                _betCnt = betCount;
                ShowPage();
                string[] symbolNames;
                long num = ShowReelsAndCountWin(record.lb, record.wo, symbolSprites, out symbolNames);
                ShowNextWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_ROUND), record.cfs));
                StringBuilder sb = new StringBuilder();
                if (record.tw > 0L)
                {
                    // This needs the same nonzero rts as the free-game show path; for example, tw
                    // 450 with rts 3 shows 150.
                    long winWithOutMul = record.tw / record.rts; // 总奖励除以倍数
                    result = record.tw;
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_RECORDS_FREEGAME_WIN), winWithOutMul, record.rts, record.tw));

                    for (int i = 0; symbolNames != null && i < symbolNames.Length; i++)
                    {
                        sb.Append(", ");
                        sb.Append(symbolNames[i]);
                    }
                }
                else
                {
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_RECORDS_FREEGAME_LOSS), record.tw));
                }

                ShowNextWinInfoText(sb.ToString(), true);

                if (record.bsg) // 若免费游戏中 retrigger，增加一个免费游戏
                {
                    ShowNextWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_ANOTHERTIMES), 1));
                }

                if (m_MultiplierScp != null)
                {
                    m_MultiplierScp.ShowMultiplier(record.rts - 1);
                }
            }
            else
            {
                HidePage();
            }

            return result;
        }

        public UIGame18RecordPageItem()
        {
        }

        /// <summary>
        /// Needs at least three row strings and one JSON string per winning pay line. The method
        /// draws all 15 icons, clears then sets the highlights, takes each pay line's first-cell
        /// symbol as its name, and sums winScore. Any exception, such as a short row, an unknown
        /// symbol key, bad JSON or an out-of-range cell, is logged. The page is then hidden,
        /// symbolNames becomes null and the method returns 0, with sprites already set left in
        /// place.
        /// </summary>
        private long ShowReelsAndCountWin(string[] reelRowTexts, string[] payLineJsons, Dictionary<string, Sprite> symbolSprites, out string[] symbolNames)
        {
            try
            {
                // These zero-filled rows are replaced whole by the split results below, so they
                // never serve as fallback values.
                string[][] reelRows = new string[3][]
                {
                    new string[5] { "0", "0", "0", "0", "0" },
                    new string[5] { "0", "0", "0", "0", "0" },
                    new string[5] { "0", "0", "0", "0", "0" }
                };
                for (int i = 0; i < 3; i++)
                {
                    reelRows[i] = SplitReelRow(i, reelRowTexts[i]);
                }

                // A null payLineJsons throws here, before any drawing, and goes to the catch.
                TelriVexProto.winPayLine[] payLines = new TelriVexProto.winPayLine[payLineJsons.Length];
                for (int j = 0; j < payLineJsons.Length; j++)
                {
                    payLines[j] = JsonUtility.FromJson<TelriVexProto.winPayLine>(payLineJsons[j]);
                }

                long totalWin = 0L;
                for (int k = 0; k < 3; k++)
                {
                    for (int l = 0; l < 5; l++)
                    {
                        // symbolSprites must contain every symbol key, or a KeyNotFoundException
                        // goes to the catch. SetNativeSize resizes each image to its new sprite's
                        // pixel size.
                        m_ScrollIconImgs[k * 5 + l].sprite = symbolSprites[reelRows[k][l]];
                        m_ScrollIconImgs[k * 5 + l].SetNativeSize();
                    }
                }

                if (m_ScrollWinImgs != null)
                {
                    for (int l = 0; l < m_ScrollWinImgs.Length; l++)
                    {
                        m_ScrollWinImgs[l].enabled = false;
                    }
                }

                // One name slot per pay line, in the same order as payLineJsons.
                symbolNames = new string[payLines.Length];
                if (payLineJsons != null && payLineJsons.Length > 0)
                {
                    for (int m = 0; m < payLines.Length; m++)
                    {
                        if (payLines[m] != null)
                        {
                            HighlightWinPayLine(payLines[m]);
                            // A pay line whose symbolList is empty throws here.
                            symbolNames[m] = payLines[m].symbolList[0].Symbol;
                        }

                        totalWin += payLines[m].winScore;
                    }
                }

                return totalWin;
            }
            catch (Exception ex)
            {
                // Hiding the page keeps a partly drawn grid from staying visible.
                Debug.LogError("error at scroll show " + ex.Message);
                HidePage();
                symbolNames = null;
                return 0L;
            }
        }
    }
}
