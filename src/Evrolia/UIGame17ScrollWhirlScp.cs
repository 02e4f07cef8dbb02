/*
 * Runs one spin's display as a timed state machine. SetServerTime starts Scrolling, and each
 * ChangeState sets a deadline that Update checks, moving the machine from Scrolling to ScrollEnd,
 * then to Settlement, then back to PreScroll. The force methods take those steps early.
 * SetServerSymbols and SetPayLines must come before the reels stop, because StopReels paints the
 * stored symbols and ShowSettlement reads the stored lines and total. Apart from the symbol images
 * and the win-line root, each effect goes out through the handler fields, which OnDestroy clears.
 */
using System;
using System.Collections.Generic;
using Dragons5Proto;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>The five reels of Five Dragons (three rows each); each change of ScrollState is reported through onScrollStatusChangeEvent.</summary>
    internal sealed class UIGame17ScrollWhirlScp : MonoBehaviour
    {
        /// <summary>
        /// The declared order is the order one spin moves through.
        /// </summary>
        internal enum ScrollState
        {
            PreScroll,
            Scrolling,
            ScrollEnd,
            Settlement,
        }

        internal delegate void ScrollStatusChangeHandler(ScrollState state);
        internal delegate void ScrollWinHandler(long winGold, long addGold);
        internal delegate void PlayRechargedHandler(int startFrame, int endFrame);
        internal delegate bool ScrollAniHandler(int reelIndex, UIGame17FrameAnimation.FrameAnimationKind kind);
        internal delegate void ScrollSoundHandler(AudioKeys audio, bool loop);
        internal delegate void RedBagFlyHandler();

        internal ScrollStatusChangeHandler onScrollStatusChangeEvent;
        internal ScrollWinHandler onScrollWinEvent;
        internal RedBagFlyHandler onRedBagFlyEvent;
        internal PlayRechargedHandler onPlayRechargedEvent;
        internal ScrollAniHandler onPlayScrollAniEvent;
        internal ScrollSoundHandler onPlaySound;
        internal Action<bool> onPlayLianhuaEvent;
        internal Action<int, char> onSetLianhuaValueEvent;
        internal Action onStopFrameAniEvent;

        internal const int ReelCount = 5;
        internal const int RowCount = 3;

        // Reel i, row r is cell i * 3 + r.
        [SerializeField] private Image[] m_SymbolImages;
        // A cell shows the sprite named like its symbol.
        [SerializeField] private Sprite[] m_SymbolSprites;
        [SerializeField] private GameObject m_WinLineRoot;

        private ScrollState _state = ScrollState.PreScroll;
        private string[,] _symbols;
        private bool _isLianhua;
        private PayLineData[] _payLines;
        private long _totalWin;
        private string _wildSymbol = string.Empty;
        /// <summary>
        /// A negative value means no deadline is set, so Update does nothing.
        /// </summary>
        private float _stageEndTime = -1f;
        private Dictionary<string, Sprite> _spriteByName;

        /// <summary>
        /// Returns the current state as it stands.
        /// </summary>
        internal ScrollState GetCurScrollUpLockStatus()
        {
            return _state;
        }

        internal void ToInit()
        {
            _symbols = null;
            _payLines = null;
            _totalWin = 0;
            _isLianhua = false;
            _stageEndTime = -1f;
            // The state is set here directly, not through ChangeState, so no status event is sent.
            _state = ScrollState.PreScroll;
            if (m_WinLineRoot != null)
            {
                m_WinLineRoot.SetActive(false);
            }
        }

        internal void SetServerSymbols(string[,] symbols, bool isLianhua)
        {
            _symbols = symbols;
            _isLianhua = isLianhua;
        }

        internal void SetPayLines(PayLineData[] payLines, long totalWin)
        {
            _payLines = payLines;
            _totalWin = totalWin;
        }

        /// <summary>
        /// serverTime is not read. A spin starts whatever the current state is.
        /// </summary>
        internal void SetServerTime(int serverTime)
        {
            if (onStopFrameAniEvent != null)
            {
                onStopFrameAniEvent();
            }
            if (m_WinLineRoot != null)
            {
                m_WinLineRoot.SetActive(false);
            }
            ChangeState(ScrollState.Scrolling, GameTiming.SpinDuration);
        }

        internal void SetWildSymbol(string wildSymbol)
        {
            _wildSymbol = wildSymbol ?? string.Empty;
        }

        internal void ForceStopWithPressButton()
        {
            if (_state == ScrollState.Scrolling)
            {
                StopReels();
            }
        }

        /// <summary>
        /// Both checks run in order. From Scrolling, StopReels leaves the state at ScrollEnd, so
        /// the second check settles at once in the same call. From PreScroll or Settlement, nothing
        /// happens.
        /// </summary>
        internal void JumpToSettlement()
        {
            if (_state == ScrollState.Scrolling)
            {
                StopReels();
            }
            if (_state == ScrollState.ScrollEnd)
            {
                ShowSettlement();
            }
        }

        internal void ForceScrollDirectlyStop()
        {
            if (_state == ScrollState.Settlement)
            {
                FinishSpin();
            }
        }

        private void Update()
        {
            // The deadline is compared with Time.time. For example, ChangeState(Scrolling, 2) at
            // time 10 fires here on the first frame at or after 12.
            if (_stageEndTime < 0f || Time.time < _stageEndTime)
            {
                return;
            }
            switch (_state)
            {
                case ScrollState.Scrolling:
                    StopReels();
                    break;
                case ScrollState.ScrollEnd:
                    ShowSettlement();
                    break;
                case ScrollState.Settlement:
                    FinishSpin();
                    break;
            }
        }

        /// <summary>
        /// Paints the final symbols, then asks for the stop animation on reels 0 to 4. The bool the
        /// handler returns is ignored.
        /// </summary>
        private void StopReels()
        {
            ShowSymbols();
            for (int i = 0; i < ReelCount; i++)
            {
                if (onPlayScrollAniEvent != null)
                {
                    onPlayScrollAniEvent(i, UIGame17FrameAnimation.FrameAnimationKind.ReelStop);
                }
            }
            ChangeState(ScrollState.ScrollEnd, GameTiming.HalfDelay);
        }

        /// <summary>
        /// When there are no lines and no win, the delay is 0. The deadline then equals the current
        /// time, so the next Update runs FinishSpin.
        /// </summary>
        private void ShowSettlement()
        {
            bool hasLines = _payLines != null && _payLines.Length > 0;
            if (m_WinLineRoot != null)
            {
                m_WinLineRoot.SetActive(hasLines);
            }
            if (hasLines)
            {
                for (int i = 0; i < ReelCount; i++)
                {
                    if (onPlayScrollAniEvent != null)
                    {
                        onPlayScrollAniEvent(i, UIGame17FrameAnimation.FrameAnimationKind.WinLine);
                    }
                }
                if (onPlayRechargedEvent != null)
                {
                    // The range covers the indices of every pay line. For example, three lines
                    // give (0, 2).
                    onPlayRechargedEvent(0, _payLines.Length - 1);
                }
            }
            if (_totalWin > 0 && onPlaySound != null)
            {
                onPlaySound(AudioKeys.FIVEDRAGON_CREDIT_WIN, false);
            }
            // The red-bag and lotus effects depend only on the flag from SetServerSymbols, not on
            // any win.
            if (_isLianhua)
            {
                if (onPlayLianhuaEvent != null)
                {
                    onPlayLianhuaEvent(true);
                }
                if (onRedBagFlyEvent != null)
                {
                    onRedBagFlyEvent();
                }
            }
            // A spin without a win has nothing to show, so it settles at once.
            ChangeState(ScrollState.Settlement, hasLines || _totalWin > 0 ? GameTiming.MediumDelay : 0f);
        }

        private void FinishSpin()
        {
            if (m_WinLineRoot != null)
            {
                m_WinLineRoot.SetActive(false);
            }
            // The state returns to PreScroll, with no deadline, before the win is reported.
            // Listeners therefore see the spin as ended.
            ChangeState(ScrollState.PreScroll, -1f);
            if (onScrollWinEvent != null)
            {
                // The total win is passed as both arguments.
                onScrollWinEvent(_totalWin, _totalWin);
            }
        }

        private void ChangeState(ScrollState state, float duration)
        {
            _state = state;
            // Any negative duration clears the deadline, so the state holds until a method moves
            // it.
            _stageEndTime = duration < 0f ? -1f : Time.time + duration;
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(_state);
            }
        }

        private void ShowSymbols()
        {
            if (_symbols == null || m_SymbolImages == null || m_SymbolSprites == null)
            {
                return;
            }
            // The name-to-sprite table is built on the first paint only. If two sprites share a
            // name, the first one is kept, and later changes to m_SymbolSprites are not picked up.
            if (_spriteByName == null)
            {
                _spriteByName = new Dictionary<string, Sprite>();
                foreach (Sprite sprite in m_SymbolSprites)
                {
                    if (sprite != null && !_spriteByName.ContainsKey(sprite.name))
                    {
                        _spriteByName.Add(sprite.name, sprite);
                    }
                }
            }
            // The loops follow the dimensions of the symbol array, not ReelCount and RowCount.
            // Cells past the end of the image array are skipped, and an unknown or null symbol
            // leaves the old sprite in place.
            for (int reel = 0; reel < _symbols.GetLength(0); reel++)
            {
                for (int row = 0; row < _symbols.GetLength(1); row++)
                {
                    // For example, reel 2, row 1 gives 2 * 3 + 1 = 7.
                    int cell = reel * RowCount + row;
                    string symbol = _symbols[reel, row];
                    Sprite sprite;
                    if (cell < m_SymbolImages.Length && m_SymbolImages[cell] != null && symbol != null && _spriteByName.TryGetValue(symbol, out sprite))
                    {
                        m_SymbolImages[cell].sprite = sprite;
                    }
                }
            }
        }

        private void OnDestroy()
        {
            // Dropping the handlers lets a late call find none to invoke.
            onScrollStatusChangeEvent = null;
            onScrollWinEvent = null;
            onRedBagFlyEvent = null;
            onPlayRechargedEvent = null;
            onPlayScrollAniEvent = null;
            onPlaySound = null;
            onPlayLianhuaEvent = null;
            onSetLianhuaValueEvent = null;
            onStopFrameAniEvent = null;
        }
    }
}
