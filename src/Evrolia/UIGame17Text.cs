/*
 * Pushes game values (jackpot tiers, totals, bets, ids, free-game counters and line count) into
 * Text and UIGame17ImageNumberText widgets assigned in the Inspector. Each value goes to a primary
 * widget and to its V twin, and any widget left unassigned is skipped. Plain setters format the
 * value and assign it at once. The Tween* methods and the isUseAni paths start DOTween tweeners
 * that count toward the target; each one is recorded in the shared _tweenerLst and removes itself
 * when it completes. ClearTweens or KillTweens kills every recorded tweener without completing it,
 * so widgets keep their last counted frame until a plain setter writes again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

using DG.Tweening;

namespace Evrolia
{
    /// <summary>
    /// Holds only widget references and the tweener list and defines no Unity message methods such
    /// as Awake or Update. All work therefore happens when another component calls one of its
    /// internal methods, and nothing here resets the widgets on enable or disable.
    /// </summary>
    internal sealed class UIGame17Text : MonoBehaviour
    {
        /// <summary>
        /// Win message text, plus the RectTransform whose width SetSpecialText fits to the message.
        /// The V pair below mirrors them and is handled the same way.
        /// </summary>
        [SerializeField] private Text m_SpecialTextForShowWin;
        [SerializeField] private RectTransform m_SpecialTextMask;
        [SerializeField] private Text m_SpecialTextForShowWinV;
        [SerializeField] private RectTransform m_SpecialTextMaskV;

        // Universal
        [Header("Universal")]
        [SerializeField]
        private UIGame17ImageNumberText m_GameGrandImageText;
        [SerializeField]
        private UIGame17ImageNumberText m_GameMajorImageText;
        [SerializeField]
        private UIGame17ImageNumberText m_GameMinorImageText;
        [SerializeField]
        private UIGame17ImageNumberText m_GameMiniImageText;
        /// <summary>
        /// Shown as "P:" followed by the id, written by SetGameUniqueId or SetGameUniqueIdLabel.
        /// </summary>
        [SerializeField]
        private Text m_GameUniqueIdText;
        /// <summary>
        /// Receives the localized room label, a space and the room id.
        /// </summary>
        [SerializeField]
        private Text m_GameRoomIDText;
        /// <summary>
        /// Receives CoinFormatter.MoneyMinus text from SetGameTotalBet or SetGameTotalBetText.
        /// </summary>
        [SerializeField]
        private Text m_GameTotalBetText;
        /// <summary>
        /// TweenGameTotalWin reads this text back as the start of its count, after removing commas.
        /// It must therefore hold a number in that form, or the count starts from 0.
        /// </summary>
        [SerializeField]
        private Text m_GameTotalWinText;
        /// <summary>
        /// Receives the raw float text of the one-bet value, without money formatting.
        /// </summary>
        [SerializeField]
        private Text m_GameOneBetText;

        /// <summary>
        /// The V set mirrors the group above one-to-one. Every setter writes both sets, so a layout
        /// may leave either side unassigned without errors.
        /// </summary>
        [Space(5)]
        [SerializeField]
        private UIGame17ImageNumberText m_GameGrandImageTextV;
        [SerializeField]
        private UIGame17ImageNumberText m_GameMajorImageTextV;
        [SerializeField]
        private UIGame17ImageNumberText m_GameMinorImageTextV;
        [SerializeField]
        private UIGame17ImageNumberText m_GameMiniImageTextV;
        [SerializeField]
        private Text m_GameUniqueIdTextV;
        [SerializeField]
        private Text m_GameRoomIDTextV;
        [SerializeField]
        private Text m_GameTotalBetTextV;
        [SerializeField]
        private Text m_GameTotalWinTextV;
        [SerializeField]
        private Text m_GameOneBetTextV;


        // for Main
        [Space(10)]
        [Header("Main Game")]
        [SerializeField]
        private Text m_LineCountText;

        /// <summary>
        /// V twin of the line count, written by the same calls as m_LineCountText.
        /// </summary>
        [Space(5)]
        [SerializeField]
        private Text m_LineCountTextV;




        // Free
        [Space(10)]
        [Header("Free Game")]
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameCurTimesText;
        /// <summary>
        /// Total free-game count, paired with the current count in SetFreeGameTimes.
        /// </summary>
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameTotalTimesText;
        /// <summary>
        /// SetFreeGameAllowTime deactivates this widget's GameObject whenever the count is 0 or
        /// less.
        /// </summary>
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameAllowTimeText;
        /// <summary>
        /// Scaled to zero rather than deactivated when the envelope count is 1 or less, so the
        /// object stays active and keeps its place in the layout.
        /// </summary>
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameFreeGameEnvelopeTimes;
        /// <summary>
        /// Counted up from 0 by TweenFreeGameTotalWin, then pulsed and restored to scale one.
        /// </summary>
        [SerializeField]
        private Text m_FreeGameTotalWinText;

        /// <summary>
        /// V twins of the free-game widgets. Each free-game method handles them exactly as it
        /// handles the primary set.
        /// </summary>
        [Space(5)]
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameCurTimesTextV;
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameTotalTimesTextV;
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameAllowTimeTextV;
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameFreeGameEnvelopeTimesV;
        [SerializeField]
        private Text m_FreeGameTotalWinTextV;

        // Jackpot
        [Space(10)]
        [Header("Jackpot")]
        [SerializeField]
        private UIGame17ImageNumberText m_JackpotGrandImageText;
        /// <summary>
        /// Jackpot-screen tier widgets. With animation, each counts from the number it already
        /// shows, so it should hold plain digits.
        /// </summary>
        [SerializeField]
        private UIGame17ImageNumberText m_JackpotMajorImageText;
        [SerializeField]
        private UIGame17ImageNumberText m_JackpotMinorImageText;
        [SerializeField]
        private UIGame17ImageNumberText m_JackpotMiniImageText;
        /// <summary>
        /// Shown as "P:" followed by the id, written by SetJackpotUniqueId.
        /// </summary>
        [SerializeField]
        private Text m_JackpotUniqueIdText;
        /// <summary>
        /// Receives CoinFormatter.MoneyMinus text for the jackpot-screen total bet.
        /// </summary>
        [SerializeField]
        private Text m_JackpotTotalBetText;
        /// <summary>
        /// TweenJackpotTotalWin reads this text back with commas removed as its starting value.
        /// </summary>
        [SerializeField]
        private Text m_JackpotTotalWinText;
        /// <summary>
        /// The parent of this text must also hold a child named image_text_bkg. SetJackpotWinValue
        /// resizes that child to fit the text, and logs an error if it is missing.
        /// </summary>
        [SerializeField]
        private Text m_JackpotWinValueText;

        /// <summary>
        /// V twins of the jackpot-screen widgets, handled the same way as the primary set.
        /// </summary>
        [Space(5)]

        [SerializeField]
        private UIGame17ImageNumberText m_JackpotGrandImageTextV;
        [SerializeField]
        private UIGame17ImageNumberText m_JackpotMajorImageTextV;
        [SerializeField]
        private UIGame17ImageNumberText m_JackpotMinorImageTextV;
        [SerializeField]
        private UIGame17ImageNumberText m_JackpotMiniImageTextV;
        [SerializeField]
        private Text m_JackpotUniqueIdTextV;
        [SerializeField]
        private Text m_JackpotTotalBetTextV;
        [SerializeField]
        private Text m_JackpotTotalWinTextV;
        [SerializeField]
        private Text m_JackpotWinValueTextV;

        /// <summary>
        /// Every tweener started by this component, so that ClearTweens and KillTweens can stop
        /// them together. Entries remove themselves when they complete. The list can also hold null
        /// entries, which the kill loops skip.
        /// </summary>
        private List<Tweener> _tweenerLst = new List<Tweener>();

        /// <summary>
        /// Shows the four jackpot tier amounts on the jackpot widgets and their V twins. With
        /// isUseAni, each widget counts from its current number to the new one through Tween.
        /// Otherwise the text is replaced at once.
        /// </summary>
        internal void SetJackpotNumbers(long grand, long major, long minor, long mini, bool isUseAni = false)
        {
            // Animated path. Tween returns null for an unassigned widget, and that null is still
            // added to the list. This is why ClearTweens checks each entry before killing it.
            if (isUseAni)
            {
                this._tweenerLst.Add(this.Tween(this.m_JackpotGrandImageText, grand));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMajorImageText, major));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMinorImageText, minor));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMiniImageText, mini));

                this._tweenerLst.Add(this.Tween(this.m_JackpotGrandImageTextV, grand));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMajorImageTextV, major));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMinorImageTextV, minor));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMiniImageTextV, mini));

                // Without this return, the immediate assignments below would show the final
                // amounts until the tweens' first update put the counting values back.
                return;
            }

            // Unity's bool conversion is false for an unassigned or destroyed object, so a missing
            // widget is skipped instead of throwing.
            if (this.m_JackpotGrandImageText)
            {
                // long.ToString gives plain digits without grouping; for example, 1234567 gives
                // "1234567". This is the form Tween can parse back as a start value on a later
                // animated call.
                this.m_JackpotGrandImageText.text = grand.ToString();
            }
            if (this.m_JackpotMajorImageText)
            {
                this.m_JackpotMajorImageText.text = major.ToString();
            }
            if (this.m_JackpotMinorImageText)
            {
                this.m_JackpotMinorImageText.text = minor.ToString();
            }
            if (this.m_JackpotMiniImageText)
            {
                this.m_JackpotMiniImageText.text = mini.ToString();
            }

            if (this.m_JackpotGrandImageTextV)
            {
                this.m_JackpotGrandImageTextV.text = grand.ToString();
            }
            if (this.m_JackpotMajorImageTextV)
            {
                this.m_JackpotMajorImageTextV.text = major.ToString();
            }
            if (this.m_JackpotMinorImageTextV)
            {
                this.m_JackpotMinorImageTextV.text = minor.ToString();
            }
            if (this.m_JackpotMiniImageTextV)
            {
                this.m_JackpotMiniImageTextV.text = mini.ToString();
            }
        }

        /// <summary>
        /// Same steps, order and widgets as SetJackpotNumbers: an animated branch that returns
        /// early, then immediate assignments for both sets.
        /// </summary>
        internal void SetJackpotNumbersAnimated(long grand, long major, long minor, long mini, bool isUseAni = false)
        {
            if (isUseAni)
            {
                this._tweenerLst.Add(this.Tween(this.m_JackpotGrandImageText, grand));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMajorImageText, major));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMinorImageText, minor));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMiniImageText, mini));

                this._tweenerLst.Add(this.Tween(this.m_JackpotGrandImageTextV, grand));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMajorImageTextV, major));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMinorImageTextV, minor));
                this._tweenerLst.Add(this.Tween(this.m_JackpotMiniImageTextV, mini));

                return;
            }

            if (this.m_JackpotGrandImageText)
            {
                this.m_JackpotGrandImageText.text = grand.ToString();
            }
            if (this.m_JackpotMajorImageText)
            {
                this.m_JackpotMajorImageText.text = major.ToString();
            }
            if (this.m_JackpotMinorImageText)
            {
                this.m_JackpotMinorImageText.text = minor.ToString();
            }
            if (this.m_JackpotMiniImageText)
            {
                this.m_JackpotMiniImageText.text = mini.ToString();
            }

            if (this.m_JackpotGrandImageTextV)
            {
                this.m_JackpotGrandImageTextV.text = grand.ToString();
            }
            if (this.m_JackpotMajorImageTextV)
            {
                this.m_JackpotMajorImageTextV.text = major.ToString();
            }
            if (this.m_JackpotMinorImageTextV)
            {
                this.m_JackpotMinorImageTextV.text = minor.ToString();
            }
            if (this.m_JackpotMiniImageTextV)
            {
                this.m_JackpotMiniImageTextV.text = mini.ToString();
            }
        }

        /// <summary>
        /// Prefixes the id with "P:"; for example, "8812" becomes "P:8812". A null id concatenates
        /// as an empty string and gives "P:".
        /// </summary>
        internal void SetJackpotUniqueId(string id)
        {
            if (this.m_JackpotUniqueIdText)
            {
                this.m_JackpotUniqueIdText.text = "P:" + id;
            }
            if (this.m_JackpotUniqueIdTextV)
            {
                this.m_JackpotUniqueIdTextV.text = "P:" + id;
            }
        }

        /// <summary>
        /// Counterpart of SetJackpotNumbers for the main-game tier widgets, with the branches in
        /// reverse order: the immediate path comes first and returns early, and the animated path
        /// runs last.
        /// </summary>
        internal void SetGameNumbers(long grand, long major, long minor, long mini, bool isUseAni = false)
        {
            if (!isUseAni)
            {
                if (this.m_GameGrandImageText)
                {
                    this.m_GameGrandImageText.text = grand.ToString();
                }
                if (this.m_GameMajorImageText)
                {
                    this.m_GameMajorImageText.text = major.ToString();
                }
                if (this.m_GameMinorImageText)
                {
                    this.m_GameMinorImageText.text = minor.ToString();
                }
                if (this.m_GameMiniImageText)
                {
                    this.m_GameMiniImageText.text = mini.ToString();
                }

                if (this.m_GameGrandImageTextV)
                {
                    this.m_GameGrandImageTextV.text = grand.ToString();
                }
                if (this.m_GameMajorImageTextV)
                {
                    this.m_GameMajorImageTextV.text = major.ToString();
                }
                if (this.m_GameMinorImageTextV)
                {
                    this.m_GameMinorImageTextV.text = minor.ToString();
                }
                if (this.m_GameMiniImageTextV)
                {
                    this.m_GameMiniImageTextV.text = mini.ToString();
                }

                // Stops here so the immediate values are not replaced by counters that would start
                // from the numbers just written.
                return;
            }

            // Each Tween starts from the number currently shown on its own widget. A widget and
            // its V twin therefore count over different ranges if their texts differ.
            this._tweenerLst.Add(this.Tween(this.m_GameGrandImageText, grand));
            this._tweenerLst.Add(this.Tween(this.m_GameMajorImageText, major));
            this._tweenerLst.Add(this.Tween(this.m_GameMinorImageText, minor));
            this._tweenerLst.Add(this.Tween(this.m_GameMiniImageText, mini));

            this._tweenerLst.Add(this.Tween(this.m_GameGrandImageTextV, grand));
            this._tweenerLst.Add(this.Tween(this.m_GameMajorImageTextV, major));
            this._tweenerLst.Add(this.Tween(this.m_GameMinorImageTextV, minor));
            this._tweenerLst.Add(this.Tween(this.m_GameMiniImageTextV, mini));
        }

        /// <summary>
        /// The room id is prefixed with the localized room label and a space. The portrait text
        /// gets the same string.
        /// </summary>
        internal void SetGameRoomId(string id)
        {
            // The label is looked up through LocManager on every call, so a language change
            // appears on the next call. For example, a label "Room" and id "12" give "Room 12".
            string text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_TEXT_ROOMID) + " " + id;
            if (this.m_GameRoomIDText != null) { this.m_GameRoomIDText.text = text; }
            if (this.m_GameRoomIDTextV != null) { this.m_GameRoomIDTextV.text = text; }
        }

        /// <summary>
        /// Builds and assigns the same string as SetGameRoomId, with the same null checks.
        /// </summary>
        internal void ShowGameRoomId(string roomId)
        {
            string text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_TEXT_ROOMID) + " " + roomId;
            if (this.m_GameRoomIDText != null) { this.m_GameRoomIDText.text = text; }
            if (this.m_GameRoomIDTextV != null) { this.m_GameRoomIDTextV.text = text; }
        }

        /// <summary>
        /// Counts the free-game total win from 0 to value with GameTiming.CountWinText, then writes
        /// the exact formatted amount, pulses the text at scale 1.5 and finally restores scale one.
        /// Each widget gets its own chain, so the two can finish at different times.
        /// </summary>
        internal void TweenFreeGameTotalWin(long value)
        {
            if (this.m_FreeGameTotalWinText)
            {
                // Declared before the chain so that the inner callback can remove the pulse
                // tweener, which is only created later inside the count's completion.
                Tweener pulse = null;

                var twc = GameTiming.CountWinText(this.m_FreeGameTotalWinText, 0L, value);

                // OnComplete returns the same tweener, so twc still refers to the count tween that
                // the inner callback removes from the list.
                twc = twc.OnComplete(() => {
                    // Writes the exact formatted amount, whatever number the counter showed on its
                    // last frame.
                    this.m_FreeGameTotalWinText.text = CoinFormatter.MoneyMinus(value);

                    // The pulse is built inside this completion, so it only starts once the count
                    // has reached its target.
                    pulse = GameTiming.PulseTextScale(this.m_FreeGameTotalWinText, 1.5f).OnComplete(() => {
                        if (this._tweenerLst.Contains(twc))
                        {
                            this._tweenerLst.Remove(twc);
                        }
                        if (this._tweenerLst.Contains(pulse))
                        {
                            this._tweenerLst.Remove(pulse);
                        }

                        // Puts the text back at normal size once the pulse ends, so later updates
                        // start from scale one.
                        this.m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                    });
                });

                // Registers the count so ClearTweens can kill it. A kill before it completes also
                // means the pulse is never created, because the completion does not run.
                this._tweenerLst.Add(twc);
                this._tweenerLst.Add(pulse);
            }
            // V twin, with its own independent count-then-pulse chain on the same value.
            if (this.m_FreeGameTotalWinTextV)
            {
                Tweener pulse = null;

                var twc = GameTiming.CountWinText(this.m_FreeGameTotalWinTextV, 0L, value);

                twc = twc.OnComplete(() => {
                    this.m_FreeGameTotalWinTextV.text = CoinFormatter.MoneyMinus(value);

                    pulse = GameTiming.PulseTextScale(this.m_FreeGameTotalWinTextV, 1.5f).OnComplete(() => {
                        if (this._tweenerLst.Contains(twc))
                        {
                            this._tweenerLst.Remove(twc);
                        }
                        if (this._tweenerLst.Contains(pulse))
                        {
                            this._tweenerLst.Remove(pulse);
                        }

                        this.m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                    });
                });

                this._tweenerLst.Add(twc);
                this._tweenerLst.Add(pulse);
            }
        }

        /// <summary>
        /// Same steps as TweenFreeGameTotalWin for both widgets: count from 0, final formatted
        /// text, pulse at 1.5, then reset scale and remove the entries.
        /// </summary>
        internal void TweenFreeGameTotalWinText(long value)
        {
            if (this.m_FreeGameTotalWinText)
            {
                Tweener pulse = null;

                var twc = GameTiming.CountWinText(this.m_FreeGameTotalWinText, 0L, value);

                twc = twc.OnComplete(() => {
                    this.m_FreeGameTotalWinText.text = CoinFormatter.MoneyMinus(value);

                    pulse = GameTiming.PulseTextScale(this.m_FreeGameTotalWinText, 1.5f).OnComplete(() => {
                        if (this._tweenerLst.Contains(twc))
                        {
                            this._tweenerLst.Remove(twc);
                        }
                        if (this._tweenerLst.Contains(pulse))
                        {
                            this._tweenerLst.Remove(pulse);
                        }

                        this.m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                    });
                });

                this._tweenerLst.Add(twc);
                this._tweenerLst.Add(pulse);
            }
            if (this.m_FreeGameTotalWinTextV)
            {
                Tweener pulse = null;

                var twc = GameTiming.CountWinText(this.m_FreeGameTotalWinTextV, 0L, value);

                twc = twc.OnComplete(() => {
                    this.m_FreeGameTotalWinTextV.text = CoinFormatter.MoneyMinus(value);

                    pulse = GameTiming.PulseTextScale(this.m_FreeGameTotalWinTextV, 1.5f).OnComplete(() => {
                        if (this._tweenerLst.Contains(twc))
                        {
                            this._tweenerLst.Remove(twc);
                        }
                        if (this._tweenerLst.Contains(pulse))
                        {
                            this._tweenerLst.Remove(pulse);
                        }

                        this.m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                    });
                });

                this._tweenerLst.Add(twc);
                this._tweenerLst.Add(pulse);
            }
        }

        /// <summary>
        /// Builds a DOTween float tween from the number shown on target to newValue over
        /// GameTiming.ShortTween, writing the floored value on each update. Returns null for an
        /// unassigned target. The result is not added to _tweenerLst here; each caller adds it.
        /// </summary>
        private Tweener Tween(UIGame17ImageNumberText target, long newValue)
        {
            if (target == null)
                return null;

            // Text that does not parse, such as an empty or comma-grouped string, leaves cur at 0,
            // so the count then starts from zero.
            var cur = 0L;
            long.TryParse(target.text, out cur);

            Tweener twc = null;
            // Floor keeps the shown number whole. For example, counting from 1200 to 1500, an
            // update at x = 1350.6 shows "1350".
            twc = DOTween.To(x => {
                long loop = (long)Mathf.Floor(x);
                target.text = loop.ToString();
            }, (float)cur, (float)newValue, GameTiming.ShortTween).OnComplete(delegate () {
                // A float holds whole numbers exactly only up to 16,777,216, so counts of larger
                // amounts can show rounded frames. The exact newValue is therefore written here at
                // the end.
                target.text = newValue.ToString();

                // Removes itself from the list once finished, so the list keeps only tweens that
                // are still running.
                if (this._tweenerLst.Contains(twc))
                {
                    this._tweenerLst.Remove(twc);
                }
            });

            return twc;
        }

        /// <summary>
        /// Shows the count only when it is positive: 0 or a negative value deactivates the widget's
        /// GameObject. The text is still written, so it is current if the widget is reactivated.
        /// </summary>
        internal void SetFreeGameAllowTime(int value)
        {
            if (this.m_FreeGameAllowTimeText)
            {
                this.m_FreeGameAllowTimeText.gameObject.SetActive(value > 0);
                this.m_FreeGameAllowTimeText.text = value.ToString();
            }

            if (this.m_FreeGameAllowTimeTextV)
            {
                this.m_FreeGameAllowTimeTextV.gameObject.SetActive(value > 0);
                this.m_FreeGameAllowTimeTextV.text = value.ToString();
            }
        }

        /// <summary>
        /// Same steps as SetFreeGameAllowTime, with the same visibility rule on both widgets.
        /// </summary>
        internal void ShowFreeGameAllowTime(int times)
        {
            if (this.m_FreeGameAllowTimeText)
            {
                this.m_FreeGameAllowTimeText.gameObject.SetActive(times > 0);
                this.m_FreeGameAllowTimeText.text = times.ToString();
            }

            if (this.m_FreeGameAllowTimeTextV)
            {
                this.m_FreeGameAllowTimeTextV.gameObject.SetActive(times > 0);
                this.m_FreeGameAllowTimeTextV.text = times.ToString();
            }
        }

        /// <summary>
        /// The total bet is formatted with ToAmountMoney. The portrait widget gets the same text.
        /// </summary>
        internal void SetGameTotalBet(long value)
        {
            // CoinFormatter.MoneyMinus is the formatter this class uses for every money amount.
            // The one-bet value is the exception and uses plain float text.
            if (this.m_GameTotalBetText)
            {
                this.m_GameTotalBetText.text = CoinFormatter.MoneyMinus(value);
            }

            if (this.m_GameTotalBetTextV)
            {
                this.m_GameTotalBetTextV.text = CoinFormatter.MoneyMinus(value);
            }
        }

        /// <summary>
        /// Same "P:" prefixing and widgets as SetJackpotUniqueId.
        /// </summary>
        internal void SetJackpotUniqueIdText(string id)
        {
            if (this.m_JackpotUniqueIdText)
            {
                this.m_JackpotUniqueIdText.text = "P:" + id;
            }

            if (this.m_JackpotUniqueIdTextV)
            {
                this.m_JackpotUniqueIdTextV.text = "P:" + id;
            }
        }

        /// <summary>
        /// Same steps as SetGameTotalBet: MoneyMinus text on both total-bet widgets.
        /// </summary>
        internal void SetGameTotalBetText(long value)
        {
            if (this.m_GameTotalBetText)
            {
                this.m_GameTotalBetText.text = CoinFormatter.MoneyMinus(value);
            }

            if (this.m_GameTotalBetTextV)
            {
                this.m_GameTotalBetTextV.text = CoinFormatter.MoneyMinus(value);
            }
        }

        /// <summary>
        /// Jackpot-screen total bet. The portrait gets the same text, as in SetGameTotalBet.
        /// </summary>
        internal void SetJackpotTotalBet(long value)
        {
            // Each assigned widget receives the same MoneyMinus text. Unassigned ones are skipped.
            if (this.m_JackpotTotalBetText)
            {
                this.m_JackpotTotalBetText.text = CoinFormatter.MoneyMinus(value);
            }

            if (this.m_JackpotTotalBetTextV)
            {
                this.m_JackpotTotalBetTextV.text = CoinFormatter.MoneyMinus(value);
            }
        }

        /// <summary>
        /// Same steps as SetJackpotTotalBet.
        /// </summary>
        internal void SetJackpotTotalBetText(long value)
        {
            if (this.m_JackpotTotalBetText)
            {
                this.m_JackpotTotalBetText.text = CoinFormatter.MoneyMinus(value);
            }

            if (this.m_JackpotTotalBetTextV)
            {
                this.m_JackpotTotalBetTextV.text = CoinFormatter.MoneyMinus(value);
            }
        }

        /// <summary>
        /// Jackpot-screen total win, set immediately without animation. The portrait gets the same
        /// text.
        /// </summary>
        internal void SetJackpotTotalWin(long value)
        {
            // Whatever this writes becomes the starting point that TweenJackpotTotalWin reads
            // back, after removing commas.
            if (this.m_JackpotTotalWinText)
            {
                this.m_JackpotTotalWinText.text = CoinFormatter.MoneyMinus(value);
            }

            if (this.m_JackpotTotalWinTextV)
            {
                this.m_JackpotTotalWinTextV.text = CoinFormatter.MoneyMinus(value);
            }
        }

        /// <summary>
        /// Same steps as SetJackpotTotalWin.
        /// </summary>
        internal void SetJackpotTotalWinText(long value)
        {
            if (this.m_JackpotTotalWinText)
            {
                this.m_JackpotTotalWinText.text = CoinFormatter.MoneyMinus(value);
            }

            if (this.m_JackpotTotalWinTextV)
            {
                this.m_JackpotTotalWinTextV.text = CoinFormatter.MoneyMinus(value);
            }
        }

        /// <summary>
        /// Hides the envelope count by scaling it to zero instead of deactivating it. For example,
        /// times 1 hides the widget, while times 3 shows "3" at normal size.
        /// </summary>
        internal void SetFreeGameEnvelopeTimes(int times)
        {
            if (this.m_FreeGameFreeGameEnvelopeTimes)
            {
                this.m_FreeGameFreeGameEnvelopeTimes.text = times.ToString();

                // Counts of 0 and 1 are both hidden. The text is set first, so it is already
                // current whenever the widget is scaled back up.
                if (times <= 1)
                {
                    this.m_FreeGameFreeGameEnvelopeTimes.transform.localScale = Vector3.zero;
                }
                else
                {
                    this.m_FreeGameFreeGameEnvelopeTimes.transform.localScale = Vector3.one;
                }
            }

            if (this.m_FreeGameFreeGameEnvelopeTimesV)
            {
                this.m_FreeGameFreeGameEnvelopeTimesV.text = times.ToString();

                if (times <= 1)
                {
                    this.m_FreeGameFreeGameEnvelopeTimesV.transform.localScale = Vector3.zero;
                }
                else
                {
                    this.m_FreeGameFreeGameEnvelopeTimesV.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Same steps as SetFreeGameEnvelopeTimes, including hiding the count at 1 or less.
        /// </summary>
        internal void SetFreeGameEnvelope(int times)
        {
            if (this.m_FreeGameFreeGameEnvelopeTimes)
            {
                this.m_FreeGameFreeGameEnvelopeTimes.text = times.ToString();

                if (times <= 1)
                {
                    this.m_FreeGameFreeGameEnvelopeTimes.transform.localScale = Vector3.zero;
                }
                else
                {
                    this.m_FreeGameFreeGameEnvelopeTimes.transform.localScale = Vector3.one;
                }
            }

            if (this.m_FreeGameFreeGameEnvelopeTimesV)
            {
                this.m_FreeGameFreeGameEnvelopeTimesV.text = times.ToString();

                if (times <= 1)
                {
                    this.m_FreeGameFreeGameEnvelopeTimesV.transform.localScale = Vector3.zero;
                }
                else
                {
                    this.m_FreeGameFreeGameEnvelopeTimesV.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Writes the current and total free-game counts as plain integers, shown as given with no
        /// clamping or comparison between them.
        /// </summary>
        internal void SetFreeGameTimes(int curTimes, int totalTimes)
        {
            if (this.m_FreeGameCurTimesText)
            {
                this.m_FreeGameCurTimesText.text = curTimes.ToString();
            }
            if (this.m_FreeGameCurTimesTextV)
            {
                this.m_FreeGameCurTimesTextV.text = curTimes.ToString();
            }
            if (this.m_FreeGameTotalTimesText)
            {
                this.m_FreeGameTotalTimesText.text = totalTimes.ToString();
            }
            if (this.m_FreeGameTotalTimesTextV)
            {
                this.m_FreeGameTotalTimesTextV.text = totalTimes.ToString();
            }
        }

        /// <summary>
        /// Same steps as SetFreeGameTimes.
        /// </summary>
        internal void SetFreeGameTimesText(int curTimes, int totalTimes)
        {
            if (this.m_FreeGameCurTimesText)
            {
                this.m_FreeGameCurTimesText.text = curTimes.ToString();
            }
            if (this.m_FreeGameCurTimesTextV)
            {
                this.m_FreeGameCurTimesTextV.text = curTimes.ToString();
            }
            if (this.m_FreeGameTotalTimesText)
            {
                this.m_FreeGameTotalTimesText.text = totalTimes.ToString();
            }
            if (this.m_FreeGameTotalTimesTextV)
            {
                this.m_FreeGameTotalTimesTextV.text = totalTimes.ToString();
            }
        }

        /// <summary>
        /// Writes the formatted jackpot win, then widens the sibling background image so it fits
        /// the new text.
        /// </summary>
        internal void SetJackpotWinValue(long val)
        {
            if (this.m_JackpotWinValueText)
            {
                this.m_JackpotWinValueText.text = CoinFormatter.MoneyMinus(val);

                //調整 m_JackpotWinValueText 的背景長度
                try
                {
                    // preferredWidth is read after the new text is assigned, so it measures the
                    // new string. The background gets 100 units of extra width and the text's
                    // preferred height; for example, a preferred width of 240 gives a width of
                    // 340.
                    this.m_JackpotWinValueText.transform.parent.Find("image_text_bkg")
                        .GetComponent<RectTransform>().sizeDelta = new Vector2(this.m_JackpotWinValueText.preferredWidth + 100f, this.m_JackpotWinValueText.preferredHeight);
                }
                catch (Exception e)
                {
                    // A missing parent, missing image_text_bkg child or missing RectTransform
                    // throws NullReferenceException. The exception is logged here, and the text
                    // already written above stays in place.
                    Debug.LogError("Can't find free game total win text parent. " + e.Message);
                }
            }

            if (this.m_JackpotWinValueTextV)
            {
                // The V text is measured separately, so its background fits its own font and size.
                this.m_JackpotWinValueTextV.text = CoinFormatter.MoneyMinus(val);

                //調整 m_JackpotWinValueTextV 的背景長度
                try
                {
                    this.m_JackpotWinValueTextV.transform.parent.Find("image_text_bkg")
                        .GetComponent<RectTransform>().sizeDelta = new Vector2(this.m_JackpotWinValueTextV.preferredWidth + 100f, this.m_JackpotWinValueTextV.preferredHeight);
                }
                catch (Exception e)
                {
                    Debug.LogError("Can't find free game total win text parent. " + e.Message);
                }
            }
        }

        /// <summary>
        /// Same steps as SetJackpotWinValue, including the background resize and error logging.
        /// </summary>
        internal void SetJackpotWinValueText(long val)
        {
            if (this.m_JackpotWinValueText)
            {
                this.m_JackpotWinValueText.text = CoinFormatter.MoneyMinus(val);

                //調整 m_JackpotWinValueText 的背景長度
                try
                {
                    this.m_JackpotWinValueText.transform.parent.Find("image_text_bkg")
                        .GetComponent<RectTransform>().sizeDelta = new Vector2(this.m_JackpotWinValueText.preferredWidth + 100f, this.m_JackpotWinValueText.preferredHeight);
                }
                catch (Exception e)
                {
                    Debug.LogError("Can't find free game total win text parent. " + e.Message);
                }
            }

            if (this.m_JackpotWinValueTextV)
            {
                this.m_JackpotWinValueTextV.text = CoinFormatter.MoneyMinus(val);

                //調整 m_JackpotWinValueTextV 的背景長度
                try
                {
                    this.m_JackpotWinValueTextV.transform.parent.Find("image_text_bkg")
                        .GetComponent<RectTransform>().sizeDelta = new Vector2(this.m_JackpotWinValueTextV.preferredWidth + 100f, this.m_JackpotWinValueTextV.preferredHeight);
                }
                catch (Exception e)
                {
                    Debug.LogError("Can't find free game total win text parent. " + e.Message);
                }
            }
        }

        /// <summary>
        /// Counts the jackpot win from 0 to the value converted by GameTiming.TruncateToLongExt. It
        /// then writes the exact formatted amount, pulses the text at 1.5 and restores scale one,
        /// following the same chain as TweenFreeGameTotalWin.
        /// </summary>
        internal void TweenJackpotWinValue(double value)
        {
            if (this.m_JackpotWinValueText)
            {
                Tweener pulse = null;
                // The converted long is used for both the count target and the final text, so the
                // last counted frame and the written amount agree.
                var t = GameTiming.TruncateToLongExt(value);

                var twc = GameTiming.CountWinText(this.m_JackpotWinValueText, 0L, t);

                twc = twc.OnComplete(() => {
                    this.m_JackpotWinValueText.text = CoinFormatter.MoneyMinus(t);

                    pulse = GameTiming.PulseTextScale(this.m_JackpotWinValueText, 1.5f).OnComplete(() => {
                        if (this._tweenerLst.Contains(twc))
                        {
                            this._tweenerLst.Remove(twc);
                        }
                        if (this._tweenerLst.Contains(pulse))
                        {
                            this._tweenerLst.Remove(pulse);
                        }

                        this.m_JackpotWinValueText.transform.localScale = Vector3.one;
                    });
                });

                this._tweenerLst.Add(twc);
                this._tweenerLst.Add(pulse);
            }

            // The V twin converts the value again and runs its own independent chain, so the two
            // widgets can finish at different times.
            if (this.m_JackpotWinValueTextV)
            {
                Tweener pulse = null;

                var t = GameTiming.TruncateToLongExt(value);

                var twc = GameTiming.CountWinText(this.m_JackpotWinValueTextV, 0L, t);

                twc = twc.OnComplete(() => {
                    this.m_JackpotWinValueTextV.text = CoinFormatter.MoneyMinus(t);

                    pulse = GameTiming.PulseTextScale(this.m_JackpotWinValueTextV, 1.5f).OnComplete(() => {
                        if (this._tweenerLst.Contains(twc))
                        {
                            this._tweenerLst.Remove(twc);
                        }
                        if (this._tweenerLst.Contains(pulse))
                        {
                            this._tweenerLst.Remove(pulse);
                        }

                        this.m_JackpotWinValueTextV.transform.localScale = Vector3.one;
                    });
                });

                this._tweenerLst.Add(twc);
                this._tweenerLst.Add(pulse);
            }
        }

        /// <summary>
        /// Same steps as TweenJackpotWinValue for both widgets.
        /// </summary>
        internal void TweenJackpotWinValueText(double value)
        {
            if (this.m_JackpotWinValueText)
            {
                Tweener pulse = null;
                var t = GameTiming.TruncateToLongExt(value);

                var twc = GameTiming.CountWinText(this.m_JackpotWinValueText, 0L, t);

                twc = twc.OnComplete(() => {
                    this.m_JackpotWinValueText.text = CoinFormatter.MoneyMinus(t);

                    pulse = GameTiming.PulseTextScale(this.m_JackpotWinValueText, 1.5f).OnComplete(() => {
                        if (this._tweenerLst.Contains(twc))
                        {
                            this._tweenerLst.Remove(twc);
                        }
                        if (this._tweenerLst.Contains(pulse))
                        {
                            this._tweenerLst.Remove(pulse);
                        }

                        this.m_JackpotWinValueText.transform.localScale = Vector3.one;
                    });
                });

                this._tweenerLst.Add(twc);
                this._tweenerLst.Add(pulse);
            }

            if (this.m_JackpotWinValueTextV)
            {
                Tweener pulse = null;

                var t = GameTiming.TruncateToLongExt(value);

                var twc = GameTiming.CountWinText(this.m_JackpotWinValueTextV, 0L, t);

                twc = twc.OnComplete(() => {
                    this.m_JackpotWinValueTextV.text = CoinFormatter.MoneyMinus(t);

                    pulse = GameTiming.PulseTextScale(this.m_JackpotWinValueTextV, 1.5f).OnComplete(() => {
                        if (this._tweenerLst.Contains(twc))
                        {
                            this._tweenerLst.Remove(twc);
                        }
                        if (this._tweenerLst.Contains(pulse))
                        {
                            this._tweenerLst.Remove(pulse);
                        }

                        this.m_JackpotWinValueTextV.transform.localScale = Vector3.one;
                    });
                });

                this._tweenerLst.Add(twc);
                this._tweenerLst.Add(pulse);
            }
        }

        /// <summary>
        /// Writes value with float.ToString, which follows the current culture and drops trailing
        /// zeros; for example, 0.50f shows "0.5".
        /// </summary>
        internal void SetGameOneBet(float value, long totalBet)
        {
            if (this.m_GameOneBetText)
            {
                this.m_GameOneBetText.text = value.ToString();
            }

            if (this.m_GameOneBetTextV)
            {
                this.m_GameOneBetTextV.text = value.ToString();
            }

        }

        /// <summary>
        /// Sets the win message and widens its mask to the text's preferred width plus 10; for
        /// example, a preferred width of 300 gives 310. A mask is only resized when its text is
        /// assigned too.
        /// </summary>
        internal void SetSpecialText(string val)
        {
            if (this.m_SpecialTextForShowWin != null)
            {
                this.m_SpecialTextForShowWin.text = val;

                if (this.m_SpecialTextMask != null)
                {
                    // A sizeDelta height of 0 leaves the mask as tall as the span between its
                    // vertical anchors. Only the width follows the text.
                    this.m_SpecialTextMask.sizeDelta = new Vector2(10f + this.m_SpecialTextForShowWin.preferredWidth, 0);
                }
            }

            if (this.m_SpecialTextForShowWinV != null)
            {
                this.m_SpecialTextForShowWinV.text = val;

                if (this.m_SpecialTextMaskV != null)
                {
                    this.m_SpecialTextMaskV.sizeDelta = new Vector2(10f + this.m_SpecialTextForShowWinV.preferredWidth, 0);
                }
            }
        }

        /// <summary>
        /// Same steps as SetSpecialText, including the mask resize.
        /// </summary>
        internal void SetSpecialTextLabel(string val)
        {
            if (this.m_SpecialTextForShowWin != null)
            {
                this.m_SpecialTextForShowWin.text = val;

                if (this.m_SpecialTextMask != null)
                {
                    this.m_SpecialTextMask.sizeDelta = new Vector2(10f + this.m_SpecialTextForShowWin.preferredWidth, 0);
                }
            }

            if (this.m_SpecialTextForShowWinV != null)
            {
                this.m_SpecialTextForShowWinV.text = val;

                if (this.m_SpecialTextMaskV != null)
                {
                    this.m_SpecialTextMaskV.sizeDelta = new Vector2(10f + this.m_SpecialTextForShowWinV.preferredWidth, 0);
                }
            }
        }

        /// <summary>
        /// Counts the jackpot total win from the amount currently shown up to value, then writes
        /// the exact formatted amount. Unlike the win-value tweens, there is no pulse and no delay.
        /// </summary>
        internal void TweenJackpotTotalWin(double value)
        {
            if (this.m_JackpotTotalWinText)
            {
                var curText = 0L;

                // Commas are stripped so that grouped text parses; for example, "12,345" gives
                // 12345. Text that still fails to parse leaves curText at 0, and the count then
                // starts from zero.
                long.TryParse(this.m_JackpotTotalWinText.text.Replace(",", string.Empty), out curText);

                var t = GameTiming.TruncateToLongExt(value);

                // The final argument is true here and false in TweenGameTotalWin. What it changes
                // is decided inside GameTiming.
                var twc = GameTiming.AnimateTextCounterExt(this.m_JackpotTotalWinText, curText, t, true);
                
                twc = twc.OnComplete(() => {
                    // Writes the exact formatted amount at the end, whatever the counter showed on
                    // its last frame.
                    this.m_JackpotTotalWinText.text = CoinFormatter.MoneyMinus(t);

                    if (this._tweenerLst.Contains(twc))
                    {
                        this._tweenerLst.Remove(twc);
                    }
                });

                this._tweenerLst.Add(twc);
            }

            if (this.m_JackpotTotalWinTextV)
            {
                var curText = 0L;

                // The V widget parses its own text, so the two counters can start from different
                // values.
                long.TryParse(this.m_JackpotTotalWinTextV.text.Replace(",", string.Empty), out curText);

                var t = GameTiming.TruncateToLongExt(value);

                var twc = GameTiming.AnimateTextCounterExt(this.m_JackpotTotalWinTextV, curText, t, true);

                twc = twc.OnComplete(() => {
                    this.m_JackpotTotalWinTextV.text = CoinFormatter.MoneyMinus(t);

                    if (this._tweenerLst.Contains(twc))
                    {
                        this._tweenerLst.Remove(twc);
                    }
                });
                this._tweenerLst.Add(twc);
            }

        }

        /// <summary>
        /// Same steps as TweenJackpotTotalWin for both widgets.
        /// </summary>
        internal void TweenJackpotTotalWinText(double value)
        {
            if (this.m_JackpotTotalWinText)
            {
                var curText = 0L;

                long.TryParse(this.m_JackpotTotalWinText.text.Replace(",", string.Empty), out curText);

                var t = GameTiming.TruncateToLongExt(value);

                var twc = GameTiming.AnimateTextCounterExt(this.m_JackpotTotalWinText, curText, t, true);

                twc = twc.OnComplete(() => {
                    this.m_JackpotTotalWinText.text = CoinFormatter.MoneyMinus(t);

                    if (this._tweenerLst.Contains(twc))
                    {
                        this._tweenerLst.Remove(twc);
                    }
                });

                this._tweenerLst.Add(twc);
            }

            if (this.m_JackpotTotalWinTextV)
            {
                var curText = 0L;

                long.TryParse(this.m_JackpotTotalWinTextV.text.Replace(",", string.Empty), out curText);

                var t = GameTiming.TruncateToLongExt(value);

                var twc = GameTiming.AnimateTextCounterExt(this.m_JackpotTotalWinTextV, curText, t, true);

                twc = twc.OnComplete(() => {
                    this.m_JackpotTotalWinTextV.text = CoinFormatter.MoneyMinus(t);

                    if (this._tweenerLst.Contains(twc))
                    {
                        this._tweenerLst.Remove(twc);
                    }
                });
                this._tweenerLst.Add(twc);
            }

        }

        /// <summary>
        /// Same steps as SetGameOneBet: culture-dependent float text on both widgets.
        /// </summary>
        internal void ShowGameOneBet(float value, long totalBet)
        {
            if (this.m_GameOneBetText)
            {
                this.m_GameOneBetText.text = value.ToString();
            }

            if (this.m_GameOneBetTextV)
            {
                this.m_GameOneBetTextV.text = value.ToString();
            }

        }

        /// <summary>
        /// Main-game total win, set immediately. The portrait gets the same text.
        /// </summary>
        internal void SetGameTotalWinText(long value)
        {
            // This formatted text is what TweenGameTotalWin later reads back, after removing
            // commas, as the start of its count.
            if (this.m_GameTotalWinText)
            {
                this.m_GameTotalWinText.text = CoinFormatter.MoneyMinus(value);
            }

            if (this.m_GameTotalWinTextV)
            {
                this.m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(value);
            }
        }

        /// <summary>
        /// Same steps as SetGameTotalWinText.
        /// </summary>
        internal void SetGameTotalWin(long value)
        {
            if (this.m_GameTotalWinText)
            {
                this.m_GameTotalWinText.text = CoinFormatter.MoneyMinus(value);
            }

            if (this.m_GameTotalWinTextV)
            {
                this.m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(value);
            }
        }

        /// <summary>
        /// Main-game counterpart of SetJackpotUniqueId, using the same "P:" prefix.
        /// </summary>
        internal void SetGameUniqueId(string id)
        {
            // Main
            if (this.m_GameUniqueIdText)
            {
                this.m_GameUniqueIdText.text = "P:" + id;
            }

            if (this.m_GameUniqueIdTextV)
            {
                this.m_GameUniqueIdTextV.text = "P:" + id;
            }
        }

        /// <summary>
        /// Same steps as SetGameUniqueId.
        /// </summary>
        internal void SetGameUniqueIdLabel(string id)
        {
            if (this.m_GameUniqueIdText)
            {
                this.m_GameUniqueIdText.text = "P:" + id;
            }

            if (this.m_GameUniqueIdTextV)
            {
                this.m_GameUniqueIdTextV.text = "P:" + id;
            }
        }

        /// <summary>
        /// Kills every recorded tweener without completing it, then empties the list. Because no
        /// completion runs, counters stop on whatever number they were showing and the final
        /// formatted text is not written.
        /// </summary>
        internal void ClearTweens()
        {
            // Iterating by index works because Kill(false) runs no completion callbacks, so no
            // callback removes entries while this loop runs.
            for (int i = 0; i < this._tweenerLst.Count; ++i)
            {
                // Null entries appear when Tween was given an unassigned widget.
                if (this._tweenerLst[i] != null)
                {
                    this._tweenerLst[i].Kill(false);
                }
            }
            // Clearing drops the references to the killed tweeners. Tweeners that completed
            // earlier have already removed themselves.
            this._tweenerLst.Clear();
        }

        /// <summary>
        /// Same steps as ClearTweens: kill each non-null entry without completing it, then clear
        /// the list.
        /// </summary>
        internal void KillTweens()
        {
            for (int i = 0; i < this._tweenerLst.Count; ++i)
            {
                if (this._tweenerLst[i] != null)
                {
                    this._tweenerLst[i].Kill(false);
                }
            }
            this._tweenerLst.Clear();
        }

        /// <summary>
        /// Plain integer text on both line-count widgets, with no formatting.
        /// </summary>
        internal void SetLineCount(int lineCount)
        {
            // Main
            if (this.m_LineCountText)
            {
                this.m_LineCountText.text = lineCount.ToString();
            }

            if (this.m_LineCountTextV)
            {
                this.m_LineCountTextV.text = lineCount.ToString();
            }
        }

        /// <summary>
        /// Same steps as SetGameNumbers: immediate text with an early return, or one Tween per
        /// widget on the animated path.
        /// </summary>
        internal void SetGameNumbersWithTween(long grand, long major, long minor, long mini, bool isUseAni = false)
        {
            if (!isUseAni)
            {
                if (this.m_GameGrandImageText)
                {
                    this.m_GameGrandImageText.text = grand.ToString();
                }
                if (this.m_GameMajorImageText)
                {
                    this.m_GameMajorImageText.text = major.ToString();
                }
                if (this.m_GameMinorImageText)
                {
                    this.m_GameMinorImageText.text = minor.ToString();
                }
                if (this.m_GameMiniImageText)
                {
                    this.m_GameMiniImageText.text = mini.ToString();
                }

                if (this.m_GameGrandImageTextV)
                {
                    this.m_GameGrandImageTextV.text = grand.ToString();
                }
                if (this.m_GameMajorImageTextV)
                {
                    this.m_GameMajorImageTextV.text = major.ToString();
                }
                if (this.m_GameMinorImageTextV)
                {
                    this.m_GameMinorImageTextV.text = minor.ToString();
                }
                if (this.m_GameMiniImageTextV)
                {
                    this.m_GameMiniImageTextV.text = mini.ToString();
                }

                return;
            }

            this._tweenerLst.Add(this.Tween(this.m_GameGrandImageText, grand));
            this._tweenerLst.Add(this.Tween(this.m_GameMajorImageText, major));
            this._tweenerLst.Add(this.Tween(this.m_GameMinorImageText, minor));
            this._tweenerLst.Add(this.Tween(this.m_GameMiniImageText, mini));

            this._tweenerLst.Add(this.Tween(this.m_GameGrandImageTextV, grand));
            this._tweenerLst.Add(this.Tween(this.m_GameMajorImageTextV, major));
            this._tweenerLst.Add(this.Tween(this.m_GameMinorImageTextV, minor));
            this._tweenerLst.Add(this.Tween(this.m_GameMiniImageTextV, mini));
        }

        /// <summary>
        /// Same steps as SetLineCount.
        /// </summary>
        internal void SetLineCountText(int value)
        {
            // Main
            if (this.m_LineCountText)
            {
                this.m_LineCountText.text = value.ToString();
            }

            if (this.m_LineCountTextV)
            {
                this.m_LineCountTextV.text = value.ToString();
            }
        }

        /// <summary>
        /// Counts the main-game total win to the truncated value after delayTime seconds. In the
        /// common game the count starts from 0 unless isShowDirect is set. Otherwise it continues
        /// from the amount shown on the landscape widget, or the portrait one where only that is
        /// laid out.
        /// </summary>
        internal void TweenGameTotalWin(double value, float delayTime = 0, bool isShowDirect = false)
        {
            // The value is converted once and shared by both counters and their completions, so
            // both widgets end on the same amount.
            var t = GameTiming.TruncateToLongExt(value);

            // Main
            if (this.m_GameTotalWinText || this.m_GameTotalWinTextV)
            {
                // Reached only when at least one widget is assigned, so the read below always has
                // a widget to parse. Unparsable text leaves curText at 0.
                var curText = 0L;

                // The start is read from the landscape text, or the portrait one where the layout
                // has only that.
                long.TryParse((this.m_GameTotalWinText ? this.m_GameTotalWinText : this.m_GameTotalWinTextV).text.Replace(",", string.Empty), out curText);

                // For example, with "5,000" shown and value 7500: in the common game state without
                // isShowDirect, the count runs from 0 to 7500. In any other state, or with
                // isShowDirect, it runs from 5000 to 7500.
                if (UIGame17Root.Instance().CurrentGameStatus() == GameState.enGameState_In_CommonGame && !isShowDirect)
                    curText = 0L;

                if (this.m_GameTotalWinText)
                {
                    // The counter waits delayTime seconds through SetDelay, so the old text stays
                    // visible until then. A kill during the delay leaves that old text in place.
                    var tw = GameTiming.AnimateTextCounterExt(this.m_GameTotalWinText, curText, t, false);
                    // OnComplete and SetDelay return the same tweener, so tw inside the callback
                    // is the tweener added to the list below.
                    tw = tw.OnComplete(() => {
                        this.m_GameTotalWinText.text = CoinFormatter.MoneyMinus(t);

                        // List.Remove returns false and changes nothing when the entry is absent,
                        // so no Contains check is needed here.
                        this._tweenerLst.Remove(tw);
                    }).SetDelay(delayTime);


                    this._tweenerLst.Add(tw);
                }

                // The portrait counter reuses the same start value, so both layouts count over
                // the same range.
                if (this.m_GameTotalWinTextV)
                {
                    // Uses the same curText as the primary widget rather than parsing its own
                    // text, unlike the jackpot total-win tween.
                    var twv = GameTiming.AnimateTextCounterExt(this.m_GameTotalWinTextV, curText, t, false);
                    twv = twv.OnComplete(() => {
                        this.m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(t);

                        this._tweenerLst.Remove(twv);
                    }).SetDelay(delayTime);

                    this._tweenerLst.Add(twv);
                }
            }
        }

        /// <summary>
        /// Same steps as TweenGameTotalWin, including the restart from 0 in the common game unless
        /// isShowDirect is set, the shared start value and the delay.
        /// </summary>
        internal void TweenGameTotalWinText(double value, float delayTime = 0, bool isShowDirect = false)
        {
            var t = GameTiming.TruncateToLongExt(value);

            // Main
            if (this.m_GameTotalWinText || this.m_GameTotalWinTextV)
            {
                var curText = 0L;

                long.TryParse((this.m_GameTotalWinText ? this.m_GameTotalWinText : this.m_GameTotalWinTextV).text.Replace(",", string.Empty), out curText);

                // Same rule as in TweenGameTotalWin: outside the common game, or with
                // isShowDirect, the count continues from the shown amount.
                if (UIGame17Root.Instance().CurrentGameStatus() == GameState.enGameState_In_CommonGame && !isShowDirect)
                    curText = 0L;

                if (this.m_GameTotalWinText)
                {
                    var tw = GameTiming.AnimateTextCounterExt(this.m_GameTotalWinText, curText, t, false);
                    tw = tw.OnComplete(() => {
                        this.m_GameTotalWinText.text = CoinFormatter.MoneyMinus(t);

                        this._tweenerLst.Remove(tw);
                    }).SetDelay(delayTime);

                    this._tweenerLst.Add(tw);
                }

                if (this.m_GameTotalWinTextV)
                {
                    var twv = GameTiming.AnimateTextCounterExt(this.m_GameTotalWinTextV, curText, t, false);
                    twv = twv.OnComplete(() => {
                        this.m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(t);

                        this._tweenerLst.Remove(twv);
                    }).SetDelay(delayTime);

                    this._tweenerLst.Add(twv);
                }
            }
        }
    }
    
}
