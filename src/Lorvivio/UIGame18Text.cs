/*
 * Drives the text labels of a game screen and keeps a landscape label and its portrait ("V") twin
 * in step for each value: round id, room id, total bet, total win, single bet, free-game counts
 * and a special message. Each setter writes whichever label of the pair is assigned and skips any
 * that is not. Win amounts are animated with DOTween tweens made by GameUtils. These tweens are
 * held in a shared list so that KillAllTweeners can stop them together, and their completion
 * callbacks take them back out. OpenRecordPage reads back the landscape round id written by
 * SetUniqueIdLabel, so that setter must run first.
 */
using DG.Tweening;
using Evrolia;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Lorvivio
{
    internal sealed class UIGame18Text : MonoBehaviour
    {
        #region Field
        [SerializeField]
        private Text m_SpecialTextForShowWin;

        [SerializeField]
        private RectTransform m_SpecialTextMask;

        [SerializeField]
        private Text m_SpecialTextForShowWinV;

        [SerializeField]
        private RectTransform m_SpecialTextMaskV;

        ///======================通用部分=================
        [Header("Universal")]
        [SerializeField]
        private Text m_GameUniqueIdText;

        [SerializeField]
        private Text m_GameRoomIDText;

        [SerializeField]
        private Text m_GameTotalBetText;

        [SerializeField]
        private Text m_GameTotalWinText;

        [SerializeField]
        private Text m_GameOneBetText;

        [Space(5)]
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

        ///**
        /// 免费游戏中的
        ///**
        [Space(10)]
        [Header("Free Game")]
        ///当前免费游戏轮数：4
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameCurTimesText;

        ///免费游戏总轮数：8
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameTotalTimesText;

        ///免费游戏赢分：100
        [SerializeField]
        private Text m_FreeGameTotalWinText;

        ///当前免费游戏轮数：4
        [Space(5)]
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameCurTimesTextV;

        ///免费游戏总轮数：8
        [SerializeField]
        private UIGame17ImageNumberText m_FreeGameTotalTimesTextV;

        ///免费游戏赢分：100
        [SerializeField]
        private Text m_FreeGameTotalWinTextV;

        #endregion Field

        /// <summary>
        /// Holds the tweens started by ShowFreeGameWin and AnimateTotalWin so KillAllTweeners can
        /// stop them. Completion callbacks remove their own entries.
        /// </summary>
        private List<Tweener> _tweenerLst = new List<Tweener>();

        internal void OnRoundIndex(int index)
        {
        }

        internal void OnSpinIndex(int index)
        {
        }

        /// <summary>
        /// Writes both counts as plain integer strings to the image-number labels. For example, 4
        /// and 8 show "4" and "8".
        /// </summary>
        internal void SetFreeGameTimes(int gameCurTime, int gameTotalTime)
        {
            if (m_FreeGameCurTimesText)
                m_FreeGameCurTimesText.text = gameCurTime.ToString();

            if (m_FreeGameCurTimesTextV)
                m_FreeGameCurTimesTextV.text = gameCurTime.ToString();

            ///免费游戏总轮数：8
            if (m_FreeGameTotalTimesText)
                m_FreeGameTotalTimesText.text = gameTotalTime.ToString();

            if (m_FreeGameTotalTimesTextV)
                m_FreeGameTotalTimesTextV.text = gameTotalTime.ToString();
        }

        /// <summary>
        /// Gives the same result as SetFreeGameTimes. Each paired setter below (SetUniqueId,
        /// SetRoomIdText, SetTotalBetText and the rest) likewise forwards its arguments unchanged
        /// to its partner.
        /// </summary>
        internal void SetFreeGameTimesText(int gameCurTime, int gameTotalTime)
        {
            SetFreeGameTimes(gameCurTime, gameTotalTime);
        }

        /// <summary>
        /// 显示本轮获得的现金赢分，多用于免费
        /// 总游戏赢分多少
        /// 免费游戏赢分：100
        /// </summary>
        internal void ShowFreeGameWin(long cash)
        {
            // Each label counts up from 0 to cash and then shows the exact formatted amount. It
            // then pulses its scale by 1.5. When the pulse completes, both tweens are dropped from
            // the list and the scale goes back to one, so a later pulse starts from normal size.
            if (m_FreeGameTotalWinText)
            {
                Tweener tweener = null;
                Tweener tweener2 = null;
                // The pulse tween is created only inside this callback, so tweener2 is assigned
                // only when the count has finished.
                tweener = GameUtils.TweenTextNumberShort(m_FreeGameTotalWinText, 0L, cash).OnComplete(() =>
                {
                    m_FreeGameTotalWinText.text = CoinFormatter.MoneyMinus(cash);
                    tweener2 = GameUtils.PulseTextScale(m_FreeGameTotalWinText, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweener))
                        {
                            _tweenerLst.Remove(tweener);
                        }

                        if (_tweenerLst.Contains(tweener2))
                        {
                            _tweenerLst.Remove(tweener2);
                        }
                        m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweener);
                _tweenerLst.Add(tweener2);
            }

            // The portrait label runs the same count-then-pulse sequence. Its own tween variables
            // are captured by its own callbacks.
            if (m_FreeGameTotalWinTextV)
            {
                Tweener tweener = null;
                Tweener tweener2 = null;
                tweener = GameUtils.TweenTextNumberShort(m_FreeGameTotalWinTextV, 0L, cash).OnComplete(() =>
                {
                    m_FreeGameTotalWinTextV.text = CoinFormatter.MoneyMinus(cash);
                    tweener2 = GameUtils.PulseTextScale(m_FreeGameTotalWinTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweener))
                        {
                            _tweenerLst.Remove(tweener);
                        }

                        if (_tweenerLst.Contains(tweener2))
                        {
                            _tweenerLst.Remove(tweener2);
                        }
                        m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweener);
                _tweenerLst.Add(tweener2);
            }
        }

        internal void SetUniqueIdLabel(string gameUniqueID)
        {
            if (m_GameUniqueIdText)
            {
                // OpenRecordPage strips this same "P:" prefix back off, so the two must match. For
                // example, id "A12" is shown as "P:A12".
                m_GameUniqueIdText.text = "P:" + gameUniqueID;
            }
            if (m_GameUniqueIdTextV)
            {
                m_GameUniqueIdTextV.text = "P:" + gameUniqueID;
            }
        }

        internal void SetUniqueId(string gameUniqueID)
        {
            SetUniqueIdLabel(gameUniqueID);
        }

        /// <summary>
        /// The round id shown is the last round played: pressing it opens that round's record in the
        /// room entered. The id is shown after its "P:" prefix.
        /// </summary>
        internal void OpenRecordPage()
        {
            // Opens the record page under the game type key. It then queries the round's detail
            // with the entered room's id and the landscape label's text minus "P:", so "P:A12"
            // sends "A12". The landscape label must be assigned and must hold at least the prefix,
            // or Substring throws.
            GameObject page = PageManager.OpenPage(PageManager.Game18RecordPagePrefab, PlayerPrefKeys.GameTypeKeys.TelriVex.ToString());
            page.GetComponent<UIGame18RecordPage>().SendDetailQuery(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().roomid, m_GameUniqueIdText.text.Substring("P:".Length));
        }

        internal void SetRoomId(string gameRoomID)
        {
            // Builds the localized room-id caption, a space and the id only once, then writes that
            // one string to both labels.
            string text = LocManager.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_TEXT_ROOMID) + " " + gameRoomID;
            if (m_GameRoomIDText != null)
            {
                m_GameRoomIDText.text = text;
            }
            if (m_GameRoomIDTextV != null)
            {
                // Portrait gets the same string, so both layouts show identical text.
                m_GameRoomIDTextV.text = text;
            }
        }

        internal void SetRoomIdText(string gameRoomID)
        {
            SetRoomId(gameRoomID);
        }

        /// <summary>
        /// Sets the bet immediately with no tween. The amount is formatted by
        /// CoinFormatter.MoneyMinus.
        /// </summary>
        internal void SetTotalBetValue(long cash)
        {
            if (m_GameTotalBetText)
            {
                m_GameTotalBetText.text = CoinFormatter.MoneyMinus(cash);
            }
            if (m_GameTotalBetTextV)
            {
                // Portrait shows the same formatted bet.
                m_GameTotalBetTextV.text = CoinFormatter.MoneyMinus(cash);
            }
        }

        internal void SetTotalBetText(long cash)
        {
            SetTotalBetValue(cash);
        }

        /// <summary>
        /// Sets the total win immediately. A later AnimateTotalWin parses this shown text to find
        /// where its count starts.
        /// </summary>
        internal void SetTotalWinValue(long cash)
        {
            if (m_GameTotalWinText)
            {
                m_GameTotalWinText.text = CoinFormatter.MoneyMinus(cash);
            }
            if (m_GameTotalWinTextV)
            {
                // Portrait shows the same formatted win.
                m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(cash);
            }
        }

        internal void SetTotalWinText(long cash)
        {
            SetTotalWinValue(cash);
        }

        /// <summary>
        /// Shows bet through float.ToString, which follows the current culture, so 0.5 may appear
        /// as "0.5" or "0,5".
        /// </summary>
        internal void SetOneBetAmount(float bet, long factor)
        {
            if (m_GameOneBetText)
            {
                m_GameOneBetText.text = bet.ToString();
            }

            if (m_GameOneBetTextV)
            {
                m_GameOneBetTextV.text = bet.ToString();
            }
        }

        internal void SetOneBetText(float bet, long factor)
        {
            SetOneBetAmount(bet, factor);
        }

        /// <summary>
        /// Writes the message to each layout. Where a mask exists, its sizeDelta is set to (200,
        /// 0), which is measured against the mask's anchors.
        /// </summary>
        internal void ShowSpecialText(string content)
        {
            if (m_SpecialTextForShowWin != null)
            {
                m_SpecialTextForShowWin.text = content;
                if (m_SpecialTextMask != null)
                    m_SpecialTextMask.sizeDelta = new Vector2(200f, 0);
            }
            if (m_SpecialTextForShowWinV != null)
            {
                m_SpecialTextForShowWinV.text = content;
                if (m_SpecialTextMaskV != null)
                    m_SpecialTextMaskV.sizeDelta = new Vector2(200f, 0);
            }
        }

        internal void ShowSpecialTextWide(string content)
        {
            ShowSpecialText(content);
        }

        internal void AnimateTotalWin(double cash, float delay = .0f, bool force = false)
        {
            // The target is converted to a long once. It serves both as the count's end and as the
            // final text both labels are set to.
            long oldV = GameUtils.ToLongTruncated(cash);
            if (m_GameTotalWinText || m_GameTotalWinTextV)
            {
                long temp = 0;
                // Reads the shown total back as a number with commas removed, so "1,250" becomes
                // 1250, from the landscape label, or the portrait one where the layout has only
                // that. If the text does not parse, temp stays 0 and the count starts from zero.
                long.TryParse((m_GameTotalWinText ? m_GameTotalWinText : m_GameTotalWinTextV).text.Replace(",", string.Empty), out temp);
                // In the common game, unless force is set, the count restarts from zero. In any
                // other state, or with force, it continues from the shown total. For example,
                // shown "1,250" with a target of 2000 counts 1250 to 2000.
                if (UIGame18Root.GetInstance().CurrentGameStatus() == CommonGameState.enGameState_In_CommonGame && !force)
                {
                    temp = 0;
                }
                if (m_GameTotalWinText)
                {
                    Tweener tweener = null;
                    // After delay seconds, counts from temp to oldV. On completion it writes the
                    // exact formatted target so the last frame matches, then removes itself from
                    // the list.
                    tweener = GameUtils.TweenTextNumberExtension(m_GameTotalWinText, temp, oldV, false).OnComplete(() =>
                    {
                        m_GameTotalWinText.text = CoinFormatter.MoneyMinus(oldV);
                        _tweenerLst.Remove(tweener);
                    }).SetDelay(delay);
                    _tweenerLst.Add(tweener);
                }

                if (m_GameTotalWinTextV)
                {
                    Tweener tweenerV = null;
                    // The portrait tween uses the same start value, so both layouts count over the
                    // same range.
                    tweenerV = GameUtils.TweenTextNumberExtension(m_GameTotalWinTextV, temp, oldV, false).OnComplete(() =>
                    {
                        m_GameTotalWinTextV.text = CoinFormatter.MoneyMinus(oldV);
                        _tweenerLst.Remove(tweenerV);
                    }).SetDelay(delay);
                    _tweenerLst.Add(tweenerV);
                }
            }
        }

        internal void AnimateTotalWinDelayed(double cash, float delay = .0f, bool force = false)
        {
            AnimateTotalWin(cash, delay, force);
        }

        /// <summary>
        /// Kill(false) stops each tween without completing it, so no OnComplete callbacks run.
        /// Labels keep whatever partial number or scale they had reached. Null entries are skipped,
        /// and the list is emptied afterwards so killed tweens are not killed again.
        /// </summary>
        internal void KillAllTweeners()
        {
            for (int i = 0; i < _tweenerLst.Count; i++)
            {
                if (_tweenerLst[i] != null)
                    _tweenerLst[i].Kill(false);
            }
            _tweenerLst.Clear();
        }

        internal void ClearTweeners()
        {
            KillAllTweeners();
        }

        /// <summary>
        /// Has the same effect as ShowFreeGameWin: a count from zero and a pulse on each assigned
        /// free-game win label.
        /// </summary>
        internal void AnimateFreeGameWin(long cash)
        {
            ShowFreeGameWin(cash);
        }
    }
}
