/*
 * Fills one page of a slot game's history panel with a single recorded round: a base-game spin, a
 * free-game spin, a gamble or a jackpot. Each Show…Record method sets the title, puts sprites into
 * the icon images, then appends text lines through UpdateUIWinInfoText, which fills the
 * m_WinInfoText slots in order using a shared cursor. For spins, ShowWinLineInfo parses the reel
 * rows and pay-line strings, lays out the 3×5 symbol grid and calls ShowLine to draw each winning
 * line across the m_WinLineItem cells. The gamble, jackpot and free-game record methods reset the
 * cursor first, while the base-game methods and the one-line helpers append after whatever lines
 * are already shown.
 */
using Dragons5Proto;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// Unity component for one record page; the same set of image, line and text slots is reused
    /// for every kind of round, and the caller picks which Show method fills it.
    /// </summary>
    sealed class UIGame17RecordPageItem : MonoBehaviour
    {
        [Tooltip(" for scorll is [3 ,5], for jackpot and gamble is 1")]
        [SerializeField] Image[] m_ScrollIconImgs;
        /// <summary>
        /// Win-line cells are read as three per reel column: column c, row r is index c * 3 + r, so
        /// a five-column board needs 15 cells.
        /// </summary>
        [SerializeField] UIGame17WinLineItem[] m_WinLineItem;
        [SerializeField] Text m_TitleText;
        /// <summary>
        /// Text slots that are filled top to bottom; only slots that have been written are active.
        /// </summary>
        [SerializeField] Text[] m_WinInfoText;
        [Header("Special")]
        [SerializeField] GameObject[] m_SpecialSelectGoAry;

        /// <summary>
        /// Index of the next m_WinInfoText slot to write; UpdateUIWinInfoText advances it and
        /// ResetWinInfoLines or HideAllWinInfoLines set it back to 0.
        /// </summary>
        int _curWillShowTextIndex = 0;
        /// <summary>
        /// Bet multiplier that PayLineProtoParse applies to every line score, so it must be set
        /// before ShowWinLineInfo runs.
        /// </summary>
        float _betCnt = 0;

        /// <summary>
        /// Splits a '-' separated row such as "A-K-Q-J-W" into its symbol strings; col is only
        /// stored in the row field. The board loop later reads indices 0 to 4, so each row must
        /// hold at least five symbols.
        /// </summary>
        SymbolList SymbolStrToProto(int col, string symbols)
        {
            SymbolList res = new SymbolList();
            res.row = col;
            res.Symbol = symbols.Split(new char[] { '-' });
            return res;
        }

        /// <summary>
        /// Shows a base-game spin without clearing earlier text lines, so its summary line goes
        /// into the next free slot. If m_ScrollIconImgs is missing, the page is hidden and no text
        /// is written.
        /// </summary>
        internal void ShowBaseGameRecord(float betCnt, BaseGameRecord baseGameData, Dictionary<string, Sprite> loadSprDic)
        {
            //遊戲回合標題(底色遊戲回合)
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASE_GAME_TITLE);
            }
            //滾輪依各滾輪結果顯示
            if (m_ScrollIconImgs != null)
            {
                ShowItem();
                _betCnt = betCnt;
                int[] winLine;
                // winLine receives the line number of each winning pay line, or an empty array if
                // ShowWinLineInfo hit an exception.
                long winCnt = ShowWinLineInfo(baseGameData.LineBlocks, baseGameData.WinSymbols, loadSprDic, out winLine);
                StringBuilder str = new StringBuilder();
                // TotalWin is passed to the format string as is, not through CoinFormatter.
                str.AppendFormat(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASEGAME_WIN), baseGameData.TotalWin);
                for (int i = 0; i < winLine.Length; i++)
                {
                    str.Append(", ");
                    str.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_WIN_APPEND_LINE), winLine[i]));
                }
                UpdateUIWinInfoText(str.ToString());
            }
            else
            {
                HideItem();
            }
        }

        /// <summary>
        /// Appends two lines, the bonus value and the total free-game count, each formatted with
        /// CoinFormatter.MoneyMinus; it does not reset the cursor.
        /// </summary>
        internal void ShowFreeSpinSummary(long nImageSprIndex, long fs)
        {
            UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASEGAME_FREESPIN_BONUS), CoinFormatter.MoneyMinus(nImageSprIndex)));
            //提供當局一起使用總免費遊戲次數(Fs)
            UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASEGAME_FREEGAMECOUNT), CoinFormatter.MoneyMinus(fs)));
        }

        /// <summary>
        /// Draws one pay line cell by cell. The pattern holds a row value per reel column, and the
        /// line continues only while each next column shows the win symbol or the localized wild
        /// text. The first column is always drawn as a long line that enters from the left. At the
        /// first column that breaks the run, the previous cell gets the end piece with the line
        /// number and the method returns. If all columns match, the end piece goes on the last
        /// column's cell.
        /// </summary>
        void ShowLine(PayLineData lineInfo, Color color, SymbolList[] symbolInfo)
        {
            int[] curWinLineInfo = GameTiming.LinePatterns[lineInfo.iLineNum];
            bool isShowLongLine = true;
            m_WinLineItem[curWinLineInfo[0]].ShowWinLine(color, UIGame17WinLineItem.WinLineType.LongLine, UIGame17WinLineItem.LinePosition.LeftMid, -1);
            UIGame17WinLineItem.LinePosition preLineDirType = UIGame17WinLineItem.LinePosition.None;
            UIGame17WinLineItem.WinLineType curLineType = UIGame17WinLineItem.WinLineType.None;
            UIGame17WinLineItem.WinLineType preLineType = UIGame17WinLineItem.WinLineType.None;
            for (int i = 1; i < curWinLineInfo.Length; i++)
            {
                int tmpPreCol;
                int nowCol;
                int nowlineMove;

                // Cell index for this column; for pattern {1,1,0,2,1} and i = 2 this gives 2 * 3 +
                // 0 = 6, and the previous cell is 1 * 3 + 1 = 4.
                nowCol = i * 3 + curWinLineInfo[i];
                tmpPreCol = (i - 1) * 3 + curWinLineInfo[i - 1];

                // Row change between neighbouring columns, from -2 to 2. It is added to
                // RightMidToLeftUp to choose the incoming direction here, and 5 minus it chooses
                // the outgoing direction on the previous cell.
                nowlineMove = curWinLineInfo[i] - curWinLineInfo[i - 1];
                preLineDirType = UIGame17WinLineItem.LinePosition.RightMidToLeftUp + nowlineMove;

                bool isWild = false;
                if (isShowLongLine == true)
                {
                    // Symbol rows are read as 2 minus the pattern value, so symbol data and
                    // win-line cells count rows in opposite vertical order.
                    isWild = symbolInfo[2 - curWinLineInfo[i]].Symbol[i].Equals(lineInfo.WinSymbol);

                    // The wild symbol is the first entry of the localized KEY_Wild text array, so
                    // symbol strings are compared with localized text.
                    string wildSymbolStr = LMMonoSingleton<LocManager>.GetInstance().GetTextArray(SymbolTextKey.KEY_Wild)[0];
                    if (symbolInfo[2 - curWinLineInfo[i]].Symbol[i].Equals(wildSymbolStr))
                    {
                        isWild = true;
                    }

                    isShowLongLine = isWild;
                }
                else
                {
                    isWild = false;
                }
                if (isWild == true)
                {
                    curLineType = UIGame17WinLineItem.WinLineType.LongLine;
                    m_WinLineItem[nowCol].ShowWinLine(color, curLineType, preLineDirType, -1);

                    // The previous cell keeps its current line type while its outgoing direction
                    // is added, and its short line is hidden so only the continuous stroke shows.
                    preLineType = m_WinLineItem[tmpPreCol].GetLineStatus();
                    m_WinLineItem[tmpPreCol].ShowWinLine(color, preLineType, UIGame17WinLineItem.LinePosition.RightMidToLeftUp + (5 - nowlineMove), -1);
                    m_WinLineItem[tmpPreCol].HideSortLine();
                }
                else
                {
                    // If the run breaks at column 1, curLineType has not been set yet and is still
                    // None when the end piece is drawn.
                    m_WinLineItem[tmpPreCol].ShowWinLine(color, curLineType, UIGame17WinLineItem.LinePosition.RightMid, lineInfo.iLineNum);
                    return;
                }
            }
            // Reached only when every column matched; curWinLineInfo[4] + 12 is the cell of column
            // 4 (4 * 3 = 12).
            m_WinLineItem[curWinLineInfo[4] + 12].ShowWinLine(color, curLineType, UIGame17WinLineItem.LinePosition.RightMid, lineInfo.iLineNum);
        }

        internal void Deactivate()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Clears the text lines, shows the gamble sprite in the first icon and writes one
        /// win-amount line; with no icon images the page is hidden instead.
        /// </summary>
        internal void ShowGambleRecord(GambolRecord pGambleRecord, Sprite pSprite)
        {
            ResetWinInfoLines();
            //遊戲回合標題
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_GAMBLE_TITLE);
            }
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0)
            {
                ShowItem();
                m_ScrollIconImgs[0].sprite = pSprite;
                //獲利額度(猜牌額度)
                UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_GAMBLE_WIN), CoinFormatter.MoneyMinus(pGambleRecord.WinAmount)));
            }
            else
            {
                HideItem();
            }
        }

        /// <summary>
        /// Appends one gamble win line after the current ones without clearing them.
        /// </summary>
        internal void ShowGambleWinAmount(long winScore)
        {
            //獲利額度(猜牌額度)
            UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_GAMBLE_WIN), CoinFormatter.MoneyMinus(winScore)));
        }

        /// <summary>
        /// OnEnable runs when the page becomes active, which is during ShowItem. Lines are hidden
        /// only when the cursor is 0, so text written before activation is not erased.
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
        /// Appends one jackpot win line formatted with CoinFormatter.MoneyMinus; earlier lines
        /// stay.
        /// </summary>
        internal void ShowJackpotWin(long winScore)
        {
            UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_JACKPOT_WIN), CoinFormatter.MoneyMinus(winScore)));
        }

        internal void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Appends one gamble win line; the output is the same as ShowGambleWinAmount.
        /// </summary>
        internal void ShowGambleWinText(long winScore)
        {
            //獲利額度(猜牌額度)
            UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_GAMBLE_WIN), CoinFormatter.MoneyMinus(winScore)));
        }

        /// <summary>
        /// Writes text into the slot at the cursor, activates it and moves the cursor forward. When
        /// every slot is used the text is dropped. A null slot is never passed, so that slot and
        /// all calls after it are dropped until the cursor is reset.
        /// </summary>
        void UpdateUIWinInfoText(string text)
        {
            if (m_WinInfoText != null && m_WinInfoText.Length > _curWillShowTextIndex && m_WinInfoText[_curWillShowTextIndex] != null)
            {
                m_WinInfoText[_curWillShowTextIndex].text = text;
                m_WinInfoText[_curWillShowTextIndex].gameObject.SetActive(true);
                _curWillShowTextIndex++;
            }
        }

        /// <summary>
        /// Shows a jackpot round only when both arrays are given and have equal length. The loop
        /// then indexes m_ScrollIconImgs and m_SpecialSelectGoAry by that length without further
        /// checks.
        /// </summary>
        internal void ShowJackpotRecord(JackPotWinRecord pJpRecord, Sprite[] pJpSpriteAry, bool[] pSpecialBoolAry)
        {
            ResetWinInfoLines();
            //遊戲回合標題(彩池類型)
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_JACKPOT_TITLE);
            }
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0 && pJpSpriteAry != null && pSpecialBoolAry != null && pJpSpriteAry.Length == pSpecialBoolAry.Length)
            {
                ShowItem();
                for (int i = 0; i < pJpSpriteAry.Length; i++)
                {
                    m_ScrollIconImgs[i].sprite = pJpSpriteAry[i];
                    m_SpecialSelectGoAry[i].SetActive(pSpecialBoolAry[i]);
                }
                //提供彩池類型資訊(mini,minor,major,grand)資訊
                UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_JACKPOT_WINTYPE), LMMonoSingleton<LocManager>.GetInstance().GetText((Game17TextKey)((int)Game17TextKey.KEY_EVROLIA_JACKPOT_0 + pJpRecord.WinLevel - 1))));
                //獲利額度(彩池獲利)
                UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_JACKPOT_WIN_AMOUNT), CoinFormatter.MoneyMinus(pJpRecord.WinScore)));
            }
            else
            {
                HideItem();
            }
        }

        internal void HideItem()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Same output as ShowFreeSpinSummary: two appended lines for the bonus value and the
        /// free-game count.
        /// </summary>
        internal void ShowFreeSpinCounts(long nImageSprIndex, long fs)
        {
            UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASEGAME_FREESPIN_BONUS), CoinFormatter.MoneyMinus(nImageSprIndex)));
            //提供當局一起使用總免費遊戲次數(Fs)
            UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASEGAME_FREEGAMECOUNT), CoinFormatter.MoneyMinus(fs)));
        }

        PayLineData PayLineProtoParse(string payLineData)
        {
            PayLineData res = new PayLineData();
            string[] cutStr = payLineData.Split(new char[] { '-' });
            if (cutStr.Length > 0)
            {
                int.TryParse(cutStr[0], out res.iLineNum);
            }
            if (cutStr.Length > 1)
            {
                res.WinSymbol = cutStr[1];
            }
            if (cutStr.Length > 2)
            {
                long.TryParse(cutStr[2], out res.winScore);
            }
            if (cutStr.Length > 3)
            {
                int.TryParse(cutStr[3], out res.WildCnt);
            }
            if (cutStr.Length > 4)
            {
                int.TryParse(cutStr[4], out res.SelectMultiplier);
            }
            // long times float is computed as float, and Convert.ToInt64 rounds to nearest with
            // ties to even, so a score of 25 at 0.5 becomes 12, not 13.
            res.winScore = Convert.ToInt64(res.winScore * _betCnt);
            return res;
        }

        /// <summary>
        /// Same steps as ShowGambleRecord: clear the lines, set the title, place the sprite in icon
        /// 0 and write the win amount.
        /// </summary>
        internal void ShowGambleRecordEntry(GambolRecord pGambleRecord, Sprite pSprite)
        {
            ResetWinInfoLines();
            //遊戲回合標題
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_GAMBLE_TITLE);
            }
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0)
            {
                ShowItem();
                m_ScrollIconImgs[0].sprite = pSprite;
                //獲利額度(猜牌額度)
                UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_GAMBLE_WIN), CoinFormatter.MoneyMinus(pGambleRecord.WinAmount)));
            }
            else
            {
                HideItem();
            }
        }

        /// <summary>
        /// Hides every text slot and sets the cursor back to 0 so the next line goes into the first
        /// slot; m_WinInfoText and each of its entries must be assigned.
        /// </summary>
        internal void ResetWinInfoLines()
        {
            for (int i = 0; i < m_WinInfoText.Length; i++)
            {
                m_WinInfoText[i].gameObject.SetActive(false);
            }
            _curWillShowTextIndex = 0;
        }

        internal void ShowItem()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Parses three reel rows and the pay-line strings, puts each symbol's sprite into the 3×5
        /// icon grid, clears all line cells and draws each winning line. It returns the sum of the
        /// scaled line scores. Any exception, such as a symbol missing from the sprite dictionary
        /// or a short row, logs an error, hides the page, sets an empty line list and returns 0.
        /// </summary>
        long ShowWinLineInfo(string[] symbolsInfo, string[] payLineInfo, Dictionary<string, Sprite> genLoadScrollImgAry, out int[] showWinLineNum)
        {
            try
            {
                SymbolList[] andDataAry = new SymbolList[3];
                for (int k = 0; k < 3; k++)
                {
                    andDataAry[k] = SymbolStrToProto(k, symbolsInfo[k]);
                }
                PayLineData[] winLineDataAry = new PayLineData[payLineInfo.Length];
                for (int n = 0; n < payLineInfo.Length; n++)
                {
                    winLineDataAry[n] = PayLineProtoParse(payLineInfo[n]);
                }
                long boardWinScoreCnt = 0;

                for (int k = 0; k < 3; k++)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        // Icons are laid out row by row: row k, column i is image k * 5 + i. The
                        // lookup needs every symbol string to be a key in the dictionary.
                        m_ScrollIconImgs[k * 5 + i].sprite = genLoadScrollImgAry[andDataAry[k].Symbol[i]];
                        m_ScrollIconImgs[k * 5 + i].SetNativeSize();
                    }
                }
                int colorIndex = 0;
                int showIndex = 0;

                if (m_WinLineItem != null)
                {
                    for (int lineIndex = 0; lineIndex < m_WinLineItem.Length; lineIndex++)
                    {
                        m_WinLineItem[lineIndex].ResetWinLine();
                    }
                }
                // One entry per parsed pay line, in input order; the callers add each entry to the
                // summary text.
                showWinLineNum = new int[winLineDataAry.Length];
                if (payLineInfo != null && payLineInfo.Length > 0)
                {
                    //提供玩家當局出現獲利的線號資訊
                    for (int i = 0; i < winLineDataAry.Length; i++)
                    {
                        colorIndex = 0;
                        // Indexing the pattern table with iLineNum needs every parsed line number
                        // to be a valid pattern index, or the catch block handles the failure.
                        int[] curLine = GameTiming.LinePatterns[winLineDataAry[i].iLineNum];
                        Color selectColor = GameTiming.HighlightColors[colorIndex];
                        if (winLineDataAry[i] != null)
                        {
                            ShowLine(winLineDataAry[i], selectColor, andDataAry);
                            showWinLineNum[i] = winLineDataAry[i].iLineNum;
                        }

                        colorIndex++;
                        colorIndex = colorIndex >= GameTiming.HighlightColors.Length ? 0 : colorIndex;
                        showIndex++;

                        // Adds each line's score after it has been multiplied by _betCnt in
                        // PayLineProtoParse.
                        boardWinScoreCnt += winLineDataAry[i].winScore;
                    }
                }

                return boardWinScoreCnt;
            }
            catch (Exception e)
            {
                Debug.LogError("error at scroll show " + e.Message);
                HideItem();
                showWinLineNum = new int[0];
                return 0;
            }
        }

        /// <summary>
        /// Same steps as ShowBaseGameRecord: the text is appended after earlier lines and the page
        /// is hidden when m_ScrollIconImgs is missing.
        /// </summary>
        internal void ShowBaseGameSummary(float betCnt, BaseGameRecord baseGameData, Dictionary<string, Sprite> loadSprDic)
        {
            //遊戲回合標題(底色遊戲回合)
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASE_GAME_TITLE);
            }
            //滾輪依各滾輪結果顯示
            if (m_ScrollIconImgs != null)
            {
                ShowItem();
                _betCnt = betCnt;
                int[] winLine;
                long winCnt = ShowWinLineInfo(baseGameData.LineBlocks, baseGameData.WinSymbols, loadSprDic, out winLine);
                StringBuilder str = new StringBuilder();
                str.AppendFormat(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_BASEGAME_WIN), baseGameData.TotalWin);
                for (int i = 0; i < winLine.Length; i++)
                {
                    str.Append(", ");
                    str.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_WIN_APPEND_LINE), winLine[i]));
                }
                UpdateUIWinInfoText(str.ToString());
            }
            else
            {
                HideItem();
            }
        }

        /// <summary>
        /// Appends one jackpot win line; the output is the same as ShowJackpotWin.
        /// </summary>
        internal void ShowJackpotWinAmount(long allWin)
        {
            UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_JACKPOT_WIN), CoinFormatter.MoneyMinus(allWin)));
        }

        /// <summary>
        /// Shows one free-game spin after clearing the text lines. The title shows the current and
        /// total free-game counts, then come the round line, the win line with the winning line
        /// numbers, and optional extra lines. It returns record.TotalWin, or 0 when
        /// m_ScrollIconImgs is missing and the page is hidden.
        /// </summary>
        internal long ShowFreeGameRecord(float betCnt, FreeGameRecord record, Dictionary<string, Sprite> loadSprDic)
        {
            ResetWinInfoLines();
            //遊戲回合
            if (m_TitleText != null)
            {
                m_TitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_TITLE), record.CurFreeTimes, record.TotalFreeTimes);
            }
            long winScore = 0;
            //滾輪依各滾輪結果顯示
            if (m_ScrollIconImgs != null)
            {
                _betCnt = betCnt;
                ShowItem();
                int[] winLine;
                ShowWinLineInfo(record.LineBlocks, record.WinSymbols, loadSprDic, out winLine);
                //回合數
                UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_ROUND), record.CurFreeTimes));
                //線號, 獲利
                winScore = record.TotalWin;
                StringBuilder str = new StringBuilder();
                str.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_WIN), record.TotalWin));
                for (int i = 0; i < winLine.Length; i++)
                {
                    str.Append(", ");
                    str.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_WIN_APPEND_LINE), winLine[i]));
                }
                UpdateUIWinInfoText(str.ToString());
                // The red-envelope line is written only for counts above 1; a count of 1 or less
                // adds no line.
                if (record.RedEnvelopeTimes > 1)
                {
                    UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_REDENVELOPETIMES), record.RedEnvelopeTimes));
                }
                // When AddSmallGame is set, one extra line is written, always with the fixed count
                // 1.
                if (record.AddSmallGame == true)
                {
                    UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_ANOTHERTIMES), 1));
                }
            }
            else
            {
                HideItem();
            }
            return winScore;
        }

        /// <summary>
        /// Same steps and return value as ShowFreeGameRecord.
        /// </summary>
        internal long ShowFreeGameRecordEntry(float betCnt, FreeGameRecord record, Dictionary<string, Sprite> loadSprDic)
        {
            ResetWinInfoLines();
            //遊戲回合
            if (m_TitleText != null)
            {
                m_TitleText.text = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_TITLE), record.CurFreeTimes, record.TotalFreeTimes);
            }
            long winScore = 0;
            //滾輪依各滾輪結果顯示
            if (m_ScrollIconImgs != null)
            {
                _betCnt = betCnt;
                ShowItem();
                int[] winLine;
                ShowWinLineInfo(record.LineBlocks, record.WinSymbols, loadSprDic, out winLine);
                //回合數
                UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_ROUND), record.CurFreeTimes));
                //線號, 獲利
                winScore = record.TotalWin;
                StringBuilder str = new StringBuilder();
                str.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_WIN), record.TotalWin));
                for (int i = 0; i < winLine.Length; i++)
                {
                    str.Append(", ");
                    str.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_WIN_APPEND_LINE), winLine[i]));
                }
                UpdateUIWinInfoText(str.ToString());
                if (record.RedEnvelopeTimes > 1)
                {
                    UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_REDENVELOPETIMES), record.RedEnvelopeTimes));
                }
                if (record.AddSmallGame == true)
                {
                    UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_FREEGAME_ANOTHERTIMES), 1));
                }
            }
            else
            {
                HideItem();
            }
            return winScore;
        }

        /// <summary>
        /// Same checks and output as ShowJackpotRecord: the sprite and flag arrays must have equal
        /// length, and the level key is found by offset from KEY_EVROLIA_JACKPOT_0.
        /// </summary>
        internal void ShowJackpotRecordEntry(JackPotWinRecord pJpRecord, Sprite[] pJpSpriteAry, bool[] pSpecialBoolAry)
        {
            ResetWinInfoLines();
            //遊戲回合標題(彩池類型)
            if (m_TitleText != null)
            {
                m_TitleText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_JACKPOT_TITLE);
            }
            if (m_ScrollIconImgs != null && m_ScrollIconImgs.Length > 0 && pJpSpriteAry != null && pSpecialBoolAry != null && pJpSpriteAry.Length == pSpecialBoolAry.Length)
            {
                ShowItem();
                for (int i = 0; i < pJpSpriteAry.Length; i++)
                {
                    m_ScrollIconImgs[i].sprite = pJpSpriteAry[i];
                    m_SpecialSelectGoAry[i].SetActive(pSpecialBoolAry[i]);
                }
                //提供彩池類型資訊(mini,minor,major,grand)資訊
                UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_JACKPOT_WINTYPE), LMMonoSingleton<LocManager>.GetInstance().GetText((Game17TextKey)((int)Game17TextKey.KEY_EVROLIA_JACKPOT_0 + pJpRecord.WinLevel - 1))));
                //獲利額度(彩池獲利)
                UpdateUIWinInfoText(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_RECORDS_JACKPOT_WIN_AMOUNT), CoinFormatter.MoneyMinus(pJpRecord.WinScore)));
            }
            else
            {
                HideItem();
            }
        }

        /// <summary>
        /// Same effect as ResetWinInfoLines: all text slots are hidden and the cursor goes back to
        /// 0, so m_WinInfoText and its entries must be assigned.
        /// </summary>
        internal void HideAllWinInfoLines()
        {
            for (int i = 0; i < m_WinInfoText.Length; i++)
            {
                m_WinInfoText[i].gameObject.SetActive(false);
            }
            _curWillShowTextIndex = 0;
        }
    }
}
