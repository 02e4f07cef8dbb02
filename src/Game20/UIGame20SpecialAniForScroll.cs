/*
 * Drives a frame-based dragon animation on three scroll reels. It reads each ScrollRect's vertical
 * normalized position every frame and swaps the sprites and horizontal scale on a fixed grid of
 * images. Each reel keeps a type strip whose first three entries hold the currently shown types
 * and whose last three hold the winning types, so scrolling from one end to the other moves
 * between them. Init must run first: it allocates the caches that Update checks, builds the strips
 * and draws the starting state. SetWinDragonTypes then shifts the previous win into the shown slot
 * and installs the new win, while the per-reel setters replace single rows.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    /// <summary>
    /// 三条滚动轴的特殊动画播放器
    /// </summary>
    internal sealed class UIGame20SpecialAniForScroll : MonoBehaviour
    {
        /// <summary>
        /// Integer codes stored in the type strips; codes outside 0-4 are treated like Gold when
        /// frames are picked.
        /// </summary>
        internal enum DragonType
        {
            Gold = 0,
            Blue = 1,
            Gray = 2,
            Red = 3,

            DragonEnd = 4,
        }

        /// <summary>
        /// Frame sequences per dragon type; the frame chosen within a sequence follows the scroll's
        /// progress through one item.
        /// </summary>
        [SerializeField] private Sprite[] m_DragonSptGold;
        [SerializeField] private Sprite[] m_DragonSptBlue;
        [SerializeField] private Sprite[] m_DragonSptGray;
        [SerializeField] private Sprite[] m_DragonSptRed;

        [SerializeField] private ScrollRect[] m_ScrollTarget;
        /// <summary>
        /// Flattened grid: reel r uses entries r*m_PerScrollImgCount up to
        /// r*m_PerScrollImgCount+m_PerScrollImgCount-1, and m_ScrollImgV receives the same sprite
        /// and scale as m_ScrollImg.
        /// </summary>
        [SerializeField] private Image[] m_ScrollImg;
        [SerializeField] private Image[] m_ScrollImgV;

        [SerializeField] private int m_FPS = 60;
        [SerializeField] private int m_PerScrollImgCount = 3;

        /// <summary>
        /// Sampled at the chosen frame's fraction of its sequence to give each image's x scale;
        /// curve 1 is used for reel 1, curve 2 for the other reels.
        /// </summary>
        [SerializeField] private AnimationCurve m_ScaleCurver1 = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
        [SerializeField] private AnimationCurve m_ScaleCurver2 = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));

        //每个滚轴有多少列的图片
        private int[] _scrollChildCountCache;

        //每个滚轴的当前位置0-1
        private float[] _curScrollPositionValueCache;

        //每个滚轴的单个图片的滑动距离(归一化形式)
        private float[] _scrollPerItemOffset;

        // 当前显示图标类型
        private int[][] _scrollCurShowDragonTypeData;

        // 假数据
        private int[][] _scrollFakeDragonTypeData;

        // 中奖数据
        private int[][] _scrollWinDragonTypeData;

        /// <summary>
        /// Each row of the data needs at least three type codes, since the strip builder copies
        /// three entries from it; the outer array is stored by reference.
        /// </summary>
        internal void Init(int[][] __dragonTypeData)
        {
            Debug.Log("------" + this.gameObject.name);

            _scrollChildCountCache = new int[m_PerScrollImgCount];
            _curScrollPositionValueCache = new float[m_PerScrollImgCount];
            _scrollPerItemOffset = new float[m_PerScrollImgCount];
            _scrollCurShowDragonTypeData = new int[3][];
            _scrollFakeDragonTypeData = new int[3][];

            ValidateInitData(__dragonTypeData);

            _scrollCurShowDragonTypeData = __dragonTypeData;

            //初始化数据状态
            for (int i = 0; i < 3; i++)
            {
                // With the same row at both ends of the strip, the reel shows the same types
                // wherever it is scrolled until win data is set.
                __SetFakeDragonData(i, _scrollCurShowDragonTypeData[i], _scrollCurShowDragonTypeData[i]);
                // Draws right away because Update only redraws when the position changes.
                __ApplyScrollValue(i, m_ScrollTarget[i].normalizedPosition);
            }
        }


        public int[] m_FakeFake0;
        public int[] m_FakeFake1;
        public int[] m_FakeFake2;

        public float m_CurIndex;
        public float m_CurClip;

        internal void ValidateInitData(int[][] __dragonTypeData)
        {
            if (__dragonTypeData == null)
            {
                return;
            }

        }

        /// <summary>
        /// Null rows are ignored. The images are not redrawn here, so the new types appear only on
        /// the next change in scroll position.
        /// </summary>
        internal void ApplyShowDragonTypeAt(int __scrollIndex, int[] __type04)
        {
            if (__type04 == null) return;
            _scrollCurShowDragonTypeData[__scrollIndex] = __type04;
            __SetFakeDragonData(__scrollIndex, _scrollCurShowDragonTypeData[__scrollIndex], _scrollCurShowDragonTypeData[__scrollIndex]);
        }


        /// <summary>
        /// Until Init allocates the position cache, each of these calls returns without doing any
        /// work.
        /// </summary>
        private void Update()
        {
            __ProcessScrollValue(0, m_ScrollTarget[0].normalizedPosition);
            __ProcessScrollValue(1, m_ScrollTarget[1].normalizedPosition);
            __ProcessScrollValue(2, m_ScrollTarget[2].normalizedPosition);
        }

        internal void SetWinDragonTypes(int[][] __win4Scroll)
        {

            if (_scrollWinDragonTypeData != null)
            {
                // The previous win becomes the shown set, so the strip now runs from the last
                // result to the new one; Clone copies only the outer array, so the rows are
                // shared.
                _scrollCurShowDragonTypeData = _scrollWinDragonTypeData.Clone() as int[][];
            }
            _scrollWinDragonTypeData = __win4Scroll;
            for (int i = 0; i < 3; i++)
            {
                __SetFakeDragonData(i, _scrollCurShowDragonTypeData[i], _scrollWinDragonTypeData[i]);
            }
        }


        internal void SetFakeDragonType(int __scrollIndex, int[] __type04)
        {
            // The given array becomes the strip itself when it has six or more entries; its first
            // and last three entries are then overwritten, leaving only the middle as filler,
            // while a shorter array is replaced by a new six-entry strip. This reads the win data,
            // so SetWinDragonTypes must have run first.
            _scrollFakeDragonTypeData[__scrollIndex] = __type04;

            __SetFakeDragonData(__scrollIndex, _scrollCurShowDragonTypeData[__scrollIndex], _scrollWinDragonTypeData[__scrollIndex]);
        }

        private Tuple<Sprite[], float[]> __ProcessOneScrollValue(int __scrollIndex, float __scrollValue)
        {
            Sprite[] __targetSpts = new Sprite[m_PerScrollImgCount];
            // Fraction of the way through the current item. Example: 4 children give an offset of
            // 0.25; a position of 0.6 leaves a remainder of 0.1, so clip is 0.4.
            float clip = Mathf.Clamp01((__scrollValue % _scrollPerItemOffset[__scrollIndex]) / _scrollPerItemOffset[__scrollIndex]);

            Sprite[][] sptsArr = __GetSpriteAndValueArray(__scrollIndex, __scrollValue);

            AnimationCurve targetCurve = __GetCurver(__scrollIndex);

            // Images are spaced a 1/m_PerScrollImgCount share of the sequence apart, so adjacent
            // images show staggered frames.
            int oneBoxStep = sptsArr[0].Length / m_PerScrollImgCount;


            int startIndex = (int)(sptsArr[0].Length * clip);
            int[] curIndex = new int[m_PerScrollImgCount];
            curIndex[0] = startIndex;

            __targetSpts[0] = sptsArr[0][startIndex];

            for (int i = 1; i < m_PerScrollImgCount; i++)
            {
                startIndex += (oneBoxStep);
                // Wraps once. Example: with 30 frames and a clip of 0.4, the first image starts at
                // frame 12, the second at 22, and 32 wraps to 2 for the third.
                startIndex = startIndex >= sptsArr[i].Length ? startIndex - sptsArr[i].Length : startIndex;

                curIndex[i] = startIndex;

                __targetSpts[i] = sptsArr[i][startIndex];
            }

            float[] targetScaleValue = new float[m_PerScrollImgCount];

            for (int i = 0; i < m_PerScrollImgCount; i++)
            {
                targetScaleValue[i] = targetCurve.Evaluate((curIndex[i] / (float)sptsArr[i].Length));
            }

            return new Tuple<Sprite[], float[]>(__targetSpts, targetScaleValue);
        }

        internal GameObject[][] GetScrollImageObjects()
        {
            // Picks the middle image of each reel (indices 1, 4 and 7), which assumes three reels
            // of three images.
            GameObject[][] array = new GameObject[2][]
            {
                new GameObject[]
                {
                    this.m_ScrollImg[1].gameObject
                    , this.m_ScrollImg[4].gameObject
                    , this.m_ScrollImg[7].gameObject,
                }
                , new GameObject[]
                {
                    this.m_ScrollImgV[1].gameObject
                    , this.m_ScrollImgV[4].gameObject
                    , this.m_ScrollImgV[7].gameObject,
                },
            };

            return array;
        }

        private Sprite[][] __GetSpriteAndValueArray(int __ScrollIndex, float __value)
        {
            // The last two strip positions can never be the start, since three consecutive entries
            // are read. Example: six entries give maxCount 4, and a position of 0.5 starts at
            // entry 2.
            int maxCount = _scrollFakeDragonTypeData[__ScrollIndex].Length - 2;

            int __currIndex = Mathf.RoundToInt(__value * (maxCount));

            int _targetIndex = __currIndex;

            // These public fields expose the latest position and strip index for inspection.
            this.m_CurClip = __value;
            this.m_CurIndex = __value * maxCount;

            Sprite[][] __spt = new Sprite[m_PerScrollImgCount][];

            try
            {
                // Fills the last image first, so image 2 gets strip[start], image 1 gets
                // strip[start+1] and image 0 gets strip[start+2], wrapping to entry 0 past the
                // end.
                for (int i = m_PerScrollImgCount - 1; i >= 0; i--)
                {
                    __spt[i] = __GetDragonSprites(_scrollFakeDragonTypeData[__ScrollIndex][_targetIndex]);

                    _targetIndex = _targetIndex + 1;
                    _targetIndex = _targetIndex >= _scrollFakeDragonTypeData[__ScrollIndex].Length ? 0 : _targetIndex;
                }
            }
            catch
            {
                Debug.Log("error at get dragon type -------" + _targetIndex);

                // A position outside 0-1 can produce an index outside the strip, for example a
                // negative one. The exception is caught and all three images fall back to the gold
                // frames.
                __spt = new[]
                {
                    m_DragonSptGold, m_DragonSptGold, m_DragonSptGold
                };
            }

            return __spt;
        }

        private Sprite[] __GetDragonSprites(int __typeValue)
        {
            switch ((UIGame20SpecialAniForScroll.DragonType)__typeValue)
            {
                case DragonType.Blue:
                    return m_DragonSptBlue;
                case DragonType.Gray:
                    return m_DragonSptGray;
                case DragonType.Red:
                    return m_DragonSptRed;
                case DragonType.DragonEnd:
                    return m_DragonSptGold;
                case DragonType.Gold:
                default:
                    // Gold and unknown codes return an all-null array of the gold length, so those
                    // images are hidden; only code 4 shows the gold frames.
                    return new Sprite[m_DragonSptGold.Length];
            }
        }
        private AnimationCurve __GetCurver(int scrollIndex)
        {
            if (scrollIndex == 1)
            {
                return m_ScaleCurver1;
            }
            return m_ScaleCurver2;
        }

        private void __ApplyScrollValue(int __scrollIndex, Vector2 __scrollNormalizeValue)
        {
            // The per-item offset is refreshed only when the content's child count changes.
            // Example: 6 children give an offset of 1/6.
            if (_scrollChildCountCache[__scrollIndex] != m_ScrollTarget[__scrollIndex].content.childCount)
            {
                _scrollChildCountCache[__scrollIndex] = m_ScrollTarget[__scrollIndex].content.childCount;
                _scrollPerItemOffset[__scrollIndex] = 1.0f / _scrollChildCountCache[__scrollIndex];
            }

            _curScrollPositionValueCache[__scrollIndex] = __scrollNormalizeValue.y;

            // Index of this reel's first image in the flattened grids.
            int i = (__scrollIndex) * m_PerScrollImgCount;

            var __item = __ProcessOneScrollValue(__scrollIndex, __scrollNormalizeValue.y);

            if (__item != null && __item.Item1 != null)
            {
                for (int j = 0; j < __item.Item1.Length; j++)
                {
                    m_ScrollImg[i + j].sprite = __item.Item1[j];
                    m_ScrollImg[i + j].gameObject.transform.localScale = new Vector3(__item.Item2[j], 1, 1);

                    // Images are disabled when their frame is null, so empty slots draw nothing.
                    if (m_ScrollImg[i + j].sprite == null)
                    {
                        m_ScrollImg[i + j].enabled = false;
                    }
                    else
                    {
                        m_ScrollImg[i + j].enabled = true;
                    }

                    m_ScrollImgV[i + j].sprite = __item.Item1[j];
                    m_ScrollImgV[i + j].gameObject.transform.localScale = new Vector3(__item.Item2[j], 1, 1);
                    if (m_ScrollImgV[i + j].sprite == null)
                    {
                        m_ScrollImgV[i + j].enabled = false;
                    }
                    else
                    {
                        m_ScrollImgV[i + j].enabled = true;
                    }
                }
            }
        }
        private void __ProcessScrollValue(int __scrollIndex, Vector2 __scrollNormalizeValue)
        {
            if (_curScrollPositionValueCache == null || _curScrollPositionValueCache.Length <= __scrollIndex) return;

            //没有改变  直接返回
            if (Mathf.Abs(_curScrollPositionValueCache[__scrollIndex] - __scrollNormalizeValue.y) == 0)
                return;


            __ApplyScrollValue(__scrollIndex, __scrollNormalizeValue);
        }

        private void __SetFakeDragonData(int __scrollIndex, int[] __type04, int[] __type00)
        {
            // Strips shorter than six entries are replaced; longer strips keep their middle
            // entries.
            if (_scrollFakeDragonTypeData[__scrollIndex] == null || _scrollFakeDragonTypeData[__scrollIndex].Length < 6)
            {
                _scrollFakeDragonTypeData[__scrollIndex] = new int[6];
            }

            Array.Copy(__type00, 0, _scrollFakeDragonTypeData[__scrollIndex], _scrollFakeDragonTypeData[__scrollIndex].Length - 3, 3);

            Array.Copy(__type04, 0, _scrollFakeDragonTypeData[__scrollIndex], 0, 3);

            // Public mirrors of the three strips for inspection.
            m_FakeFake0 = _scrollFakeDragonTypeData[0];
            m_FakeFake1 = _scrollFakeDragonTypeData[1];
            m_FakeFake2 = _scrollFakeDragonTypeData[2];
        }
    }
}
