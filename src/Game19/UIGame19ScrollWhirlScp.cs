/*
 * Runs three slot-style reels built on ScrollRects and tracks a WhirlStatus for each reel; the
 * delegate fields report status changes, wins, sounds and frame animations to the caller.
 * InitializeScrollStateAlt must run first: it creates the tween lists and random source, picks the
 * resting positions and subscribes to the UIGame20ScrollReal component that drives the reels.
 * StartWhirlWithBet marks every reel Scrolling and hands the stop timing to that component. Each
 * ScrollEnd it reports raises a shared stop counter, and at three stops PlayWinData either ends
 * the round at once or runs ShowWinAniCoroutine, which counts up the win, flickers the symbol
 * objects and then resets all statuses to None. SetWinSymbolsRaw and SetWinResult must be called
 * before the third reel stops, because settlement reads the data they store. StopScrolls,
 * StopAllEffects and the skip buttons cut a round short by killing tweens and coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Lorvivio;

namespace Game19
{
    /// <summary>
    ///游戏19  轴转滚动
    /// </summary>
    internal sealed class UIGame19ScrollWhirlScp : MonoBehaviour
    {
        /// <summary>
        /// The numeric order matters: GetOverallWhirlStatus takes the minimum, so the overall
        /// status is that of the least advanced reel. For example, {ScrollEnd, Scrolling,
        /// ScrollEnd} reports Scrolling.
        /// </summary>
        internal enum WhirlStatus
        {
            //默认状态
            None = 0,
            //轴转动中
            Scrolling,
            //轴转到指定位置
            ScrollEnd,
            //结算状态
            Settlement
        }

        /// <summary>
        /// 转动状态变化
        /// </summary>
        /// <param name="a"></param>
        internal delegate void ScrollStatusChangeHandler(WhirlStatus a);

        /// <summary>
        /// scroll win event
        /// </summary>
        /// <param name="deluxeWin"></param>
        /// <param name="bonusWin"></param>
        internal delegate void ScrollWinHandler(long deluxeWin, long bonusWin);

        /// <summary>
        /// scroll play ani event
        /// </summary>
        /// <param name="scrIndex"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        internal delegate bool PlayScrollAniHandler(int scrIndex, UIGame19FrameAnimation.FrameAnimationEvent status);

        /// <summary>
        /// scroll play sound event
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isLoop"></param>
        internal delegate void SoundHandler(SuperDragonEvent type, bool isLoop = false);

        /// <summary>
        /// 转动状态变化
        /// </summary>
        internal ScrollStatusChangeHandler onScrollStatusChangeEvent;
        /// <summary>
        /// win事件
        /// </summary>
        internal ScrollWinHandler onScrollWinEvent;
        /// <summary>
        /// Reel动画播放事件
        /// </summary>
        internal PlayScrollAniHandler onPlayScrollAniEvent;
        /// <summary>
        /// 播放音乐
        /// </summary>
        internal SoundHandler onPlaySound;
        /// <summary>
        /// 停止音乐
        /// </summary>
        internal SoundHandler onStopSound;
        /// <summary>
        /// 帧动画停止
        /// </summary>
        internal Action onStopFrameAniEvent;
        /// <summary>
        /// win动画播放
        /// </summary>
        internal Action onBigWinAniPlay;
        /// <summary>
        /// win动画关闭
        /// </summary>
        internal Action onBigWinAniStop;
        [Header("Resource")]
        [SerializeField]
        private Sprite[] m_BothScrollIcon;
        /// <summary>
        /// Reels are indexed 0–2 throughout, and Update reads all three every frame, so at least
        /// three entries are required. SetScrollNormalizedY and ResetScrollPosition index entries
        /// without null checks, while HideEndShowWithRestart skips null entries.
        /// </summary>
        [Header("Scroll")]
        [SerializeField]
        private ScrollRect[] m_Scroll;

        [SerializeField]
        private ScrollRect[] m_ScrollV;

        [Header("New Scroll Listener")]
        [SerializeField]
        private UIGame19SpecialAniForScroll m_NewAniForScroll;

        /// <summary>
        /// Drives the actual stopping of the reels. StartWhirlWithBet calls BeginStopAtTime,
        /// StopScrolls calls ShiftToStopWindow, its onStatusChange feeds OnNewAniStatusChange, and
        /// GetScrollObjects supplies the symbol objects that are rescaled and flickered. Several of
        /// these call sites use it without a null check, so it has to be assigned.
        /// </summary>
        [SerializeField]
        private Game20.UIGame20ScrollReal m_NewAniForScroll2;

        /// <summary>
        /// Win panel that ShowWinAniCoroutine switches on and that the reset paths switch off. The
        /// fields ending in V receive the same calls in parallel.
        /// </summary>
        [Header("Win Ani")]
        [SerializeField]
        private GameObject m_WinRoot;
        /// <summary>
        /// The count-up tween runs only when this is set, and its duration is then added to the
        /// wait that follows the flicker rounds.
        /// </summary>
        [SerializeField]
        private UIGame18ImageNumberText m_WinText;
        /// <summary>
        /// Both skip buttons are wired to OnWinSkipClickEvent in InitializeScrollStateAlt, and
        /// their listeners are removed in OnDestroy.
        /// </summary>
        [SerializeField]
        private Button m_WinSkipButton;

        [SerializeField]
        private GameObject m_WinRootV;
        [SerializeField]
        private UIGame18ImageNumberText m_WinTextV;
        [SerializeField]
        private Button m_WinSkipButtonV;

        /// <summary>
        /// HideEndShowWithRestart applies this uniform scale to the objects in row 0 of
        /// GetScrollObjects(). m_ItemScaleV is applied to row 1.
        /// </summary>
        [Header("Config")]
        [SerializeField]
        private float m_ItemScale = 1f;

        [SerializeField]
        private float m_ItemScaleV = 1f;

        /// <summary>
        /// Each flicker fades an Image to the hide colour and then back to the show colour. The
        /// default hide colour is fully transparent white, so the symbol blinks out and back in.
        /// </summary>
        [SerializeField]
        private Color m_ItemFLickShowCol = Color.white;
        [SerializeField]
        private Color m_ItemFlickHideCol = new Color(1f, 1f, 1f, 0f);

        /// <summary>
        /// Indexed by _iCurWinType. ShowWithFlickFinish ignores an index that is out of range or
        /// that points to a null entry.
        /// </summary>
        [Tooltip("Index must be same with enWinSuperDragonDeluxeType")]
        [SerializeField]
        private GameObject[] m_WinTypeRoot;
        [SerializeField]
        private GameObject[] m_WinTypeRootV;

        private Dictionary<int, string[]> _scrollSymbolDic;
        /// <summary>
        /// Seeded in InitializeScrollStateAlt from the first four bytes of a fresh Guid, so each
        /// initialisation draws a different sequence. It feeds the initial reel data and SetSymbol.
        /// </summary>
        private System.Random _rdmNum = null;
        /// <summary>
        /// While this is null, PlayWinData does nothing, so the reels remain at ScrollEnd and no
        /// settlement occurs.
        /// </summary>
        private int[][] _curWinSymbol;
        /// <summary>
        /// A null or empty value means no win animation: PlayWinData goes straight to HideEndShow.
        /// </summary>
        private int[] _curWinPayLineInfo;

        /// <summary>
        /// win情况
        /// </summary>
        private long _lCurTotalWin;

        /// <summary>
        /// win动画类型(superdeluxe)
        /// </summary>
        private int _iCurWinType;

        /// <summary>
        /// 当前的滚轮状态
        /// </summary>
        private WhirlStatus[] _enCurWhirlStatus = new WhirlStatus[3];
        /// <summary>
        /// Update copies the three reels' normalized positions into these fields every frame, so
        /// they always show the current positions. Writing to them does not move the reels.
        /// </summary>
        public float ReelPosition1;
        public float ReelPosition2;
        public float ReelPosition3;
        /// <summary>
        /// Normalized tween targets. The spin and step tweens run toward roll1, and _ScrollMove
        /// eases from down1 to the reel's end value.
        /// </summary>
        public float roll1 = 1.005f;
        public float down0 = 0.005f;
        public float down1 = 0.005f;
        public float downAxisY = -120f;
        public float raise0;
        public float raise1;
        public float roll0;
        /// <summary>
        /// Per-reel base duration, so it needs three entries. ShowScrollAni and StartStepScroll add
        /// an extra wait or step time to it and divide the sum by quanshu to get the length of one
        /// loop.
        /// </summary>
        public float[] timeRoll = new float[3] { 9f, 9f, 9f };
        public float timeRaise;
        public float timeDown;
        /// <summary>
        /// Upper bound on the final settle tween in _ScrollMove, which lasts timeRebound minus
        /// showTime. For example, 1.3 − 0.5 gives 0.8 s, while a showTime of 1.3 or more, or of 0
        /// or less, gives 0.
        /// </summary>
        public float timeRebound = 1.3f;
        /*时间切片*/
        public float timeClip = 0.5f;
        /// <summary>
        /// Number of loops a spin is split into. It divides the loop duration and caps the loop
        /// count, so it is expected to be at least 1.
        /// </summary>
        public int quanshu = 1;
        /*效果开启到结束的时间*/
        public float _eachWhirlTime = 12f;
        /*浮动差*/
        public float _eachDelayTime = 0.4f;
        /// <summary>
        /// Resting position of each reel, set by SetScrollValues. When a reel's stop tween
        /// completes, the value is copied into _scrollStartValue so the next spin starts where this
        /// one ended.
        /// </summary>
        public float[] _scrollEndValue;
        public float[] _scrollStartValue;
        /// <summary>
        /// Holds the win count-up and flicker tweens. StopAllEffects kills and clears them.
        /// </summary>
        private List<Tweener> _curTweenerList;
        /// <summary>
        /// One list of live tweens per reel. Each tween removes itself when it completes,
        /// StopScrolls kills the tweens of one reel, and StopAllEffects kills all of them. The
        /// field stays null until InitializeScrollStateAlt runs.
        /// </summary>
        private List<Tweener>[] _tweenerForScrollLst;
        /// <summary>
        /// Kept so a new settlement can stop a win coroutine that is still running before starting
        /// another.
        /// </summary>
        private Coroutine _doThingsForWinCor;
        /// <summary>
        /// Counts the reels that have stopped. The third stop triggers PlayWinData.
        /// StartWhirlWithBet and StopScrolls reset it, and both OnNewAniStatusChange and
        /// _ScrollMove increment it.
        /// </summary>
        public int _curStopScrollCount;
        private int _iWindCount;
        /// <summary>
        /// 立方体变化的大小
        /// </summary>
        private Vector3 _cubeFilkDefeatSize = Vector3.one;
        /// <summary>
        /// Enlarged scale for the highlighted win-type root. HideWithEnd restores
        /// _cubeFilkDefeatSize.
        /// </summary>
        private Vector3 _cubeFickPlaySize = new Vector3(1.1f, 1.1f, 1.1f);
        /// <summary>
        /// One flicker is a 0.02 s fade, a 0.16 s delay and another 0.02 s fade, 0.2 s in all. It
        /// fits inside each 0.5 s round, and five rounds make the flicker phase last 2.5 s.
        /// </summary>
        private float _cubeFlickerTime = 0.020f;
        private float _cubeFlickerTimeDelay = 0.16f;
        private float _cubeFlickerWaiteTime = 0.5f;
        private int _cubeFlickerTimes = 5;
        private int[][] _reelSymbolData = new int[3][] { new int[] { 7, 13, 23, 3 },
            new int[] { 6, 14, 22, 4 }, new int[] { 8, 15, 20, 2 } };
        /// <summary>
        /// Used by SetScrollValues: 1 / (15 + 6) × 0.15 ≈ 0.00714 is the end value chosen when a
        /// reel's second entry is 0.
        /// </summary>
        private int _reelMaxFakeCount = 15;
        public Ease _reallEase = Ease.InCubic;
        private Coroutine _autoStopCor = null;
        /// <summary>
        /// Delay in seconds before AutoOpenAwardShow asks the root to hold a reel that is still
        /// scrolling.
        /// </summary>
        private float _eachScrollStopClipTime = 3f;
        /// <summary>
        /// The {n} placeholders are filled with string.Format. ShowWinAmount uses the two-value and
        /// three-value symbol texts.
        /// </summary>
        private string _whrilingStatusText = "Playing 243 ways with a bet multiplier of {0}...";
        private string _whrilingOverText = "Game Over";
        private string _whrilingLuckText = "Good Luck";
        private string _whrilingSymbolThreeText = "Symbol_Win Pays {0} x {1} x {2}";
        private string _whrilingSymbolTwoText = "Symbol_Win Pays {0} x {1}";
        private string _whrilingSpinText = "Free Spin Pays {0}";
        private string _whrilingStartText = "PRESS BUTTON TO START THE BONUS!";

        private void OnEnable()
        {
        }

        /// <summary>
        /// 记录轴位置
        /// </summary>
        private void Update()
        {
            // Indexes 0–2 directly, so m_Scroll must hold three reels before the first frame.
            ReelPosition1 = m_Scroll[0].verticalNormalizedPosition;
            ReelPosition2 = m_Scroll[1].verticalNormalizedPosition;
            ReelPosition3 = m_Scroll[2].verticalNormalizedPosition;
        }

        /// <summary>
        /// 数据刷新
        /// </summary>
        /// <param name="curWinSymbol"></param>
        internal void SetWinSymbolsRaw(int[][] curWinSymbol)
        {
            // Stores the array reference. A non-null value is what lets PlayWinData settle the
            // round. The data is also forwarded to the reel component when one is assigned.
            _curWinSymbol = curWinSymbol;
            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.SetWinData(_curWinSymbol);
            }
        }

        /// <summary>
        /// 增加win情况
        /// </summary>
        /// <param name="curWinPayLineInfo"></param>
        /// <param name="lCurTotalWin"></param>
        /// <param name="type"></param>
        internal void SetWinResult(int[] curWinPayLineInfo, long lCurTotalWin, int type)
        {
            // Type 1 selects the big-win sound and animation in ShowWinAniCoroutine, and the type
            // also indexes m_WinTypeRoot. The stored total is later divided by the room multiplier
            // for display.
            _curWinPayLineInfo = curWinPayLineInfo;
            _lCurTotalWin = lCurTotalWin;
            _iCurWinType = type;
        }

        /// <summary>
        /// Reset status
        /// </summary>
        internal void StopAndResetAll()
        {
            // Tweens and coroutines are killed first so none of them can move a reel after
            // HideEndShowWithRestart restores the start positions.
            StopAllEffects();
            HideEndShowWithRestart();
        }

        /// <summary>
        /// 重新开始
        /// </summary>
        internal void RestartScroll()
        {
            OnWinSkipClickEvent();
        }

        internal void OnReleaseNoop()
        {
        }

        internal void OnWindStart()
        {
        }

        internal void ResetScrollVisuals()
        {
        }

        /// <summary>
        /// 设置轴位置
        /// </summary>
        /// <param name="scrIndex"></param>
        /// <param name="value"></param>
        internal void SetScrollNormalizedY(int scrIndex, float value)
        {
            // Sets the whole normalized position, so the horizontal component is forced to 0.
            m_Scroll[scrIndex].normalizedPosition = new Vector2(0f, value);
        }

        /// <summary>
        /// 当前滚动状态
        /// 取最低的状态
        /// </summary>
        internal WhirlStatus GetOverallWhirlStatus()
        {
            // Example: statuses {Settlement, ScrollEnd, Settlement} give min(3, 2, 3) = 2, which
            // is ScrollEnd.
            return (WhirlStatus)Mathf.Min((int)_enCurWhirlStatus[0], (int)_enCurWhirlStatus[1], (int)_enCurWhirlStatus[2]);
        }

        /// <summary>
        /// 设置reel滚动数据
        /// </summary>
        /// <param name="data"></param>
        private void SetScrollValues(int[][] data)
        {
            // data needs as many rows as there are reels, each with at least two entries. When a
            // row's second entry is 0, that entry is overwritten with the first, which changes the
            // caller's array, and the reel rests at ≈0.00714. Otherwise it rests at 0. The values
            // from InitializeScrollStateAlt are all 1–3, so that call sets every end value to 0.
            for (int i = 0; i < _scrollEndValue.Length; i++)
            {
                if (data[i][1] == 0)
                {
                    data[i][1] = data[i][0];
                    _scrollEndValue[i] = 1f / (_reelMaxFakeCount + 6) * 0.15f;
                }
                else
                {
                    _scrollEndValue[i] = 0f;
                }
            }
        }

        /// <summary>
        /// 结束状态并通知结算
        /// </summary>
        private void HideEndShow()
        {
            // onStopSound is invoked here without a null check, so it has to be set before a round
            // ends.
            onStopSound(SuperDragonEvent.SUPERDRAGON_REELSTART, false);
            onStopSound(SuperDragonEvent.SUPERDRAGON_REELSTOP, false);
            ResetScrollVisuals();
            // With every reel back at None the overall status is None, which is also what
            // OnWinSkipClickEvent checks to decide whether a round is still active.
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = WhirlStatus.None;
            }
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(GetOverallWhirlStatus());
            }
            if (onScrollWinEvent != null)
            {
                // The same total is passed as both arguments.
                onScrollWinEvent(_lCurTotalWin, _lCurTotalWin);
            }
        }

        /// <summary>
        /// 重置轴位置并隐藏win显示
        /// </summary>
        private void HideEndShowWithRestart()
        {
            // _scrollStartValue must have an entry for every element of m_Scroll, null entries
            // included.
            for (int i = 0; i < m_Scroll.Length; i++)
            {
                if (m_Scroll[i] != null)
                {
                    m_Scroll[i].verticalNormalizedPosition = _scrollStartValue[i];
                }
            }
            ResetScrollVisuals();
            if (m_WinRoot != null)
            {
                m_WinRoot.gameObject.SetActive(false);
            }
            if (m_WinRootV != null)
            {
                m_WinRootV.gameObject.SetActive(false);
            }
            // Only rows 0 and 1 of the returned objects are rescaled, to m_ItemScale and
            // m_ItemScaleV respectively.
            GameObject[][] curSpecialAni = m_NewAniForScroll2.GetScrollObjects();

            if (curSpecialAni != null)
            {
                if (curSpecialAni[0] != null)
                {
                    for (int i = 0; i < curSpecialAni[0].Length; i++)
                    {
                        curSpecialAni[0][i].transform.localScale = Vector3.one * m_ItemScale;
                    }
                }
                if (curSpecialAni[1] != null)
                {
                    for (int i = 0; i < curSpecialAni[1].Length; i++)
                    {
                        curSpecialAni[1][i].transform.localScale = Vector3.one * m_ItemScaleV;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化变量
        /// </summary>
        internal void InitializeScrollStateAlt()
        {
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = WhirlStatus.None;
            }
            // One tween list per reel, matching the three-element status array.
            _tweenerForScrollLst = new List<Tweener>[] {
                new List<Tweener>(),new List<Tweener>(),new List<Tweener>()
            };
            // Takes the first four bytes of a new Guid as the random seed.
            int obj = BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0);
            _rdmNum = new System.Random(obj);
            _scrollStartValue = new float[3];
            _scrollEndValue = new float[3] { 1f, 1f, 1f };
            _scrollSymbolDic = new Dictionary<int, string[]>();
            _curTweenerList = new List<Tweener>();
            // Random 3×3 data with values 1–3. It is used only to choose the initial end
            // positions.
            int[][] array = new int[3][] { new int[3], new int[3], new int[3] };
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    array[i][j] = _rdmNum.Next(1, 4);
                }
            }
            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.InitializeState();
                // Each call adds another subscription and two more button listeners. OnDestroy
                // removes them.
                m_NewAniForScroll2.onStatusChange += OnNewAniStatusChange;
            }
            SetScrollValues(array);
            // Copies the array so that later changes to the end values do not alter the start
            // values.
            _scrollStartValue = _scrollEndValue.Clone() as float[];
            ResetScrollPosition(0);
            ResetScrollPosition(1);
            ResetScrollPosition(2);
            if (m_WinRoot != null)
            {
                m_WinRoot.gameObject.SetActive(false);
            }
            if (m_WinRootV != null)
            {
                m_WinRootV.gameObject.SetActive(false);
            }
            if (m_WinSkipButton != null)
            {
                m_WinSkipButton.onClick.AddListener(OnWinSkipClickEvent);
            }
            if (m_WinSkipButtonV != null)
            {
                m_WinSkipButtonV.onClick.AddListener(OnWinSkipClickEvent);
            }
        }

        /// <summary>
        /// 开始移动
        /// </summary>
        /// <param name="curWaitTime">等待时间</param>
        internal void StartWhirlWithBet(long curWaitTime)
        {
            // waitTime is the server timestamp minus the value passed in, converted to float. For
            // example, 1000 − 400 = 600, in the timestamp's own units.
            long CurStopTime = UIGame19Root.Instance.ServerTimestamp;
            float waitTime = CurStopTime - curWaitTime;
            if (onPlaySound != null)
            {
                onPlaySound(SuperDragonEvent.SUPERDRAGON_REELSTART, true);
            }
            OnWindStart();
            _iWindCount = 0;
            // From here the reel component drives the motion and reports progress back through
            // OnNewAniStatusChange.
            m_NewAniForScroll2.BeginStopAtTime(waitTime);
            for (int i = 0; i < _enCurWhirlStatus.Length; i++)
            {
                _enCurWhirlStatus[i] = WhirlStatus.Scrolling;
            }
            // Reset so that exactly three new stops are needed before settlement.
            _curStopScrollCount = 0;
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(GetOverallWhirlStatus());
            }
        }

        /// <summary>
        /// timeRoll 代表划动一份视图的时间
        /// </summary>
        /// <param name="scrIndex"></param>
        /// <param name="scroll"></param>
        /// <param name="showTime"></param>
        /// <param name="waitTime"></param>
        /// <param name="onCompleted"></param>
        private void ShowScrollAni(int scrIndex, ScrollRect scroll, float showTime, float waitTime, TweenCallback onCompleted = null)
        {
            // The locals timeRaise, timeClip and timeDown shadow fields of the same names; the
            // fields are reached through this. Worked example with _eachWhirlTime 12, showTime 10,
            // waitTime 2, field timeRaise 0, timeRoll 9 and quanshu 1: allShowTime is 8, the local
            // timeRaise is 4 and showTime becomes 8. Then timeClip is 11, endTime is 11, timeDown
            // is 3, and loopCount = ceil(3/11) = 1, so the spin is one 11 s tween.
            _enCurWhirlStatus[scrIndex] = WhirlStatus.Scrolling;
            //总展示时间
            float allShowTime = showTime - waitTime;
            float singalTime = waitTime;
            float timeRaise = 0f;
            if (allShowTime >= _eachWhirlTime)
            {
                timeRaise = 0f;
            }
            else
            {
                timeRaise = _eachWhirlTime - allShowTime;
            }
            // This equals min(_eachWhirlTime, allShowTime).
            showTime = _eachWhirlTime - timeRaise;
            float timeDown = showTime > this.timeRaise ? 0f : this.timeRaise - showTime;
            showTime -= this.timeRaise;
            float timeClip = this.timeRoll[scrIndex] + singalTime;
            float endTime = timeClip / quanshu;
            timeDown = showTime > timeClip ? 0f : timeClip - showTime;
            // Counts the loops needed to cover the missing time, capped at quanshu. When there are
            // no loops the loop duration is set to 0.
            int loopCount = Mathf.CeilToInt(timeDown / endTime);
            loopCount = loopCount > quanshu ? quanshu : loopCount;
            endTime = loopCount <= 0 ? 0f : endTime;
            scroll.verticalNormalizedPosition = raise1;
            float start = _scrollStartValue[scrIndex];
            Tweener spinTweener = null;
            spinTweener = DOTween.To((q) => { scroll.verticalNormalizedPosition = q; }, start, roll1, endTime).SetEase(_reallEase)
                 .SetLoops(loopCount).OnComplete(
                delegate ()
                {
                    // The tween removes itself from its reel's list. It then places the reel at
                    // down0 and hands the remaining time to _ScrollMove for the final settle.
                    if (this._tweenerForScrollLst[scrIndex].Contains(spinTweener))
                    {
                        this._tweenerForScrollLst[scrIndex].Remove(spinTweener);
                    }
                    showTime -= timeClip;
                    timeDown = showTime > this.timeDown ? 0f : this.timeDown - timeRaise;
                    showTime = showTime <= 0f ? 0f : showTime;
                    scroll.verticalNormalizedPosition = down0;
                    HideWinFrameAni(scrIndex);
                    _ScrollMove(scrIndex, scroll, timeDown, showTime, onCompleted);
                });

            _tweenerForScrollLst[scrIndex].Add(spinTweener);
        }

        /// <summary>
        /// 分步转动
        /// </summary>
        /// <param name="scrIndex"></param>
        /// <param name="scroll"></param>
        /// <param name="curStepTime"></param>
        /// <param name="onCompleted"></param>
        private void StartStepScroll(int scrIndex, ScrollRect scroll, float curStepTime, TweenCallback onCompleted = null)
        {
            Tweener stepTweener = null;
            // Example: timeRoll 9, a step time of 1 and quanshu 1 give totalTime 10.
            float totalTime = (timeRoll[scrIndex] + curStepTime) / quanshu;
            float time = 0.2f;
            // Always 0 because of the × 0 factor, so the first tween has zero length and completes
            // almost immediately.
            float startTime = (1f - time) * totalTime * 0f;
            stepTweener = DOTween.To(delegate (float q)
                {
                    scroll.verticalNormalizedPosition = q;
                }, time, this.roll1, startTime).SetEase(Ease.Linear).OnComplete(
                delegate ()
                {
                    // The reel is marked ScrollEnd as soon as the first tween finishes.
                    this._enCurWhirlStatus[scrIndex] = WhirlStatus.ScrollEnd;
                    if (this._tweenerForScrollLst[scrIndex].Contains(stepTweener))
                    {
                        this._tweenerForScrollLst[scrIndex].Remove(stepTweener);
                    }
                    stepTweener = null;

                    float endTime = curStepTime - startTime;
                    endTime = endTime <= 0f ? 0f : endTime;
                    int looper = 1;
                    // The rebound tween lasts at most the remaining step time. With a step time of
                    // 1 and totalTime 10, it runs 1 s from roll0 to roll1.
                    if (endTime < totalTime)
                    {
                        totalTime = endTime;
                    }
                    Tweener reboundTweener = null;
                    reboundTweener = DOTween.To(delegate (float q)
                    {
                        scroll.verticalNormalizedPosition = q;
                    }, roll0, this.roll1, totalTime).SetEase(Ease.Linear).SetLoops(looper).OnComplete(
                        delegate ()
                        {
                            if (this._tweenerForScrollLst[scrIndex].Contains(reboundTweener))
                            {
                                this._tweenerForScrollLst[scrIndex].Remove(reboundTweener);
                            }
                            reboundTweener = null;
                            scroll.verticalNormalizedPosition = this.down0;
                            HideWinFrameAni(scrIndex);
                            // timeDown here refers to the field, because this method declares no
                            // local of that name.
                            float showTime = timeDown;
                            _ScrollMove(scrIndex, scroll, showTime, showTime + timeRebound, onCompleted);
                        });
                    this._tweenerForScrollLst[scrIndex].Add(reboundTweener);
                });
            this._tweenerForScrollLst[scrIndex].Add(stepTweener);
        }

        /// <summary>
        /// 缓动状态
        /// </summary>
        /// <param name="scrIndex"></param>
        private void OnNewAniStatusChange(int scrIndex, Game20.UIGame20ScrollReal.ScrollStatus value)
        {
            // Only StartSlowdown and ScrollEnd change anything. The other statuses are accepted
            // and ignored.
            switch (value)
            {
                case Game20.UIGame20ScrollReal.ScrollStatus.Default:
                    break;
                case Game20.UIGame20ScrollReal.ScrollStatus.StartAccelerate:
                    break;
                case Game20.UIGame20ScrollReal.ScrollStatus.FullSpeed:
                    break;
                case Game20.UIGame20ScrollReal.ScrollStatus.StartSlowdown:
                    if (onPlaySound != null)
                    {
                        onPlaySound(SuperDragonEvent.SUPERDRAGON_REELSTOP, false);
                    }
                    // When two reels have already stopped, the reel now slowing is the last one,
                    // so the looping start sound is stopped.
                    if (_curStopScrollCount >= 2 && onStopSound != null)
                    {
                        onStopSound(SuperDragonEvent.SUPERDRAGON_REELSTART, false);
                    }
                    break;
                case Game20.UIGame20ScrollReal.ScrollStatus.ScrollEnd:
                    _enCurWhirlStatus[scrIndex] = WhirlStatus.ScrollEnd;
                    // The counter does not check which reel reported, so it relies on each reel
                    // sending ScrollEnd once per spin.
                    ++_curStopScrollCount;
                    if (_curStopScrollCount >= 3)
                    {
                        PlayWinData();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 移动展示
        /// </summary>
        /// <param name="scrIndex"></param>
        /// <param name="scroll"></param>
        /// <param name="curStepTime"></param>
        /// <param name="showTime"></param>
        /// <param name="onCompleted"></param>
        private void _ScrollMove(int scrIndex, ScrollRect scroll, float curStepTime, float showTime, TweenCallback onCompleted = null)
        {
            // Same sound handling as OnNewAniStatusChange: the stop sound plays on every reel, and
            // the loop stops once two reels are already down.
            if (onPlaySound != null)
            {
                onPlaySound(SuperDragonEvent.SUPERDRAGON_REELSTOP, false);
            }
            if (_curStopScrollCount >= 2 && curStepTime >= 0f && onStopSound != null)
            {
                onStopSound(SuperDragonEvent.SUPERDRAGON_REELSTART, false);
            }
            _enCurWhirlStatus[scrIndex] = WhirlStatus.ScrollEnd;
            scroll.verticalNormalizedPosition = down0;
            float fY = scroll.content.anchoredPosition.y;
            float endY = fY + downAxisY;
            //滚动时间
            curStepTime = showTime < timeRebound ? timeRebound - showTime : 0f;
            curStepTime = showTime <= 0f ? 0f : curStepTime;
            scroll.verticalNormalizedPosition = down1;
            Tweener stopTweener = null;
            // Eases out from down1 to the reel's end value, slowing as it arrives.
            stopTweener = DOTween.To(
                (q) => { scroll.verticalNormalizedPosition = q; },
                down1, _scrollEndValue[scrIndex], curStepTime).SetEase(Ease.OutCubic).SetLoops(1).OnComplete(
                () =>
                {
                    // Snaps to the exact end value and stores it as the start value for the next
                    // spin.
                    scroll.verticalNormalizedPosition = this._scrollEndValue[scrIndex];
                    this._scrollStartValue[scrIndex] = this._scrollEndValue[scrIndex];
                    HideWinFrameAni(scrIndex);
                    if (this._tweenerForScrollLst[scrIndex].Contains(stopTweener))
                    {
                        this._tweenerForScrollLst[scrIndex].Remove(stopTweener);
                    }
                    // This path counts stops separately from OnNewAniStatusChange; whichever path
                    // makes the count reach three starts settlement.
                    this._curStopScrollCount++;
                    if (this._curStopScrollCount >= 3)
                    {
                        this.PlayWinData();
                    }
                    if (onCompleted != null)
                    {
                        onCompleted();
                    }
                });
            this._tweenerForScrollLst[scrIndex].Add(stopTweener);
        }

        /// <summary>
        /// 玩完一次只有结算
        /// </summary>
        private void PlayWinData()
        {
            // Without win symbols nothing happens, and the reels stay at ScrollEnd.
            if (_curWinSymbol != null)
            {
                for (int i = 0; i < _enCurWhirlStatus.Length; i++)
                {
                    _enCurWhirlStatus[i] = WhirlStatus.Settlement;
                }
                if (onScrollStatusChangeEvent != null)
                {
                    onScrollStatusChangeEvent(GetOverallWhirlStatus());
                }
                if (_curWinPayLineInfo == null || _curWinPayLineInfo.Length == 0)
                {
                    // No pay lines means no animation: statuses return to None and the win event
                    // fires at once.
                    HideEndShow();
                }
                else
                {
                    if (_doThingsForWinCor != null)
                    {
                        StopCoroutine(_doThingsForWinCor);
                    }
                    _doThingsForWinCor = StartCoroutine(ShowWinAniCoroutine());
                }
            }
        }

        /// <summary>
        /// win展示协程
        /// </summary>
        /// <returns></returns>
        private IEnumerator ShowWinAniCoroutine()
        {
            // A short pause after the reels stop before the win is shown.
            yield return new WaitForSeconds(0.5f);
            if (_iCurWinType == 1)
            {
                if (onBigWinAniPlay != null)
                {
                    onBigWinAniPlay();
                }
                if (onPlaySound != null)
                {
                    onPlaySound(SuperDragonEvent.SUPERDRAGON_WINBIG, false);
                }
            }
            else if (onPlaySound != null)
            {
                onPlaySound(SuperDragonEvent.SUPERDRAGON_WIN, false);
            }
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(true);
            }
            if (m_WinRootV != null)
            {
                m_WinRootV.SetActive(true);
            }
            if (m_WinText != null)
            {
                m_WinText.text = "0";
            }
            if (m_WinTextV != null)
            {
                m_WinTextV.text = "0";
            }
            // The count-up duration minus the time spent on flicker rounds. For example, a 3 s
            // count-up less five 0.5 s rounds leaves an extra 0.5 s wait, while a count-up of 2.5
            // s or less adds no wait.
            float remainTime = 0f;
            if (m_WinText != null)
            {
                // The displayed amount is the stored total divided by the room multiplier.
                long showWin = UiTweenHelpers.DoubleToLong(_lCurTotalWin / UIGame19Root.Instance.RoomMultiplier);
                _curTweenerList.Add(UiTweenHelpers.TweenImageNumber(m_WinText, 0L, showWin, UiTweenHelpers.CountTweenDuration));
                if (m_WinTextV != null)
                {
                    _curTweenerList.Add(UiTweenHelpers.TweenImageNumber(m_WinTextV, 0L, showWin, UiTweenHelpers.CountTweenDuration));
                }
                remainTime += UiTweenHelpers.CountTweenDuration;
            }
            // Every object in rows 0 and 1 flickers, not only the winning ones.
            GameObject[][] winObjs = m_NewAniForScroll2.GetScrollObjects();
            ShowWithFlickFinish(_iCurWinType);
            for (int count = 0; count < _cubeFlickerTimes; count++)
            {
                if (winObjs != null)
                {
                    if (winObjs[0] != null)
                    {
                        for (int i = 0; i < winObjs[0].Length; i++)
                        {
                            _curTweenerList.Add(GetFlickerTween(winObjs[0][i], m_ItemFlickHideCol, m_ItemFLickShowCol));
                        }
                    }
                    if (winObjs[1] != null)
                    {
                        for (int i = 0; i < winObjs[1].Length; i++)
                        {
                            _curTweenerList.Add(GetFlickerTween(winObjs[1][i], m_ItemFlickHideCol, m_ItemFLickShowCol));
                        }
                    }
                }
                remainTime -= _cubeFlickerWaiteTime;
                yield return new WaitForSeconds(_cubeFlickerWaiteTime);
            }
            if (remainTime > 0f)
            {
                yield return new WaitForSeconds(remainTime);
            }
            // The round ends, and the win event fires here, before the panels hide. The panels
            // stay visible for one more count-up duration.
            HideEndShow();
            yield return new WaitForSeconds(UiTweenHelpers.CountTweenDuration);
            if (m_WinText != null)
            {
                m_WinText.text = "0";
            }
            if (m_WinTextV != null)
            {
                m_WinTextV.text = "0";
            }
            if (m_WinRoot != null)
            {
                m_WinRoot.SetActive(false);
            }
            if (m_WinRootV != null)
            {
                m_WinRootV.SetActive(false);
            }
            HideWithEnd();
        }

        /// <summary>
        /// 闪烁动画
        /// </summary>
        /// <param name="go"></param>
        /// <param name="hideCol"></param>
        /// <param name="showCol"></param>
        /// <returns></returns>
        private Tweener GetFlickerTween(GameObject go, Color hideCol, Color showCol)
        {
            // Returns null when the object has no Image.
            Image image = go.GetComponent<Image>();
            return CreateFlickerTween(image, hideCol, showCol);
        }

        /// <summary>
        /// 闪烁动画
        /// </summary>
        /// <param name="image"></param>
        /// <param name="hideCol"></param>
        /// <param name="showCol"></param>
        /// <returns></returns>
        private Tweener CreateFlickerTween(Image image, Color hideCol, Color showCol)
        {
            Tweener result = null;
            if (image != null)
            {
                // Only the first fade is returned. The fade back starts from its completion and
                // ends by setting the exact show colour.
                result = image.DOColor(hideCol, _cubeFlickerTime).OnComplete(() =>
                {
                    image.DOColor(showCol, _cubeFlickerTime).OnComplete(() => { image.color = showCol; }).SetDelay(_cubeFlickerTimeDelay);
                });
            }
            return result;
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        private void OnDestroy()
        {
            if (m_NewAniForScroll2 != null)
            {
                m_NewAniForScroll2.onStatusChange -= OnNewAniStatusChange;
            }
            if (m_WinSkipButton != null)
            {
                m_WinSkipButton.onClick.RemoveAllListeners();
            }
            if (m_WinSkipButtonV != null)
            {
                m_WinSkipButtonV.onClick.RemoveAllListeners();
            }
            // Only these two callbacks are cleared. The other delegate fields keep their targets.
            onScrollStatusChangeEvent = null;
            onScrollWinEvent = null;
        }

        /// <summary>
        /// 反复闪烁后显示
        /// </summary>
        /// <param name="index"></param>
        private void ShowWithFlickFinish(int index)
        {
            int lastIndex = 0;
            if (m_WinTypeRoot != null && m_WinTypeRoot.Length > index && m_WinTypeRoot[index] != null)
            {
                m_WinTypeRoot[index].transform.localScale = _cubeFickPlaySize;
                // An index equal to the child count moves the root to the end of its parent's
                // children, so the UI draws it above its siblings.
                lastIndex = m_WinTypeRoot[index].transform.parent.childCount;
                m_WinTypeRoot[index].transform.SetSiblingIndex(lastIndex);
            }
            if (m_WinTypeRootV != null && m_WinTypeRootV.Length > index && m_WinTypeRootV[index] != null)
            {
                m_WinTypeRootV[index].transform.localScale = _cubeFickPlaySize;
                lastIndex = m_WinTypeRootV[index].transform.parent.childCount;
                m_WinTypeRootV[index].transform.SetSiblingIndex(lastIndex);
            }

            if (onPlayScrollAniEvent != null)
            {
                // The win type is passed as the animation index, and the handler's bool result is
                // ignored.
                this.onPlayScrollAniEvent(index, UIGame19FrameAnimation.FrameAnimationEvent.Fire);
            }
        }

        /// <summary>
        /// 还原win类型大小并停止帧动画
        /// </summary>
        private void HideWithEnd()
        {
            // Every win-type root is restored, not just the one enlarged, so the call is harmless
            // when nothing was highlighted.
            if (m_WinTypeRoot != null)
            {
                for (int i = 0; i < m_WinTypeRoot.Length; i++)
                {
                    if (m_WinTypeRoot[i] != null)
                    {
                        m_WinTypeRoot[i].transform.localScale = _cubeFilkDefeatSize;
                    }
                }
            }
            if (m_WinTypeRootV != null)
            {
                for (int i = 0; i < m_WinTypeRootV.Length; i++)
                {
                    if (m_WinTypeRootV[i] != null)
                    {
                        m_WinTypeRootV[i].transform.localScale = _cubeFilkDefeatSize;
                    }
                }
            }
            if (onStopFrameAniEvent != null)
            {
                onStopFrameAniEvent();
            }
        }

        /// <summary>
        /// 设置symbol图片
        /// </summary>
        /// <param name="itemSource"></param>
        /// <param name="itemTarget"></param>
        /// <param name="stepMax"></param>
        /// <param name="curStep"></param>
        private int[] SetSymbol(UIGame19ScrollWhirlItem[] itemSource, UIGame19ScrollWhirlItem[] itemTarget, int stepMax, int[] curStep)
        {
            // For slots 3 to stepMax−1 a symbol from 1 to 3 is drawn: 80 of 100 draws pick a
            // symbol different from the previous one, and the rest repeat it. Each draw decrements
            // that symbol's remaining count in the copy of curStep and is retried while the count
            // is not positive, so curStep needs three entries with enough budget. Example: with
            // counts {5,5,5} and previous symbol 2, a roll of 40 picks 1 or 3; picking 3 makes the
            // count 4, and the pick is kept.
            int[] result = curStep.Clone() as int[];
            // The result has stepMax + 3 entries, and slots 0–2 stay 0.
            int[] stepResultIndex = new int[stepMax + 3];
            int rdm_1 = 0,rdmT = 0;
            int pererSymbolIndex = _rdmNum.Next(1, 4);
            for (int i = 3; i < stepMax; i++)
            {
                itemSource[i].gameObject.SetActive(true);
                do
                {
                    rdm_1 = _rdmNum.Next(0, 100);
                    if (rdm_1 < 80)
                    {
                        do
                        {
                            stepResultIndex[i] = _rdmNum.Next(1, 4);
                        } while (stepResultIndex[i] == pererSymbolIndex);
                    }
                    else
                    {
                        stepResultIndex[i] = pererSymbolIndex;
                    }
                    rdmT = --result[stepResultIndex[i] - 1];
                } while (rdmT <= 0);
                pererSymbolIndex = stepResultIndex[i];
                itemSource[i].sprite = null;
            }

            return stepResultIndex;
        }

        /// <summary>
        /// 隐藏特殊元素动画
        /// </summary>
        /// <param name="scrIndex"></param>
        /// <param name="appendCount"></param>
        private void SetSpecialScrollCount(int scrIndex, int appendCount)
        {
            try
            {
                ScrollRect cur_scroll = m_Scroll[scrIndex];
                UIGame19ScrollWhirlItem[] items = cur_scroll.content.GetComponentsInChildren<UIGame19ScrollWhirlItem>();
                // Indexes from the end: with 18 items and appendCount 1 this hides item 16. An
                // index out of range is caught and logged instead of thrown.
                items[items.Length - 3 + appendCount].HideAni();
            }
            catch (Exception error)
            {
                Debug.Log("Hide spcial count error!!!!!!!" + error.Message);
            }
        }

        /// <summary>
        /// reset scroll content
        /// </summary>
        /// <param name="itemSource"></param>
        /// <param name="stepMax"></param>
        /// <returns></returns>
        private UIGame19ScrollWhirlItem[] AddScrollContent(UIGame19ScrollWhirlItem[] itemSource, int stepMax)
        {
            // Grows the item array by cloning the first item under the same parent, resetting each
            // clone's scale and rotation and placing it at sibling index 4. If the array is
            // already large enough it is returned unchanged.
            if (stepMax > itemSource.Length)
            {
                UIGame19ScrollWhirlItem[] temp = new UIGame19ScrollWhirlItem[stepMax];
                itemSource.CopyTo(temp, 0);
                for (int i = itemSource.Length; i < stepMax; i++)
                {
                    GameObject obj = temp[0].gameObject;
                    GameObject newObj = GameObject.Instantiate(obj, obj.transform.parent);
                    newObj.transform.localScale = Vector3.one;
                    newObj.transform.rotation = Quaternion.Euler(Vector3.zero);
                    newObj.transform.SetSiblingIndex(4);
                    temp[i] = newObj.GetComponent<UIGame19ScrollWhirlItem>();
                }
                itemSource = temp.Clone() as UIGame19ScrollWhirlItem[];
            }

            return itemSource;
        }

        /// <summary>
        /// 获取假数据数量
        /// </summary>
        /// <returns></returns>
        private int GetFakeNumber()
        {
            int result = _reelMaxFakeCount;
            return result;
        }

        /// <summary>
        /// 重置轴位置
        /// </summary>
        /// <param name="scrIndex"></param>
        private void ResetScrollPosition(int scrIndex)
        {
            m_Scroll[scrIndex].verticalNormalizedPosition = _scrollStartValue[scrIndex];
        }

        /// <summary>
        /// 开始停止
        /// </summary>
        /// <param name="scrollIndex"></param>
        internal void StopScrolls(params int[] scrollIndex)
        {
            // Indices must be 0–2. A reel that is still Scrolling has its tweens killed and is
            // shifted into its stop window. A reel that has already stopped is counted directly,
            // so the three-stop threshold can still be reached.
            if (scrollIndex == null)
            {
                return;
            }
            if (_autoStopCor != null)
            {
                StopCoroutine(_autoStopCor);
            }
            _curStopScrollCount = 0;
            int stopIndex = -1;
            for (int i = 0; i < scrollIndex.Length; i++)
            {
                stopIndex = scrollIndex[i];
                if (_enCurWhirlStatus[stopIndex] == WhirlStatus.Scrolling)
                {
                    _tweenerForScrollLst[stopIndex].ForEach(q => { q.Kill(); });
                    m_NewAniForScroll2.ShiftToStopWindow(stopIndex);
                }
                else
                {
                    _curStopScrollCount++;
                }
            }
            // The auto-stop timer restarts on every call.
            _autoStopCor = StartCoroutine(AutoOpenAwardShow());
        }

        /// <summary>
        /// 自动停止协程
        /// </summary>
        /// <returns></returns>
        private IEnumerator AutoOpenAwardShow()
        {
            // After the delay, asks the root to hold only the first reel that is still scrolling.
            // The root is not called when no reel is still scrolling.
            yield return new WaitForSeconds(_eachScrollStopClipTime);
            for (int i = 0; i < 3; i++)
            {
                if (_enCurWhirlStatus[i] == WhirlStatus.Scrolling)
                {
                    UIGame19Root.Instance.SendHoldReel(i, false);
                    break;
                }
            }
            _autoStopCor = null;
        }

        private void HideScroll(int scrIndex)
        {
        }

        /// <summary>
        /// 停止所有效果
        /// </summary>
        internal void StopAllEffects()
        {
            if (onStopSound != null)
            {
                onStopSound(SuperDragonEvent.SUPERDRAGON_REELSTART, false);
                onStopSound(SuperDragonEvent.SUPERDRAGON_REELSTOP, false);
                onStopSound(SuperDragonEvent.SUPERDRAGON_WIN, false);
                onStopSound(SuperDragonEvent.SUPERDRAGON_WINBIG, false);
                onStopSound(SuperDragonEvent.SUPERDRAGON_COINFLY, false);
            }
            if (_tweenerForScrollLst != null)
            {
                for (int i = 0; i < _tweenerForScrollLst.Length; i++)
                {
                    _tweenerForScrollLst[i].ForEach(q => { q.Kill(); });
                }
            }
            if (_autoStopCor != null)
            {
                StopCoroutine(_autoStopCor);
            }
            if (_doThingsForWinCor != null)
            {
                StopCoroutine(_doThingsForWinCor);
            }
            // _curTweenerList is created in InitializeScrollStateAlt, so this method must not run
            // before initialisation.
            _curTweenerList.ForEach(q => { q.Kill(); });
            _curTweenerList.Clear();
            if (onBigWinAniStop != null)
            {
                onBigWinAniStop();
            }
            // Also kills any DOTween tween whose id equals this GameObject's name.
            DOTween.Kill(this.gameObject.name);

            HideWithEnd();
        }

        /// <summary>
        /// win展示跳过
        /// </summary>
        private void OnWinSkipClickEvent()
        {
            // StopAndResetAll resets the positions and hides the win display. HideEndShow then
            // clears the statuses and raises the win event, unless the round has already ended.
            bool roundActive = GetOverallWhirlStatus() != WhirlStatus.None;
            StopAndResetAll();
            // If the win coroutine had already reached its own HideEndShow, the status is None and
            // no second win event fires. Otherwise the coroutine has just been stopped, and this
            // call is the only one for the round.
            if (roundActive)
            {
                HideEndShow();
            }
        }

        private void HideWinFrameAni(int scrIndex)
        {
        }

        /// <summary>
        /// 最终显示字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal string FormatOverText(string value)
        {
            string result = string.Empty;

            return result;
        }

        /// <summary>
        /// win金额展示
        /// </summary>
        /// <param name="symbolWin"></param>
        /// <param name="multiple"></param>
        /// <param name="count"></param>
        internal void ShowWinAmount(long symbolWin, int multiple, int count)
        {
            // Example: symbolWin 50, multiple 2 and count 3 fill the three-value text with 50, 2
            // and 3 and give a total of 300. A multiple of 0 or less uses the two-value text and
            // symbolWin × count.
            count = Mathf.Clamp(count, 0, 10);
            string result = string.Empty;
            long totalWin = 0L;
            if (multiple <= 0)
            {
                result = string.Format(_whrilingSymbolTwoText, symbolWin.ToString(), count.ToString());
                totalWin = symbolWin * count;
            }
            else
            {
                result = string.Format(_whrilingSymbolThreeText, symbolWin.ToString(), multiple.ToString(), count.ToString());
                totalWin = symbolWin * count * multiple;
            }
        }

        /// <summary>
        /// new scroll replace old scroll -reset data
        /// </summary>
        /// <param name="scrIndex"></param>
        /// <param name="scroll"></param>
        private void NewAniReSetScrollData(int scrIndex, ScrollRect scroll,
            Sprite sprite_1 = null, Sprite sprite_2 = null, Sprite sprite_3 = null, bool isVisible = false)
        {
            int i = 0;
            try
            {
                // Sprites go to the first three items found under the content. With fewer than
                // three items, the error is caught and logged with the scroll's name.
                UIGame19ScrollWhirlItem[] stepCur = scroll.content.GetComponentsInChildren<UIGame19ScrollWhirlItem>();
                scroll.verticalNormalizedPosition = _scrollStartValue[scrIndex];

                stepCur[0].sprite = sprite_1;
                stepCur[1].sprite = sprite_2;
                stepCur[2].sprite = sprite_3;
            }
            catch (Exception e)
            {
                Debug.Log(PlayerPrefKeys.ColorizeText(4, string.Concat(new object[] { e.Message, " ", i, " ", scroll.name })));
            }
        }

        /// <summary>
        /// 设置中奖item的大小
        /// </summary>
        private void ChangeScrollItemSize(ScrollRect scr, int index, Vector2 vector)
        {
            if (scr == null || index >= scr.content.childCount)
            {
                return;
            }
            // Counts from the end: with 10 children, index 2 scales the first child of child 7.
            int lastIndex = scr.content.childCount - index - 1;
            scr.content.GetChild(lastIndex).GetChild(0).localScale = vector;
        }
    }
}
