/*
 * Writes game values into paired landscape and portrait Text fields, with the setters guarding
 * each write so that a field missing in either layout is skipped. Plain setters replace the text
 * at once. The win-amount methods run DOTween counters and keep their handles in _tweenerLst, and
 * each counter's completion callback removes it from that list. KillTweens and ClearTweeners stop
 * every listed counter without completing it and then empty the list. The odds methods index the
 * text arrays by each unit's type, and when any step throws they write "-1" into every slot.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Game20
{
    /// <summary>
    /// UI參數
    /// </summary>
    internal sealed partial class UIGame20Text : MonoBehaviour
    {
        #region -- SetAllText --
        /// <summary>
		/// 顯示遊戲唯一號碼，如：0426-1100-12345-1086（月日-時分-房號-局號）。
		/// </summary>
		/// <param name="txt">顯示文字</param>
		internal void SetUniqueId(string txt)
        {
            // The implicit bool test on a Unity object is false for an unassigned field and also
            // for a destroyed Text, so a layout can leave either field empty.
            if (m_GameUniqueIdText)
            {
                m_GameUniqueIdText.text = txt;
            }
            if (m_GameUniqueIdTextV)
            {
                m_GameUniqueIdTextV.text = txt;
            }
        }

        /// <summary>
        /// The round id shown is the last round played: pressing it opens that round's record in the
        /// room entered.
        /// </summary>
        internal void OpenRecordPage()
        {
            GameObject page = PageManager.OpenPage(PageManager.Game20RecordPagePrefab, PlayerPrefKeys.GameTypeKeys.SuperDragonDeluxe.ToString());
            // The round id is read from the landscape text only, so this needs m_GameUniqueIdText
            // assigned even where only the portrait layout is shown. The opened page must also
            // carry a UIGame20RecordPage component. The room id comes from the lobby's room-enter
            // body.
            page.GetComponent<UIGame20RecordPage>().RequestRoomDetail(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomid, m_GameUniqueIdText.text);
        }

        /// <summary>
        /// Uses explicit null checks, which on Unity objects behave like the bool test in
        /// SetUniqueId, because == is overloaded for them.
        /// </summary>
        internal void SetRoomId(string txt)
        {
            if (m_GameRoomIDText != null)
            {
                m_GameRoomIDText.text = txt;
            }
            if (m_GameRoomIDTextV != null)
            {
                m_GameRoomIDTextV.text = txt;
            }
        }

        /// <summary>
        /// 設定總押注額
        /// </summary>
        /// <param name="amount">帶設定數值</param>
        internal void SetTotalBet(long amount)
        {
            if (m_GameTotalBetText)
            {
                // Both layouts receive the same CoinFormatter.MoneyMinus string, so they can never
                // show different totals.
                m_GameTotalBetText.text = CoinFormatter.MoneyMinus(amount);
            }
            if (m_GameTotalBetTextV)
            {
                m_GameTotalBetTextV.text = CoinFormatter.MoneyMinus(amount);
            }
        }
        /// <summary>
        /// The float goes through its default ToString under the current culture rather than the
        /// coin formatting used for totals, so 2.5 shows as 2.5, or as 2,5 where the culture uses a
        /// comma.
        /// </summary>
        internal void SetOneBet(float amount, long gameType)
        {
            if (m_GameOneBetText)
            {
                m_GameOneBetText.text = amount.ToString();
            }

            if (m_GameOneBetTextV)
            {
                m_GameOneBetTextV.text = amount.ToString();
            }
        }

        /// <summary>
        /// 遊戲中直接取代
        /// </summary>
        /// <param name="amount"></param>
        internal void SetTotalWin(long amount)
        {
            // Replaces the win at once with no counting. A counter still running from
            // AnimateTotalWinDelayed keeps updating this text and writes its own target when it
            // completes, unless KillTweens stopped it first.
            if (m_GameTotalWinText)
            {
                m_GameTotalWinText.text = CoinFormatter.MoneyMinus(amount);
            }

            if (m_GameTotalWinTextV)
            {
                m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(amount);
            }
        }

        /// <summary>
        /// 設定顯示得分的文字(有分數動態，當小於給定分數時一律捨棄小數點小於整數的分數)
        /// </summary>
        internal void AnimateTotalWinDelayed(double amount, float delay = 0f, bool isDrum = false)
        {
            // 捨棄小數轉為整數
            long targetAmount = GameHelpers.ToLongTruncated(amount);

            // When neither layout has a win text, nothing is parsed and no tween is created or
            // listed.
            if (m_GameTotalWinText || m_GameTotalWinTextV)
            {
                // 目前金額
                long currentAmount = 0;
                // The start value is parsed from the landscape text (or the portrait one where the
                // layout has only that) after its thousands commas are stripped. If that text does
                // not parse, counting starts from 0. The portrait tween reuses this same start
                // value, so both layouts count over the same range.
                long.TryParse((m_GameTotalWinText ? m_GameTotalWinText : m_GameTotalWinTextV).text.Replace(",", string.Empty), out currentAmount);

                if (m_GameTotalWinText)
                {
                    // 帶出來後當下數字及要跳動的數字
                    Tweener delayTween = null;
                    // Counts from the parsed start to the target. For example, text "1,200" with
                    // amount 3500 counts 1200 up to 3500, and SetDelay holds the start back by
                    // delay seconds. delayTween is declared before it is assigned so the
                    // completion lambda captures the variable and, when it runs, removes the very
                    // tween stored here.
                    delayTween = GameHelpers.TweenTextNumberAsExtension(m_GameTotalWinText, currentAmount, targetAmount, false).OnComplete(() =>
                    {
                        // Writing the exact formatted target at the end makes the last shown value
                        // independent of how the counter formats its in-between numbers.
                        m_GameTotalWinText.text = CoinFormatter.MoneyMinus(targetAmount);
                        _tweenerLst.Remove(delayTween);
                    }).SetDelay(delay);

                    // Listing the tween lets KillTweens stop it. The completion callback takes it
                    // out again, so finished counters do not stay listed.
                    _tweenerLst.Add(delayTween);
                }

                if (m_GameTotalWinTextV)
                {
                    // 帶出來後當下數字及要跳動的數字
                    Tweener delayTweenV = null;
                    // The portrait counter starts from the same currentAmount as the landscape one
                    // rather than from its own text.
                    delayTweenV = GameHelpers.TweenTextNumberAsExtension(m_GameTotalWinTextV, currentAmount, targetAmount, false).OnComplete(() =>
                    {
                        m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(targetAmount);
                        _tweenerLst.Remove(delayTweenV);
                    }).SetDelay(delay);

                    _tweenerLst.Add(delayTweenV);
                }
            }
        }

        /// <summary>
        /// 總獎池分數
        /// </summary>
        /// <param name="amount">分數</param>
        internal void AnimateFreeGameWin(long amount)
        {
            // Each layout runs a chain: count from 0 to amount, write the exact formatted amount,
            // pulse the text, then reset its scale.
            if (m_FreeGameTotalWinText)
            {
                Tweener delayTween = null;
                Tweener delayTweenV = null;

                // Unlike the total-win counter, counting always starts at 0 and not at the value
                // currently shown.
                delayTween = GameHelpers.TweenTextWithBackground(m_FreeGameTotalWinText, 0, amount).OnComplete(() =>
                {
                    m_FreeGameTotalWinText.text = CoinFormatter.MoneyMinus(amount);

                    // 做最後大數字得分的動態
                    delayTweenV = GameHelpers.PulseText(m_FreeGameTotalWinText, 1.5f).OnComplete(() =>
                    {
                        // The counting tween stays listed until the pulse finishes, so it is
                        // removed only at the very end of the chain.
                        if (_tweenerLst.Contains(delayTween))
                        {
                            _tweenerLst.Remove(delayTween);
                        }

                        if (_tweenerLst.Contains(delayTweenV))
                        {
                            _tweenerLst.Remove(delayTweenV);
                        }

                        // Scale is set back to one after the pulse so any scaling the pulse left
                        // behind is cleared before the next win is shown.
                        m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                    });
                });

                // Listing the counting tween lets KillTweens stop the chain while it is counting.
                // Because it is killed without completing, the pulse stage then never starts and
                // the exact amount is never written.
                _tweenerLst.Add(delayTween);
                _tweenerLst.Add(delayTweenV);
            }

            if (m_FreeGameTotalWinTextV)
            {
                Tweener delayTween = null;
                Tweener delayTweenV = null;

                // 先跳動到固定值
                delayTween = GameHelpers.TweenTextWithBackground(m_FreeGameTotalWinTextV, 0, amount).OnComplete(() =>
                {
                    // The portrait text follows the same chain on its own tweens, so the two
                    // layouts animate independently.
                    m_FreeGameTotalWinTextV.text = CoinFormatter.MoneyMinus(amount);

                    // 做最後大數字得分的動態
                    delayTweenV = GameHelpers.PulseText(m_FreeGameTotalWinTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(delayTween))
                        {
                            _tweenerLst.Remove(delayTween);
                        }

                        if (_tweenerLst.Contains(delayTweenV))
                        {
                            _tweenerLst.Remove(delayTweenV);
                        }

                        m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                    });
                });

                _tweenerLst.Add(delayTween);
                _tweenerLst.Add(delayTweenV);
            }
        }

        /// <summary>
        /// 設定消除得分的時候顯示的文字
        /// </summary>
        internal void SetSpecialText(string txt)
        {
            // Both layouts are handled separately, so a layout without a mask still gets its text.
            if (m_SpecialTextForShowWin != null)
            {
                m_SpecialTextForShowWin.text = txt;

                if (m_SpecialTextMask != null)
                {
                    // The mask width is the text's preferred width plus 10, so a preferredWidth of
                    // 240 gives 250. The y value of 0 makes the height equal to the span between
                    // the mask's anchors. preferredWidth must be read after the text is set so it
                    // measures the new string.
                    m_SpecialTextMask.sizeDelta = new Vector2(10 + m_SpecialTextForShowWin.preferredWidth, 0);
                }
            }

            if (m_SpecialTextForShowWinV != null)
            {
                m_SpecialTextForShowWinV.text = txt;

                if (m_SpecialTextMaskV != null)
                {
                    m_SpecialTextMaskV.sizeDelta = new Vector2(10 + m_SpecialTextForShowWinV.preferredWidth, 0);
                }
            }
        }

        /// <summary>
        /// 顯示獲獎倍率
        /// </summary>
        /// <param name="oddsUnits"></param>
        internal void RefreshGameOdds(SuperDragonDeluxeProto.GameOddsUnit[] oddsUnits)
        {
            // Each unit's type is used directly as an array index, so the text arrays must be
            // ordered by type. If oddsUnits or either array is null, or a type falls outside an
            // array, the catch overwrites every slot with "-1", including slots already written.
            // For example, eight texts and a unit with type 8 leave all eight showing "-1".
            try
            {
                // An empty oddsUnits array runs no iterations and leaves every odds text as it
                // was.
                for (int i = 0; i < oddsUnits.Length; i++)
                {
                    if (m_GameOddsTexts[oddsUnits[i].type] != null)
                    {
                        m_GameOddsTexts[oddsUnits[i].type].text = oddsUnits[i].odds.ToString();
                    }

                    if (m_GameOddsTextsV[oddsUnits[i].type] != null)
                    {
                        // Portrait gets the same text at the same index.
                        m_GameOddsTextsV[oddsUnits[i].type].text = oddsUnits[i].odds.ToString();
                    }
                }
            }
            catch
            {
                // Each array is null-checked here because a null array may be the very cause of
                // the exception.
                if (m_GameOddsTexts != null)
                {
                    for (int i = 0; i < m_GameOddsTexts.Length; i++)
                    {
                        if (m_GameOddsTexts[i] != null)
                        {
                            // "-1" marks every odds slot as unavailable rather than leaving a mix
                            // of new and old values.
                            m_GameOddsTexts[i].text = "-1";
                        }
                    }
                }

                if (m_GameOddsTextsV != null)
                {
                    for (int i = 0; i < m_GameOddsTextsV.Length; i++)
                    {
                        if (m_GameOddsTextsV[i] != null)
                        {
                            m_GameOddsTextsV[i].text = "-1";
                        }
                    }
                }
            }
        }
        #endregion

        #region -- 賠率直接修改數值 --
        /// <summary>
		/// 顯示遊戲唯一號碼，如：0426-1100-12345-1086（月日-時分-房號-局號）。
		/// </summary>
		/// <param name="txt">顯示文字</param>
		internal void ApplyUniqueId(string txt)
        {
            // Writes the same pair of texts as SetUniqueId, with the same guards.
            if (m_GameUniqueIdText)
            {
                m_GameUniqueIdText.text = txt;
            }
            if (m_GameUniqueIdTextV)
            {
                m_GameUniqueIdTextV.text = txt;
            }
        }

        /// <summary>
        /// Behaves like SetRoomId: explicit null checks, one string for both layouts.
        /// </summary>
        internal void ApplyRoomId(string txt)
        {
            if (m_GameRoomIDText != null)
            {
                m_GameRoomIDText.text = txt;
            }
            if (m_GameRoomIDTextV != null)
            {
                // The portrait text is set to the same string, so both show the same string.
                m_GameRoomIDTextV.text = txt;
            }
        }

        /// <summary>
        /// 直接應用amount本身的數字更新總押注額
        /// </summary>
        /// <param name="amount">帶設定數值</param>
        internal void UpdateTotalBet(long amount)
        {
            if (m_GameTotalBetText)
            {
                // Formatted with thousands separators, the same in both layouts.
                m_GameTotalBetText.text = CoinFormatter.MoneyMinus(amount);
            }
            if (m_GameTotalBetTextV)
            {
                m_GameTotalBetTextV.text = CoinFormatter.MoneyMinus(amount);
            }
        }
        /// <summary>
        /// Shows the float the same way as SetOneBet, through the culture-dependent default
        /// ToString.
        /// </summary>
        internal void UpdateOneBet(float amount, long gameType)
        {
            if (m_GameOneBetText)
            {
                m_GameOneBetText.text = amount.ToString();
            }

            if (m_GameOneBetTextV)
            {
                m_GameOneBetTextV.text = amount.ToString();
            }
        }

        /// <summary>
        /// 直接應用amount本身的數字帶出數字的方式更新贏分
        /// </summary>
        /// <param name="amount"></param>
        internal void UpdateTotalWin(long amount)
        {
            // Replaces the win at once, like SetTotalWin. A still-listed counter can overwrite
            // this value when it completes.
            if (m_GameTotalWinText)
            {
                m_GameTotalWinText.text = CoinFormatter.MoneyMinus(amount);
            }

            if (m_GameTotalWinTextV)
            {
                m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(amount);
            }
        }

        /// <summary>
        /// 設定顯示得分的文字(有分數動態，當小於給定分數時一律捨棄小數點小於整數的分數)
        /// </summary>
        internal void AnimateTotalWin(double amount, float delay = 0f, bool isDrum = false)
        {
            // 捨棄小數轉為整數
            long targetAmount = GameHelpers.ToLongTruncated(amount);

            // Runs the same counting as AnimateTotalWinDelayed. The delay parameter defaults to 0
            // here too, so the count starts at once unless a delay is passed.
            if (m_GameTotalWinText || m_GameTotalWinTextV)
            {
                // 目前金額
                long currentAmount = 0;
                // Reads the current landscape value (or the portrait one) as the start, the same
                // as AnimateTotalWinDelayed.
                long.TryParse((m_GameTotalWinText ? m_GameTotalWinText : m_GameTotalWinTextV).text.Replace(",", string.Empty), out currentAmount);

                if (m_GameTotalWinText)
                {
                    // 帶出來後當下數字及要跳動的數字
                    Tweener delayTween = null;
                    // The captured delayTween lets the completion callback remove this exact
                    // tween. The final write pins the text to the formatted target.
                    delayTween = GameHelpers.TweenTextNumberAsExtension(m_GameTotalWinText, currentAmount, targetAmount, false).OnComplete(() =>
                    {
                        m_GameTotalWinText.text = CoinFormatter.MoneyMinus(targetAmount);
                        _tweenerLst.Remove(delayTween);
                    }).SetDelay(delay);

                    _tweenerLst.Add(delayTween);
                }

                if (m_GameTotalWinTextV)
                {
                    // 帶出來後當下數字及要跳動的數字
                    Tweener delayTweenV = null;
                    // The portrait counter reuses currentAmount, so both layouts count over the
                    // same range.
                    delayTweenV = GameHelpers.TweenTextNumberAsExtension(m_GameTotalWinTextV, currentAmount, targetAmount, false).OnComplete(() =>
                    {
                        m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(targetAmount);
                        _tweenerLst.Remove(delayTweenV);
                    }).SetDelay(delay);

                    _tweenerLst.Add(delayTweenV);
                }
            }
        }

        /// <summary>
        /// 總獎池分數
        /// </summary>
        /// <param name="amount">分數</param>
        internal void PlayFreeGameWin(long amount)
        {
            // Runs the same count-then-pulse chain as AnimateFreeGameWin, starting from 0 for each
            // layout.
            if (m_FreeGameTotalWinText)
            {
                Tweener delayTween = null;
                Tweener delayTweenV = null;

                delayTween = GameHelpers.TweenTextWithBackground(m_FreeGameTotalWinText, 0, amount).OnComplete(() =>
                {
                    m_FreeGameTotalWinText.text = CoinFormatter.MoneyMinus(amount);

                    // 做最後大數字得分的動態
                    delayTweenV = GameHelpers.PulseText(m_FreeGameTotalWinText, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(delayTween))
                        {
                            _tweenerLst.Remove(delayTween);
                        }

                        if (_tweenerLst.Contains(delayTweenV))
                        {
                            _tweenerLst.Remove(delayTweenV);
                        }

                        m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                    });
                });

                // If this counting tween is killed before it completes, the pulse stage never
                // starts and the scale is left untouched.
                _tweenerLst.Add(delayTween);
                _tweenerLst.Add(delayTweenV);
            }

            if (m_FreeGameTotalWinTextV)
            {
                Tweener delayTween = null;
                Tweener delayTweenV = null;

                // 先跳動到固定值
                delayTween = GameHelpers.TweenTextWithBackground(m_FreeGameTotalWinTextV, 0, amount).OnComplete(() =>
                {
                    m_FreeGameTotalWinTextV.text = CoinFormatter.MoneyMinus(amount);

                    // 做最後大數字得分的動態
                    delayTweenV = GameHelpers.PulseText(m_FreeGameTotalWinTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(delayTween))
                        {
                            _tweenerLst.Remove(delayTween);
                        }

                        if (_tweenerLst.Contains(delayTweenV))
                        {
                            _tweenerLst.Remove(delayTweenV);
                        }

                        m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                    });
                });

                _tweenerLst.Add(delayTween);
                _tweenerLst.Add(delayTweenV);
            }
        }

        /// <summary>
        /// 設定消除得分的時候顯示的文字
        /// </summary>
        internal void ApplySpecialText(string txt)
        {
            // Sets the text before reading preferredWidth so the mask, 10 wider than the text,
            // fits the new string.
            if (m_SpecialTextForShowWin != null)
            {
                m_SpecialTextForShowWin.text = txt;

                if (m_SpecialTextMask != null)
                {
                    m_SpecialTextMask.sizeDelta = new Vector2(10 + m_SpecialTextForShowWin.preferredWidth, 0);
                }
            }

            if (m_SpecialTextForShowWinV != null)
            {
                m_SpecialTextForShowWinV.text = txt;

                if (m_SpecialTextMaskV != null)
                {
                    m_SpecialTextMaskV.sizeDelta = new Vector2(10 + m_SpecialTextForShowWinV.preferredWidth, 0);
                }
            }
        }

        /// <summary>
        /// 顯示獲獎倍率
        /// </summary>
        /// <param name="oddsUnits"></param>
        internal void SetGameOdds(SuperDragonDeluxeProto.GameOddsUnit[] oddsUnits)
        {
            // Uses the same type-indexed writes and the same "-1" fallback as RefreshGameOdds.
            try
            {
                for (int i = 0; i < oddsUnits.Length; i++)
                {
                    if (m_GameOddsTexts[oddsUnits[i].type] != null)
                    {
                        m_GameOddsTexts[oddsUnits[i].type].text = oddsUnits[i].odds.ToString();
                    }

                    if (m_GameOddsTextsV[oddsUnits[i].type] != null)
                    {
                        // Portrait copies the landscape text instead of formatting the odds again.
                        // If a type's landscape slot is unassigned while its portrait slot is
                        // assigned, reading that text throws, and the catch sets every slot to
                        // "-1".
                        m_GameOddsTextsV[oddsUnits[i].type].text = m_GameOddsTexts[oddsUnits[i].type].text;
                    }
                }
            }
            catch
            {
                if (m_GameOddsTexts != null)
                {
                    for (int i = 0; i < m_GameOddsTexts.Length; i++)
                    {
                        if (m_GameOddsTexts[i] != null)
                        {
                            m_GameOddsTexts[i].text = "-1";
                        }
                    }
                }

                if (m_GameOddsTextsV != null)
                {
                    for (int i = 0; i < m_GameOddsTextsV.Length; i++)
                    {
                        if (m_GameOddsTextsV[i] != null)
                        {
                            m_GameOddsTextsV[i].text = "-1";
                        }
                    }
                }
            }
        }
        #endregion

        #region -- 動態管理 --
        /// <summary>
        /// 停止並清除所有金額動態
        /// </summary>
        internal void KillTweens()
        {
            // Kill(false) stops each tween without completing it, so no OnComplete runs. The final
            // formatted value is not written, a free-game pulse never starts, and no callback
            // changes the list while this loop walks it.
            for (int i = 0; i < _tweenerLst.Count; i++)
            {
                if (_tweenerLst[i] != null)
                {
                    _tweenerLst[i].Kill(false);
                }
            }
            // Clearing after the loop drops every handle at once, because the killed tweens'
            // callbacks removed nothing.
            _tweenerLst.Clear();
        }

        /// <summary>
        /// 停止並清除所有金額動態
        /// </summary>
        internal void ClearTweeners()
        {
            // Stops and clears the same way as KillTweens: no completion callbacks run and the
            // list ends empty.
            for (int i = 0; i < _tweenerLst.Count; i++)
            {
                if (_tweenerLst[i] != null)
                {
                    _tweenerLst[i].Kill(false);
                }
            }
            _tweenerLst.Clear();
        }
        #endregion

        #region -- 未使用的通知 --
        internal void OnRoundChanged(int value)
        {
        }

        internal void OnReelsChanged(int index, int value)
        {
        }

        internal void OnFreeSpinsChanged(int value)
        {
        }

        internal void OnStakeLevelChanged(int value)
        {
        }

        internal void OnMultiplierChanged(int value)
        {
        }

        internal void OnSymbolsChanged(int index, int value)
        {
        }

        internal void HandleBetLevel(int value)
        {
        }

        internal void OnBonusLevelChanged(int value)
        {
        }
        #endregion
    }
}
