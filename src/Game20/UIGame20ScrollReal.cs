/*
 * Runs a three-reel slot display in Unity. Each reel walks a strip of symbol codes, where 1 to 4
 * pick a sprite set and 0 shows nothing, and draws three visible slots by giving each slot an
 * animation frame. InitializeState must run first to allocate the per-reel arrays and seed the
 * strips. SetWinData must supply the target symbols before BeginStopAtTime, which refills each
 * strip with random symbols that end in those targets and starts the reels. Update then steps each
 * playing reel on a curve-shaped timer and reports phase changes through onStatusChange, until
 * _ScrollEnd rests the reel on the win symbols.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    internal sealed class UIGame20ScrollReal : MonoBehaviour
    {
        /// <summary>
        /// 可複用於其他 Image 的 Sprite
        /// </summary>
        [Header("Resource")]
        [SerializeField]
        private Sprite[] m_DragonSptGold;
        /// <summary>
        /// Each set covers one symbol's frames across the whole three-slot column. Only the blue
        /// set's length decides the frames-per-cell interval, so in a shorter set the frames past
        /// its end come back as null and are hidden.
        /// </summary>
        [SerializeField]
        private Sprite[] m_DragonSptBlue;
        [SerializeField]
        private Sprite[] m_DragonSptGray;
        [SerializeField]
        private Sprite[] m_DragonSptRed;

        /// <summary>
        /// Images are grouped three per reel, with reel r using indices 3r to 3r+2 in both arrays,
        /// so each array needs at least nine entries.
        /// </summary>
        [Header("Target")]
        [Tooltip("index bot to up")]
        [SerializeField]
        private Image[] m_ScrollImg;
        [SerializeField]
        private Image[] m_ScrollImgV;

        /// <summary>
        /// 狀態切換，參數1.scroll 的 index 值 / 參數2.狀態值 /
        /// </summary>
        internal Action<int, ScrollStatus> onStatusChange;
        /// <summary>
        /// Holds the last phase reported for each reel, so an event fires only when the phase
        /// actually changes.
        /// </summary>
        private ScrollStatus[] _curRealStatus;

        [Header("Config")]
        [Tooltip("It can't more than 45")]
        [SerializeField]
        private int       m_TotalFakeCount      =  45;
        [SerializeField]
        private int       m_PerScrollImgCount   =  3; // 畫面顯示的圖片數，只接受:3
        /// <summary>
        /// Divisor in BeginStopAtTime, so a fly time of 10 or more maps to the full strip count.
        /// </summary>
        private float     m_TotalWhrilTime      =  10;
        [SerializeField]
        private float[]   m_EachWhirlTime       =  new float[] { 16.0f, 16.0f, 16.0f };// 滾輪累積的總時間
        [SerializeField]
        private float[]   m_EachWhrilInterval   =  new float[] { 0.1f, 0.1f, 0.1f };
        /// <summary>
        /// Sets the most frames a reel advances per step; the count shrinks as the curve value
        /// rises.
        /// </summary>
        [SerializeField]
        private int[]     m_EachWhrilFPS        =  new int[]   { 3, 3, 3};
        /// <summary>
        /// The input is progress, the current cell divided by the stop cell. The output picks the
        /// phase, the step size and the delay. With the default constant 1, no phase band matches,
        /// and fps 3 gives 3 - 3 = 0, which is raised to 1 frame per step every 0.1 s.
        /// </summary>
        [SerializeField]
        private AnimationCurve m_ScrollTimeClipAC = new AnimationCurve(new Keyframe(0, 1.0f), new Keyframe(1, 1));
        /// <summary>
        /// Phase bands on the curve value: (0, 0.085] is accelerate, (0.085, 0.85] is full speed,
        /// and (0.85, 1.0) is slowdown.
        /// </summary>
        private float     _AC_START_ACCELE_VALUE_ =  0.085f;
        private float     _AC_START_SLOW_VALUE_   =  0.85f;
        private float     _AC_STOP_VALUE_         =  1.0f;
        private float     _curCurveValue;
        private float     _AC_DEFAULT_VALUE_      =  0.0f;
        /// <summary>
        /// Time after which the next step runs for each reel; it is set to -1 once the reel stops.
        /// </summary>
        public  float[]   _curScrollTime;

        private int       _totalScrollCount       =  3;           // 滾輪數量
        /// <summary>
        /// Each row belongs to a reel, and entry k is for symbol k+1. Only whether an entry is
        /// above zero is checked.
        /// </summary>
        private int[][]   _SYMBOL_IN_CONFIG_      =  new int [][]
        {
            new int[]{7, 13, 23,  3},       //  第一軸可抽出現的圖案
            new int[]{6, 14, 22,  4},       //  第二軸
            new int[]{8, 15, 20,  2},       //  第三軸
        };
        /// <summary>
        /// Cell where each reel stops, which is the strip length minus 3 and the start of the win
        /// window.
        /// </summary>
        private int[]     _scrollStopDataIndex;
        /// <summary>
        /// Frame offset at rest: 0, or half a cell when the middle win symbol is 0.
        /// </summary>
        private int[]     _scrollStopFrameIndex;
        private int[][]   _curShowDataScroll;
        private int[][]   _curWinDataScroll;
        private int[][]   _fakeDataScroll;
        /// <summary>
        /// Cell index of each visible slot; slot i is normally slot 0 plus i, wrapped around the
        /// strip.
        /// </summary>
        private int[][]   _curDataIndex;
        /// <summary>
        /// Frame of each visible slot, equal to slot 0's frame plus interval times i.
        /// </summary>
        private int[][]   _curFrameIndex;
        /// <summary>
        /// Frames per cell, equal to the blue sprite count divided by 3. For example, 30 sprites
        /// give 10.
        /// </summary>
        private int       _dragonIndexInterval;

        private bool[]    _isPlaying;
        /// <summary>
        /// Seeded from the first four bytes of a new GUID.
        /// </summary>
        private System.Random _rdmNum;
        private int       tempFps;

        #region 狀態

        internal enum ScrollStatus
        {
            Default = 0,
            StartAccelerate,
            FullSpeed,
            StartSlowdown,
            ScrollEnd,
        }

        #endregion

        internal void BeginStopAtTime(float flyTime)
        {
            // The fraction of the fly time chooses the starting cell. For example, a flyTime of 5
            // gives floor(0.5 * 45) = 22, so the reel runs 20 cells before stopping at 42. A
            // flyTime of 10 gives 45, which _Clamp wraps back to cell 0.
            int num = Mathf.FloorToInt(Mathf.Clamp01((flyTime) / m_TotalWhrilTime) * m_TotalFakeCount);
            _RandomFakeDataScroll();
            int lastIndex = 0;
            for (int i = 0; i < _totalScrollCount; i++)
            {
                // Uses the stop frame left over from the previous spin as the frame offset until
                // the stop frame is reset below.
                _UpdateScroll(i, num);
                _curScrollTime[i] = Time.time;
                _scrollStopDataIndex[i] = _fakeDataScroll[i].Length - m_PerScrollImgCount;
                // Cell 43 is the middle of the win window, which holds win[1].
                lastIndex = _fakeDataScroll[i].Length - 2;
                if (_fakeDataScroll[i][lastIndex] == 0)
                {
                    // An empty middle symbol is filled with the one below it and the reel stops
                    // half a cell off. For example, with an interval of 10 the stop frame is 5.
                    // The rest data gets the same copy, so _ScrollEnd shows it too.
                    _fakeDataScroll[i][lastIndex] = _fakeDataScroll[i][lastIndex - 1];
                    _scrollStopFrameIndex[i] = (_dragonIndexInterval / 2);
                    _curWinDataScroll[i][1] = _curWinDataScroll[i][0];
                }
                else {
                    _scrollStopFrameIndex[i] = 0;
                }
                _isPlaying[i] = true;
            }
        }

        private void _ResetScroll(int scrollIndex)
        {
            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                // Puts the reel back at strip cells 0 to 2, which _RandomFakeDataScroll fills with
                // the symbols last shown.
                _curDataIndex[scrollIndex][i] = _Clamp(i, 0, _fakeDataScroll[scrollIndex].Length);
                _curFrameIndex[scrollIndex][i] = _scrollStopFrameIndex[scrollIndex] + _dragonIndexInterval * i;
            }

            _UpdateImage(scrollIndex);
            _curRealStatus[scrollIndex] = ScrollStatus.Default;
            if (onStatusChange != null)
            {
                onStatusChange(scrollIndex, _curRealStatus[scrollIndex]);
            }
        }

        private void _UpdateScroll(int scrollIndex, int tIndex)
        {
            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                _curDataIndex[scrollIndex][i] = _Clamp(tIndex + i, 0, _fakeDataScroll[scrollIndex].Length);
                _curFrameIndex[scrollIndex][i] = _scrollStopFrameIndex[scrollIndex] + _dragonIndexInterval * i;
            }

            _UpdateImage(scrollIndex);
        }

        private void Update()
        {
            if (_isPlaying != null)
            {
                for (int i = 0; i < _totalScrollCount; i++)
                {
                    // The strict comparison means a reel started in this frame waits until a later
                    // frame before its first step.
                    if (_isPlaying[i] && _curScrollTime[i] < Time.time)
                    {
                        _curCurveValue = m_ScrollTimeClipAC.Evaluate(_curDataIndex[i][0] / ((float)_scrollStopDataIndex[i]));
                        if (_AC_DEFAULT_VALUE_ < _curCurveValue && _curCurveValue <= _AC_START_ACCELE_VALUE_)
                        {
                            if (_curRealStatus[i] != ScrollStatus.StartAccelerate)
                            {
                                _curRealStatus[i] = ScrollStatus.StartAccelerate;
                                if (onStatusChange != null)
                                {
                                    onStatusChange(i, _curRealStatus[i]);
                                }
                            }
                        }
                        else if (_AC_START_ACCELE_VALUE_ < _curCurveValue && _curCurveValue <= _AC_START_SLOW_VALUE_)
                        {
                            if (_curRealStatus[i] != ScrollStatus.FullSpeed)
                            {
                                _curRealStatus[i] = ScrollStatus.FullSpeed;
                                if (onStatusChange != null)
                                {
                                    onStatusChange(i, _curRealStatus[i]);
                                }
                            }
                        }
                        else if (_AC_START_SLOW_VALUE_ < _curCurveValue && _curCurveValue < _AC_STOP_VALUE_)
                        {
                            if (_curRealStatus[i] != ScrollStatus.StartSlowdown)
                            {
                                _curRealStatus[i] = ScrollStatus.StartSlowdown;
                                if (onStatusChange != null)
                                {
                                    onStatusChange(i, _curRealStatus[i]);
                                }
                            }
                        }

                        // The step size shrinks as the curve value rises. With fps 3, a value of
                        // 0.2 gives 3, 0.5 gives 2, and 0.9 gives 1. A value of 1 or more gives 0
                        // or less, so it is raised to 1.
                        tempFps = m_EachWhrilFPS[i] - (int)(_curCurveValue * m_EachWhrilFPS[i]);
                        tempFps = tempFps > 0 ? tempFps : 1;
                        _AddScrollIndex(i, tempFps);

                        // The delay grows with the curve value. For example, 0.5 with an interval
                        // of 0.1 waits 0.05 s, and a value of 0 steps again on the very next
                        // frame.
                        _curScrollTime[i] = Time.time + _curCurveValue * m_EachWhrilInterval[i];
                        // With a stop frame of 0 this ends as soon as slot 0 reaches the stop
                        // cell. A half-cell stop also waits for the frame to reach that offset.
                        if (_curDataIndex[i][0] >= _scrollStopDataIndex[i] && _curFrameIndex[i][0] >= _scrollStopFrameIndex[i])
                        {
                            _ScrollEnd(i);
                            _isPlaying[i] = false;
                            _curScrollTime[i] = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Carries frames into cells. For example, with an interval of 10, frame 8 plus 3 gives 11,
        /// so the frame becomes 1 and the cell moves on by one, wrapping at the strip end. The
        /// other slots are then rebuilt from slot 0.
        /// </summary>
        private void _AddScrollIndex(int scrollIndex, int add = 1)
        {
            int arrayIndex = 0;
            int frameIndex = 0;

            arrayIndex = _curDataIndex[scrollIndex][0];
            frameIndex = _curFrameIndex[scrollIndex][0];

            frameIndex += add;
            if (frameIndex >= _dragonIndexInterval)
            {
                frameIndex -= _dragonIndexInterval;
                if (++arrayIndex >= _fakeDataScroll[scrollIndex].Length)
                {
                    arrayIndex -= _fakeDataScroll[scrollIndex].Length;
                }
            }

            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                _curDataIndex[scrollIndex][i] = _Clamp(arrayIndex + i, 0, _fakeDataScroll[scrollIndex].Length);
                _curFrameIndex[scrollIndex][i] = frameIndex + _dragonIndexInterval * i;
            }

            _UpdateImage(scrollIndex);
        }

        private void _RandomFakeDataScroll()
        {
            int tempCount = m_TotalFakeCount - m_PerScrollImgCount;
            int tempPreValue = -1;
            int tempRdm = -1;
            int[] tempSymbolConfig = null;

            for (int i = 0; i < _totalScrollCount; i++)
            {
                // The config is cloned, but nothing changes it here, so only whether an entry is
                // above zero matters.
                tempSymbolConfig = _SYMBOL_IN_CONFIG_[i].Clone() as int[];
                // Begins from the top symbol now showing, so the first filler cell continues on
                // from the visible column.
                tempPreValue = _curShowDataScroll[i][m_PerScrollImgCount - 1];

                for (int j = 3; j < tempCount; j++)
                {
                    do
                    {
                        // Next(0, 101) gives values 0 to 100, so 80 of the 101 values pick a new
                        // symbol that differs from the previous one. The rest repeat the previous
                        // symbol and make a run.
                        tempRdm = _rdmNum.Next(0, 101);
                        if (tempRdm < 80)
                        {
                            do
                            {
                                _fakeDataScroll[i][j] = (_rdmNum.Next(1, 5));
                            } while (_fakeDataScroll[i][j] == tempPreValue);
                        }
                        else {
                            _fakeDataScroll[i][j] = tempPreValue;
                        }
                    } while (tempSymbolConfig[_fakeDataScroll[i][j] - 1] <= 0);

                    tempPreValue = _fakeDataScroll[i][j];
                }

                // Writing the current symbols at the start and the win symbols at the end makes a
                // spin begin where the last one rested and land exactly on the targets.
                Array.ConstrainedCopy(_curShowDataScroll[i], 0, _fakeDataScroll[i], 0, m_PerScrollImgCount);
                Array.ConstrainedCopy(_curWinDataScroll[i], 0, _fakeDataScroll[i], tempCount, m_PerScrollImgCount);
            }
        }

        private Tuple<Sprite, int> _GetShowSpriteAndRangeByIndex(int type, int dragonIndex)
        {
            Sprite[] tempDragonSpt = null;
            switch (type)
            {
                case 1:
                    tempDragonSpt = m_DragonSptBlue;
                    break;
                case 2:
                    tempDragonSpt = m_DragonSptGray;
                    break;
                case 3:
                    tempDragonSpt = m_DragonSptRed;
                    break;
                case 4:
                    tempDragonSpt = m_DragonSptGold;
                    break;
                case 0:
                default:
                    tempDragonSpt = null;
                    break;
            }

            if ((tempDragonSpt != null) && (0 <= dragonIndex && dragonIndex < tempDragonSpt.Length))
            {
                // The second item is the set's length. A code outside 1 to 4, or a frame out of
                // range, gives (null, 0), which _UpdateImage turns into a hidden image.
                return new Tuple<Sprite, int>(tempDragonSpt[dragonIndex], tempDragonSpt.Length);
            }

            return new Tuple<Sprite, int>(null, 0);
        }

        internal void InitializeState()
        {
            _isPlaying = new bool[_totalScrollCount];
            _curScrollTime = new float[_totalScrollCount];
            _scrollStopDataIndex = new int[_totalScrollCount];
            _scrollStopFrameIndex = new int[_totalScrollCount];
            _curShowDataScroll = new int[_totalScrollCount][];
            _curWinDataScroll = new int[_totalScrollCount][];
            _fakeDataScroll = new int[_totalScrollCount][];
            _curDataIndex = new int[_totalScrollCount][];
            _curFrameIndex = new int[_totalScrollCount][];
            _curRealStatus = new ScrollStatus[_totalScrollCount];
            for (int i = 0; i < _totalScrollCount; i++)
            {
                _curDataIndex[i] = new int[m_PerScrollImgCount];
                _curFrameIndex[i] = new int[m_PerScrollImgCount];
                _isPlaying[i] = false;
                _curRealStatus[i] = ScrollStatus.Default;
            }
            _rdmNum = new System.Random(BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0));
            // Frames per cell come from the blue set alone, and it must be assigned before this
            // runs.
            _dragonIndexInterval = m_DragonSptBlue.Length / m_PerScrollImgCount;
            _InitFakeDataScroll();
            for (int j = 0; j < _totalScrollCount; j++)
            {
                _ResetScroll(j);
            }
        }

        internal GameObject[][] GetScrollObjects()
        {
            // Picks images 1, 4 and 7, the middle slot of each reel, from both image arrays.
            GameObject[][] ret = new GameObject[][]{
                new GameObject[]{ m_ScrollImg[1].gameObject, m_ScrollImg[4].gameObject, m_ScrollImg[7].gameObject},
                new GameObject[]{ m_ScrollImgV[1].gameObject, m_ScrollImgV[4].gameObject, m_ScrollImgV[7].gameObject}
            };

            return ret;
        }

        internal void SetWinData(int[][] winDataIndex)
        {
            // This keeps the caller's arrays and reverses them in place, so the caller sees them
            // reversed, and a second call with the same arrays flips them back.
            _curWinDataScroll = winDataIndex;
            for (int i = 0; i < _curWinDataScroll.Length; i++)
            {
                Array.Reverse(_curWinDataScroll[i]);
            }
        }

        /// <summary>
        /// 隱藏 scroll 中所有圖片
        /// </summary>
        /// <param name="scrollIndex"></param>
        private void _HideScrollImg(int scrollIndex)
        {
            if (scrollIndex < 0 || m_ScrollImg.Length <= scrollIndex) { return; }

            int imgIndex = 0;
            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                imgIndex = i + _totalScrollCount * scrollIndex;
                if (m_ScrollImg != null && m_ScrollImg[imgIndex] != null)
                {
                    m_ScrollImg[imgIndex].enabled = false;
                }
                if (m_ScrollImgV != null && m_ScrollImgV[imgIndex] != null)
                {
                    m_ScrollImgV[imgIndex].enabled = false;
                }
            }
        }

        internal void ShiftToStopWindow(int index)
        {
            if (index < 0 || _totalScrollCount <= index) { return; }
            if (!_isPlaying[index]) { return; }
            int curIndex = _curDataIndex[index][0];
            // Three cells before the stop cell, so the reel still makes a short final run into the
            // win window.
            int endTag = _scrollStopDataIndex[index] - 3;
            if (curIndex < endTag)
            {
                // Copies the visible symbols forward and jumps to the copy, so the column looks
                // unchanged while most of the remaining strip is skipped. Only slot 0 moves here;
                // the next _AddScrollIndex rebuilds the other slots from it.
                _fakeDataScroll[index][endTag] = _fakeDataScroll[index][curIndex];
                _fakeDataScroll[index][endTag + 1] = _fakeDataScroll[index][curIndex + 1];
                _fakeDataScroll[index][endTag + 2] = _fakeDataScroll[index][curIndex + 2];
                _curDataIndex[index][0] = _Clamp(endTag, 0, _fakeDataScroll[index].Length);
            }
        }

        private void _InitFakeDataScroll()
        {
            for (int i = 0; i < _totalScrollCount; i++)
            {
                _fakeDataScroll[i] = new int[m_TotalFakeCount];
                _curShowDataScroll[i] = new int[m_PerScrollImgCount];
                for (int j = 0; j < m_PerScrollImgCount; j++)
                {
                    // Random symbols 1 to 4 fill only the first three cells, which are the cells
                    // shown at reset.
                    _fakeDataScroll[i][j] = _rdmNum.Next(1, 5);
                    _curShowDataScroll[i][j] = _fakeDataScroll[i][j];
                }
            }
        }

        private void _UpdateImage(int scrollIndex)
        {
            // Hides the images first, so any slot left unset when an exception is caught stays
            // hidden.
            _HideScrollImg(scrollIndex);
            try
            {
                int[] dataScroll = null;
                int arrayIndex = 0;
                int frameIndex = 0;

                dataScroll = _fakeDataScroll[scrollIndex];
                for (int j = 0; j < m_PerScrollImgCount; j++)
                {
                    arrayIndex = _curDataIndex[scrollIndex][j];
                    // Slot j takes the frame of slot 2 - j. For example, with a base frame f and
                    // an interval d, slot 0 shows frame f + 2d and slot 2 shows frame f.
                    frameIndex = _curFrameIndex[scrollIndex][m_PerScrollImgCount - 1 - j];
                    Tuple<Sprite, int> showSpriteAndRange = _GetShowSpriteAndRangeByIndex(dataScroll[arrayIndex], frameIndex);
                    m_ScrollImg[j + _totalScrollCount * scrollIndex].sprite = showSpriteAndRange.Item1;
                    m_ScrollImg[j + _totalScrollCount * scrollIndex].enabled = showSpriteAndRange.Item1 != null;
                    m_ScrollImgV[j + _totalScrollCount * scrollIndex].sprite = showSpriteAndRange.Item1;
                    m_ScrollImgV[j + _totalScrollCount * scrollIndex].enabled = showSpriteAndRange.Item1 != null;
                }
            }
            catch (Exception e)
            {
                Debug.Log("Error : " + e.Message);
                _HideScrollImg(scrollIndex);
            }
        }

        /// <summary>
        /// Wraps a value once instead of clamping it. With a max of 45, 46 becomes 1 and -1 becomes
        /// 44. Values more than one period outside the range stay out of range.
        /// </summary>
        private int _Clamp(int i, int min, int max)
        {
            if (i < min)
            {
                i = max - (min - i);
            }
            else if (i >= max)
            {
                i = i - max + min;
            }

            return i;
        }

        private void _ScrollEnd(int scrollIndex)
        {
            // Makes the win symbols the new resting column and writes them into cells 0 to 2,
            // where the reset indexes below point, so the display does not jump from cell 42 back
            // to 0.
            _curShowDataScroll[scrollIndex] = _curWinDataScroll[scrollIndex].Clone() as int[];
            Array.ConstrainedCopy(_curShowDataScroll[scrollIndex], 0, _fakeDataScroll[scrollIndex], 0, m_PerScrollImgCount);
            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                _curDataIndex[scrollIndex][i] = _Clamp(i, 0, _fakeDataScroll[scrollIndex].Length);
                _curFrameIndex[scrollIndex][i] = _scrollStopFrameIndex[scrollIndex] + _dragonIndexInterval * i;
            }
            _UpdateImage(scrollIndex);
            _curRealStatus[scrollIndex] = ScrollStatus.ScrollEnd;
            if (onStatusChange != null)
            {
                onStatusChange(scrollIndex, _curRealStatus[scrollIndex]);
            }
            Debug.Log("stop time " + Time.time);
        }
    }
}
