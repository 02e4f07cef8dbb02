/*
 * Keeps the game's on-screen text fields in step: each non-empty setter writes one value to a
 * plain field and to its twin with a V suffix, skipping whichever is not assigned. Money values go
 * through CoinFormatter.MoneyMinus, while odds and the single bet use plain ToString. The animate
 * and play methods start DOTween counts, record them in a shared list that their completion
 * callbacks prune, and KillTweens or KillAllTweens stops what remains. Odds fields are addressed
 * by each unit's type value, and any failure while writing them resets every odds field to "-1".
 */
namespace Game19 {
using System.Collections.Generic;
using DG.Tweening;
using Lorvivio;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every displayed value has a plain field and a V twin, and the methods write both so that neither
/// one is left showing older text than the other.
/// </summary>
internal sealed class UIGame19Text : MonoBehaviour {
    /// <summary>
    /// SetSpecialWinText and SetSpecialWinMessage resize m_SpecialTextMask to fit this text's
    /// preferred width.
    /// </summary>
    [SerializeField] private Text m_SpecialTextForShowWin;

    [SerializeField] private RectTransform m_SpecialTextMask;

    [SerializeField] private Text m_SpecialTextForShowWinV;

    [SerializeField] private RectTransform m_SpecialTextMaskV;

    [Header("Universal")]
    [SerializeField]
    private Text m_GameUniqueIdText;

    [SerializeField] private Text m_GameRoomIDText;

    [SerializeField] private Text m_GameTotalBetText;

    [SerializeField] private Text m_GameTotalWinText;

    [SerializeField] private Text m_GameOneBetText;

    /// <summary>
    /// SetGameOdds and SetGameOddsValues index this array directly with GameOddsUnit.type, so
    /// element order must follow the type values; a type beyond the array length throws and sends
    /// those methods into their reset-to-"-1" path.
    /// </summary>
    [Tooltip("It must be same with enWinSuperDragonDeluxeType")]
    [SerializeField]
    private UIGame18ImageNumberText[] m_GameOddsTexts;

    [Space(5f)]
    [SerializeField]
    private Text m_GameUniqueIdTextV;

    [SerializeField] private Text m_GameRoomIDTextV;

    [SerializeField] private Text m_GameTotalBetTextV;

    [SerializeField] private Text m_GameTotalWinTextV;

    [SerializeField] private Text m_GameOneBetTextV;

    [Tooltip("It must be same with enWinSuperDragonDeluxeType")]
    [SerializeField]
    private UIGame18ImageNumberText[] m_GameOddsTextsV;

    [Space(10f)]
    [Header("Free Game")]
    [SerializeField]
    private Text m_FreeGameTotalWinText;

    [Space(5f)]
    [SerializeField]
    private Text m_FreeGameTotalWinTextV;

    /// <summary>
    /// Holds the tweens started by the animate and play methods so that KillTweens or KillAllTweens
    /// can stop them; most completion callbacks remove their own entry.
    /// </summary>
    private List<Tweener> _tweenerLst = new List<Tweener>();

    internal void HandleWinLevel(int level) {
    }

    /// <summary>
    /// Kills every tween still in the list, then empties it, so no count callback can write to the
    /// text afterwards.
    /// </summary>
    internal void KillTweens() {
        for (var index = 0; index < _tweenerLst.Count; ++index) {
            // The list can hold null entries: the free-game animations add their pulse tweener
            // before the completion callback assigns it.
            if (_tweenerLst[index] != null) {
                _tweenerLst[index].Kill();
            }
        }

        // Clearing after the loop, not inside it, keeps the indices stable while killing.
        _tweenerLst.Clear();
    }

    internal void SetSpinCount(int count) {
    }

    internal void SetPairValue(int first,
                               int second) {
    }

    /// <summary>
    /// The implicit bool test on a Unity object is false both for an unassigned field and for a
    /// destroyed one, so either layout may be absent.
    /// </summary>
    internal void SetUniqueId(string uniqueId) {
        if (m_GameUniqueIdText) {
            m_GameUniqueIdText.text = uniqueId;
        }

        if (m_GameUniqueIdTextV) {
            m_GameUniqueIdTextV.text = uniqueId;
        }
    }

    /// <summary>
    /// Counts the free-game win up from 0 to winValue, then writes the formatted value, pulses the
    /// text to 1.5 scale and restores scale 1; for winValue 5000 the text runs 0 to 5000, then
    /// holds the MoneyMinus form of 5000.
    /// </summary>
    internal void AnimateFreeGameWin(long winValue) {
        if (m_FreeGameTotalWinText) {
            // Both variables are declared before the tweens so the lambdas can capture them; a
            // captured variable is read when the callback runs, by which time it holds the tweener
            // assigned to it.
            Tweener tweener  = null;
            Tweener tweener2 = null;
            tweener = UiTweenHelpers.TweenTextCount(m_FreeGameTotalWinText,
                                                    0L,
                                                    winValue).OnComplete(delegate {
                // Once the count finishes, the text is set from winValue through
                // CoinFormatter.MoneyMinus, the same formatting the static setters use.
                m_FreeGameTotalWinText.text = CoinFormatter.MoneyMinus(winValue);
                tweener2 = UiTweenHelpers.PulseTextScaleBy(m_FreeGameTotalWinText, 1.5f).OnComplete(delegate {
                    if (_tweenerLst.Contains(tweener)) {
                        _tweenerLst.Remove(tweener);
                    }

                    if (_tweenerLst.Contains(tweener2)) {
                        _tweenerLst.Remove(tweener2);
                    }

                    // Scale goes back to one after the pulse, so a later call pulses from normal
                    // size.
                    m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                });
            });

            _tweenerLst.Add(tweener);
            // At this point tweener2 is still null, because only the count's completion callback
            // assigns it, so a null entry is added here.
            _tweenerLst.Add(tweener2);
        }

        // The V block is independent of the first one: a missing plain field does not stop the V
        // field from animating.
        if (m_FreeGameTotalWinTextV) {
            Tweener tweener  = null;
            Tweener tweener2 = null;
            tweener = UiTweenHelpers.TweenTextCount(m_FreeGameTotalWinTextV,
                                                    0L,
                                                    winValue).OnComplete(delegate {
                m_FreeGameTotalWinTextV.text = CoinFormatter.MoneyMinus(winValue);
                tweener2 = UiTweenHelpers.PulseTextScaleBy(m_FreeGameTotalWinTextV, 1.5f).OnComplete(delegate {
                    if (_tweenerLst.Contains(tweener)) {
                        _tweenerLst.Remove(tweener);
                    }

                    if (_tweenerLst.Contains(tweener2)) {
                        _tweenerLst.Remove(tweener2);
                    }

                    m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                });
            });

            _tweenerLst.Add(tweener);
            _tweenerLst.Add(tweener2);
        }
    }

    /// <summary>
    /// Writes the total bet at once, with no count animation.
    /// </summary>
    internal void SetTotalBet(long totalBet) {
        if (m_GameTotalBetText) {
            m_GameTotalBetText.text = CoinFormatter.MoneyMinus(totalBet);
        }

        if (m_GameTotalBetTextV) {
            // The portrait field gets the same formatted text, so it matches the landscape field
            // character for character.
            m_GameTotalBetTextV.text = CoinFormatter.MoneyMinus(totalBet);
        }
    }

    /// <summary>
    /// Uses the Unity null comparison, which also treats a destroyed text as null.
    /// </summary>
    internal void SetRoomId(string roomId) {
        if (m_GameRoomIDText != null) {
            m_GameRoomIDText.text = roomId;
        }

        if (m_GameRoomIDTextV != null) {
            m_GameRoomIDTextV.text = roomId;
        }
    }

    internal void OnBetLevel(int level) {
    }

    /// <summary>
    /// Runs the same count, formatted text, pulse and scale-reset sequence as AnimateFreeGameWin,
    /// for both fields.
    /// </summary>
    internal void PlayFreeGameWin(long winValue) {
        if (m_FreeGameTotalWinText) {
            Tweener tweener  = null;
            Tweener tweener2 = null;
            tweener = UiTweenHelpers.TweenTextCount(m_FreeGameTotalWinText,
                                                    0L,
                                                    winValue).OnComplete(delegate {
                m_FreeGameTotalWinText.text = CoinFormatter.MoneyMinus(winValue);
                tweener2 = UiTweenHelpers.PulseTextScaleBy(m_FreeGameTotalWinText, 1.5f).OnComplete(delegate {
                    if (_tweenerLst.Contains(tweener)) {
                        _tweenerLst.Remove(tweener);
                    }

                    if (_tweenerLst.Contains(tweener2)) {
                        _tweenerLst.Remove(tweener2);
                    }

                    m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                });
            });

            _tweenerLst.Add(tweener);
            _tweenerLst.Add(tweener2);
        }

        if (m_FreeGameTotalWinTextV) {
            Tweener tweener  = null;
            Tweener tweener2 = null;
            tweener = UiTweenHelpers.TweenTextCount(m_FreeGameTotalWinTextV,
                                                    0L,
                                                    winValue).OnComplete(delegate {
                m_FreeGameTotalWinTextV.text = CoinFormatter.MoneyMinus(winValue);
                tweener2 = UiTweenHelpers.PulseTextScaleBy(m_FreeGameTotalWinTextV, 1.5f).OnComplete(delegate {
                    if (_tweenerLst.Contains(tweener)) {
                        _tweenerLst.Remove(tweener);
                    }

                    if (_tweenerLst.Contains(tweener2)) {
                        _tweenerLst.Remove(tweener2);
                    }

                    m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                });
            });

            _tweenerLst.Add(tweener);
            _tweenerLst.Add(tweener2);
        }
    }

    internal void SetReservedValue(int value) {
    }

    /// <summary>
    /// Same effect as SetRoomId.
    /// </summary>
    internal void SetRoomIdText(string roomId) {
        if (m_GameRoomIDText != null) {
            m_GameRoomIDText.text = roomId;
        }

        if (m_GameRoomIDTextV != null) {
            m_GameRoomIDTextV.text = roomId;
        }
    }

    /// <summary>
    /// Writes the total win at once; unlike AnimateTotalWin it starts no count and adds nothing to
    /// the tween list.
    /// </summary>
    internal void SetTotalWin(long totalWin) {
        if (m_GameTotalWinText) {
            m_GameTotalWinText.text = CoinFormatter.MoneyMinus(totalWin);
        }

        if (m_GameTotalWinTextV) {
            m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(totalWin);
        }
    }

    /// <summary>
    /// Sets the message, then widens the matching mask to the text's preferred width plus 10; a
    /// text 240 wide gives a mask width of 250.
    /// </summary>
    internal void SetSpecialWinText(string message) {
        if (m_SpecialTextForShowWin != null) {
            m_SpecialTextForShowWin.text = message;
            if (m_SpecialTextMask != null) {
                // The width is read after the text is assigned, so it measures the new message; a
                // y of 0 in sizeDelta leaves the height equal to the span of the mask's anchors.
                m_SpecialTextMask.sizeDelta =
                    new Vector2(10f + m_SpecialTextForShowWin.preferredWidth, 0f);
            }
        }

        if (m_SpecialTextForShowWinV != null) {
            m_SpecialTextForShowWinV.text = message;
            if (m_SpecialTextMaskV != null) {
                m_SpecialTextMaskV.sizeDelta =
                    new Vector2(10f + m_SpecialTextForShowWinV.preferredWidth, 0f);
            }
        }
    }

    /// <summary>
    /// Writes each unit's odds into the fields at the index given by its type, into both layouts.
    /// </summary>
    internal void SetGameOdds(SuperDragonProto.GameOddsUnit[] oddsUnits) {
        try {
            // A null oddsUnits, a null array or an out-of-range type throws inside this loop and
            // lands in the catch below.
            for (var index = 0; index < oddsUnits.Length; ++index) {
                if (m_GameOddsTexts[oddsUnits[index].type] != null) {
                    m_GameOddsTexts[oddsUnits[index].type].text = oddsUnits[index].odds.ToString();
                }

                if (m_GameOddsTextsV[oddsUnits[index].type] != null) {
                    // The portrait odds get the same text, so the two layouts cannot drift apart.
                    m_GameOddsTextsV[oddsUnits[index].type].text = oddsUnits[index].odds.ToString();
                }
            }
        } catch {
            // Every odds field becomes "-1", including any this call already filled before the
            // failure.
            if (m_GameOddsTexts != null) {
                for (var index = 0; index < m_GameOddsTexts.Length; ++index) {
                    if (m_GameOddsTexts[index] != null) {
                        m_GameOddsTexts[index].text = "-1";
                    }
                }
            }

            if (m_GameOddsTextsV != null) {
                for (var index = 0; index < m_GameOddsTextsV.Length; ++index) {
                    if (m_GameOddsTextsV[index] != null) {
                        m_GameOddsTextsV[index].text = "-1";
                    }
                }
            }
        }
    }

    internal void OnPairChanged(int first,
                                int second) {
    }

    /// <summary>
    /// Same effect as SetTotalBet.
    /// </summary>
    internal void SetTotalBetText(long totalBet) {
        if (m_GameTotalBetText) {
            m_GameTotalBetText.text = CoinFormatter.MoneyMinus(totalBet);
        }

        if (m_GameTotalBetTextV) {
            m_GameTotalBetTextV.text = CoinFormatter.MoneyMinus(totalBet);
        }
    }

    internal void OnSpinChanged(int spin) {
    }

    /// <summary>
    /// Same steps as KillTweens: kills non-null entries, then clears the list.
    /// </summary>
    internal void KillAllTweens() {
        for (var index = 0; index < _tweenerLst.Count; ++index) {
            if (_tweenerLst[index] != null) {
                _tweenerLst[index].Kill();
            }
        }

        _tweenerLst.Clear();
    }

    /// <summary>
    /// Shows oneBet through float.ToString under the current culture, not CoinFormatter, so 0.5 can
    /// appear as "0.5" while totals carry money formatting.
    /// </summary>
    internal void SetOneBet(float oneBet,
                            long  totalBet) {
        if (m_GameOneBetText) {
            m_GameOneBetText.text = oneBet.ToString();
        }

        if (m_GameOneBetTextV) {
            m_GameOneBetTextV.text = oneBet.ToString();
        }
    }

    /// <summary>
    /// The round id shown is the last round played: pressing it opens that round's record in the
    /// room entered.
    /// </summary>
    internal void OpenRecordPage() {
        // The page is opened under the SuperDragon game-type key as a string.
        GameObject page = PageManager.OpenPage(PageManager.Game19RecordPagePrefab, PlayerPrefKeys.GameTypeKeys.SuperDragon.ToString());
        // Reads m_GameUniqueIdText without the checks the setters use, so it needs that field
        // assigned and the opened page to carry UIGame19RecordPage; the room id comes from
        // LobbyManager's room-enter body.
        page.GetComponent<UIGame19RecordPage>().RequestRecordDetail(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomid, m_GameUniqueIdText.text);
    }

    internal void SetUniqueIdText(string uniqueId) {
        if (m_GameUniqueIdText) {
            m_GameUniqueIdText.text = uniqueId;
        }

        if (m_GameUniqueIdTextV) {
            m_GameUniqueIdTextV.text = uniqueId;
        }
    }

    /// <summary>
    /// Unlike SetGameOdds, the V field copies the text just written to the plain field instead of
    /// formatting the odds again.
    /// </summary>
    internal void SetGameOddsValues(SuperDragonProto.GameOddsUnit[] oddsUnits) {
        try {
            for (var index = 0; index < oddsUnits.Length; ++index) {
                if (m_GameOddsTexts[oddsUnits[index].type] != null) {
                    m_GameOddsTexts[oddsUnits[index].type].text = oddsUnits[index].odds.ToString();
                }

                if (m_GameOddsTextsV[oddsUnits[index].type] != null) {
                    // If the plain entry for this type is null, reading its text throws, and the
                    // catch resets all odds fields to "-1".
                    m_GameOddsTextsV[oddsUnits[index].type].text = m_GameOddsTexts[oddsUnits[index].type].text;
                }
            }
        } catch {
            if (m_GameOddsTexts != null) {
                for (var index = 0; index < m_GameOddsTexts.Length; ++index) {
                    if (m_GameOddsTexts[index] != null) {
                        m_GameOddsTexts[index].text = "-1";
                    }
                }
            }

            if (m_GameOddsTextsV != null) {
                for (var index = 0; index < m_GameOddsTextsV.Length; ++index) {
                    if (m_GameOddsTextsV[index] != null) {
                        m_GameOddsTextsV[index].text = "-1";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same effect as SetTotalWin.
    /// </summary>
    internal void SetTotalWinValue(long totalWin) {
        if (m_GameTotalWinText) {
            m_GameTotalWinText.text = CoinFormatter.MoneyMinus(totalWin);
        }

        if (m_GameTotalWinTextV) {
            m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(totalWin);
        }
    }

    /// <summary>
    /// Same effect as SetSpecialWinText.
    /// </summary>
    internal void SetSpecialWinMessage(string message) {
        if (m_SpecialTextForShowWin != null) {
            m_SpecialTextForShowWin.text = message;
            if (m_SpecialTextMask != null) {
                m_SpecialTextMask.sizeDelta =
                    new Vector2(10f + m_SpecialTextForShowWin.preferredWidth, 0f);
            }
        }

        if (m_SpecialTextForShowWinV != null) {
            m_SpecialTextForShowWinV.text = message;
            if (m_SpecialTextMaskV != null) {
                m_SpecialTextMaskV.sizeDelta =
                    new Vector2(10f + m_SpecialTextForShowWinV.preferredWidth, 0f);
            }
        }
    }

    /// <summary>
    /// Counts the total-win fields from their current shown number up to totalWin, after delay
    /// seconds, then writes the formatted final value.
    /// </summary>
    internal void AnimateTotalWin(double totalWin,
                                  float  delay = 0f,
                                  bool   unused = false) {
        // The double is converted once with UiTweenHelpers.DoubleToLong, so both fields end on the
        // same long.
        var num = UiTweenHelpers.DoubleToLong(totalWin);
        if (m_GameTotalWinText || m_GameTotalWinTextV) {
            long result;
            // The count starts from whatever the landscape field shows now (or the portrait one
            // where the layout has only that), with the thousands commas stripped first, so
            // "1,250" becomes 1250 and the tween runs from 1250 up to the new total. If the text
            // does not parse, TryParse leaves result at 0 and the count starts from zero.
            long.TryParse((m_GameTotalWinText ? m_GameTotalWinText : m_GameTotalWinTextV).text.Replace(",", string.Empty), out result);
            if (m_GameTotalWinText) {
                Tweener tweener = null;
                // SetDelay is chained onto the returned tween, so the count waits delay seconds
                // before it starts; with the default 0 it starts at once.
                tweener = UiTweenHelpers.TweenTextValue(m_GameTotalWinText,
                                                        result,
                                                        num,
                                                        false).OnComplete(delegate {
                    m_GameTotalWinText.text = CoinFormatter.MoneyMinus(num);
                    // The callback removes its own tweener; the captured variable already holds it
                    // when the tween completes.
                    _tweenerLst.Remove(tweener);
                }).SetDelay(delay);

                _tweenerLst.Add(tweener);
            }

            // The portrait count reuses the same start value, so both layouts count over the same
            // range and with the same delay.
            if (m_GameTotalWinTextV) {
                Tweener tweener2 = null;
                tweener2 = UiTweenHelpers.TweenTextValue(m_GameTotalWinTextV,
                                                         result,
                                                         num,
                                                         false).OnComplete(delegate {
                    m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(num);
                    _tweenerLst.Remove(tweener2);
                }).SetDelay(delay);

                _tweenerLst.Add(tweener2);
            }
        }
    }

    /// <summary>
    /// Repeats AnimateTotalWin step for step: same parsed start value, delay and final formatted
    /// text.
    /// </summary>
    internal void AnimateTotalWinCount(double totalWin,
                                       float  delay = 0f,
                                       bool   unused = false) {
        var num = UiTweenHelpers.DoubleToLong(totalWin);
        if (m_GameTotalWinText || m_GameTotalWinTextV) {
            long result;
            // If only the V field exists, its text supplies the start value; commas are stripped
            // first, and unparsable text starts the count at 0.
            long.TryParse((m_GameTotalWinText ? m_GameTotalWinText : m_GameTotalWinTextV).text.Replace(",", string.Empty), out result);
            if (m_GameTotalWinText) {
                Tweener tweener = null;
                tweener = UiTweenHelpers.TweenTextValue(m_GameTotalWinText,
                                                        result,
                                                        num,
                                                        false).OnComplete(delegate {
                    m_GameTotalWinText.text = CoinFormatter.MoneyMinus(num);
                    _tweenerLst.Remove(tweener);
                }).SetDelay(delay);

                _tweenerLst.Add(tweener);
            }

            if (m_GameTotalWinTextV) {
                Tweener tweener2 = null;
                tweener2 = UiTweenHelpers.TweenTextValue(m_GameTotalWinTextV,
                                                         result,
                                                         num,
                                                         false).OnComplete(delegate {
                    m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(num);
                    _tweenerLst.Remove(tweener2);
                }).SetDelay(delay);

                _tweenerLst.Add(tweener2);
            }
        }
    }

    /// <summary>
    /// Same effect as SetOneBet.
    /// </summary>
    internal void SetOneBetValue(float oneBet,
                                 long  totalBet) {
        if (m_GameOneBetText) {
            m_GameOneBetText.text = oneBet.ToString();
        }

        if (m_GameOneBetTextV) {
            m_GameOneBetTextV.text = oneBet.ToString();
        }
    }

    internal void OnRoundChanged(int round) {
    }
}
}
