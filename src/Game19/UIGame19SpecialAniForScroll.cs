/*
 * Animates the dragon sprites shown over three scroll rects, which FixedUpdate polls for changes
 * in normalizedPosition. Each scroll keeps a row of dragon type values: the first three are the
 * types currently shown and the last three are the win types. A scroll's vertical position picks
 * which types fill its image slots and which frame of each type's sprite sequence to show. Init
 * must run before anything else, and SetWinDragonTypesAll must run before SetFakeDragonTypeAt.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
	internal sealed class UIGame19SpecialAniForScroll : MonoBehaviour
	{
		internal enum DragonType
		{
			Gold,

			Blue,

			Gray,

			Red,

			DragonEnd
		}

		/// <summary>
		/// Per-type frame sequences; a type's array is indexed by frame.
		/// </summary>
		[SerializeField]
		private Sprite[] m_DragonSptGold;

		[SerializeField]
		private Sprite[] m_DragonSptBlue;

		[SerializeField]
		private Sprite[] m_DragonSptGray;

		[SerializeField]
		private Sprite[] m_DragonSptRed;

		[SerializeField]
		private ScrollRect[] m_ScrollTarget;

		/// <summary>
		/// Image slots for all scrolls, grouped so that scroll n owns entries n*m_PerScrollImgCount
		/// onward; m_ScrollImgV receives the same sprite and scale.
		/// </summary>
		[SerializeField]
		private Image[] m_ScrollImg;

		[SerializeField]
		private Image[] m_ScrollImgV;

		[SerializeField]
		private int m_FPS = 60;

		[SerializeField]
		private int m_PerScrollImgCount = 3;

		[SerializeField]
		private AnimationCurve m_ScaleCurver1 = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));

		[SerializeField]
		private AnimationCurve m_ScaleCurver2 = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));

		private int[] _scrollChildCountCache;

		private float[] _curScrollPositionValueCache;

		private float[] _scrollPerItemOffset;

		/// <summary>
		/// Outer arrays are indexed by scroll (0..2); inner arrays hold dragon type values.
		/// </summary>
		private int[][] _scrollCurShowDragonTypeData;

		private int[][] _scrollFakeDragonTypeData;

		private int[][] _scrollWinDragonTypeData;

		/// <summary>
		/// Public mirrors of the three row arrays, reassigned on every row rebuild.
		/// </summary>
		public int[] m_FakeFake0;

		public int[] m_FakeFake1;

		public int[] m_FakeFake2;

		/// <summary>
		/// Scroll 1 uses the first curve; every other scroll uses the second.
		/// </summary>
		private AnimationCurve GetScaleCurve(int index)
		{
			if (index == 1)
			{
				return m_ScaleCurver1;
			}
			return m_ScaleCurver2;
		}

		internal void Init(int[][] dragonType)
		{
			Debug.Log("------" + this.gameObject.name);
			_scrollChildCountCache = new int[m_PerScrollImgCount];
			_curScrollPositionValueCache = new float[m_PerScrollImgCount];
			_scrollPerItemOffset = new float[m_PerScrollImgCount];
			_scrollCurShowDragonTypeData = new int[3][];
			_scrollFakeDragonTypeData = new int[3][];
			ValidateInitialData(dragonType);
			_scrollCurShowDragonTypeData = dragonType;
			// Each row starts with the shown types in both halves, then is drawn at the scroll's
			// current position.
			for (int i = 0; i < 3; i++)
			{
				UpdateFakeDragonTypeData(i, _scrollCurShowDragonTypeData[i], _scrollCurShowDragonTypeData[i]);
				RefreshScroll(i, m_ScrollTarget[i].normalizedPosition);
			}
		}

		private void RefreshScroll(int index, Vector2 pos)
		{
			// The per-item fraction is recomputed only when the content child count changes; with
			// 5 children it is 0.2.
			if (_scrollChildCountCache[index] != m_ScrollTarget[index].content.childCount)
			{
				_scrollChildCountCache[index] = m_ScrollTarget[index].content.childCount;
				_scrollPerItemOffset[index] = 1 / (float)_scrollChildCountCache[index];
			}
			_curScrollPositionValueCache[index] = pos.y;
			int offset = index * m_PerScrollImgCount;
			Tuple<Sprite[], float[]> scrollDragonSptInfo = GetScrollDragonSpriteInfo(index, pos.y);
			if (scrollDragonSptInfo != null && scrollDragonSptInfo.Item1 != null)
			{
				for (int i = 0; i < scrollDragonSptInfo.Item1.Length; i++)
				{
					m_ScrollImg[offset + i].sprite = scrollDragonSptInfo.Item1[i];
					m_ScrollImg[offset + i].gameObject.transform.localScale = new Vector3(scrollDragonSptInfo.Item2[i], 1, 1);
					// Slots whose frame is null are hidden, which happens for Gold and unknown
					// types.
					if (m_ScrollImg[offset + i].sprite == null)
					{
						m_ScrollImg[offset + i].enabled = false;
					}
					else
					{
						m_ScrollImg[offset + i].enabled = true;
					}

					m_ScrollImgV[offset + i].sprite = scrollDragonSptInfo.Item1[i];
					m_ScrollImgV[offset + i].gameObject.transform.localScale = new Vector3(scrollDragonSptInfo.Item2[i], 1, 1);
					if (m_ScrollImgV[offset + i].sprite == null)
					{
						m_ScrollImgV[offset + i].enabled = false;
					}
					else
					{
						m_ScrollImgV[offset + i].enabled = true;
					}
				}
			}
		}

		internal void SetFakeDragonTypeAt(int index, int[] data)
		{
			_scrollFakeDragonTypeData[index] = data;
			// Needs SetWinDragonTypesAll to have run first. Only the first and last three entries
			// are overwritten, so entries between them in a longer array keep the passed values.
			UpdateFakeDragonTypeData(index, _scrollCurShowDragonTypeData[index], _scrollWinDragonTypeData[index]);
		}

		internal void SetWinDragonTypesAll(int[][] dataArray)
		{
			// The previous win set becomes the shown set. Clone copies only the outer array, so
			// the inner arrays are shared. Images update on the next position change, not here.
			if (_scrollWinDragonTypeData != null)
			{
				_scrollCurShowDragonTypeData = _scrollWinDragonTypeData.Clone() as int[][];
			}
			_scrollWinDragonTypeData = dataArray;
			for (int i = 0; i < 3; i++)
			{
				UpdateFakeDragonTypeData(i, _scrollCurShowDragonTypeData[i], _scrollWinDragonTypeData[i]);
			}
		}

		internal void SetShowDragonTypeAt(int index, int[] data)
		{
			// Null data is ignored; otherwise the row shows the new types in both halves.
			if (data == null)
			{
				return;
			}
			_scrollCurShowDragonTypeData[index] = data;
			UpdateFakeDragonTypeData(index, _scrollCurShowDragonTypeData[index], _scrollCurShowDragonTypeData[index]);
		}

		internal void ValidateInitialData(int[][] dragonType)
		{
			if (dragonType == null)
			{
				return;
			}
		}

		/// <summary>
		/// Returns slots 1, 4 and 7 of each image array, which are the middle slot of each scroll
		/// when m_PerScrollImgCount is 3.
		/// </summary>
		internal GameObject[][] GetScrollImageGameObjects()
		{
			GameObject[][] result = new GameObject[][]
			{
				new GameObject[]
				{
					m_ScrollImg[1].gameObject,
					m_ScrollImg[4].gameObject,
					m_ScrollImg[7].gameObject,
				},
				new GameObject[]
				{
					m_ScrollImgV[1].gameObject,
					m_ScrollImgV[4].gameObject,
					m_ScrollImgV[7].gameObject,
				}
			};
			return result;
		}

		private void UpdateFakeDragonTypeData(int index, int[] data, int[] winData)
		{
			// Rows shorter than six are replaced. Both sources need at least three elements, or
			// Array.Copy throws.
			if (_scrollFakeDragonTypeData[index] == null || _scrollFakeDragonTypeData[index].Length < 6)
			{
				_scrollFakeDragonTypeData[index] = new int[6];
			}
			Array.Copy(winData, 0, _scrollFakeDragonTypeData[index], _scrollFakeDragonTypeData[index].Length - 3, 3);
			Array.Copy(data, 0, _scrollFakeDragonTypeData[index], 0, 3);
			m_FakeFake0 = _scrollFakeDragonTypeData[0];
			m_FakeFake1 = _scrollFakeDragonTypeData[1];
			m_FakeFake2 = _scrollFakeDragonTypeData[2];
		}

		private Tuple<Sprite[], float[]> GetScrollDragonSpriteInfo(int index, float pos)
		{
			Sprite[] result = new Sprite[m_PerScrollImgCount];
			// Fraction of the way through the current item. With an item width of 0.2 and pos 0.3,
			// this is 0.1/0.2 = 0.5.
			float frontScrollPosition = Mathf.Clamp01((pos % _scrollPerItemOffset[index]) / _scrollPerItemOffset[index]);
			Sprite[][] getScrollSprites = GetScrollSprites(index, pos);
			AnimationCurve scaleCurver = GetScaleCurve(index);
			// Step between slots in frames. For example, with 30 frames and 3 slots, the step is
			// 10, and fraction 0.5 gives frames 15, 25 and 35-30=5.
			int halfLength = getScrollSprites[0].Length / m_PerScrollImgCount;
			int frontImgOffset = (int)(getScrollSprites[0].Length * frontScrollPosition);
			int[] offset = new int[m_PerScrollImgCount];
			offset[0] = frontImgOffset;
			result[0] = getScrollSprites[0][frontImgOffset];
			for (int i = 1; i < m_PerScrollImgCount; i++)
			{
				frontImgOffset += halfLength;
				frontImgOffset = frontImgOffset >= getScrollSprites[i].Length ? frontImgOffset - getScrollSprites[i].Length : frontImgOffset;
				offset[i] = frontImgOffset;
				result[i] = getScrollSprites[i][frontImgOffset];
			}

			float[] scale = new float[m_PerScrollImgCount];
			for (int i = 0; i < m_PerScrollImgCount; i++)
			{
				// Scale is taken from the curve at the frame's relative position and applied only
				// on x.
				scale[i] = scaleCurver.Evaluate((float)offset[i] / getScrollSprites[i].Length);
			}
			return new Tuple<Sprite[], float[]>(result, scale);
		}

		private Sprite[] GetDragonSprites(int num)
		{
			switch (num)
			{
				case (int)(DragonType.Blue):
					return m_DragonSptBlue;
				case (int)(DragonType.Gray):
					return m_DragonSptGray;
				case (int)(DragonType.Red):
					return m_DragonSptRed;
				case (int)(DragonType.Gold):
				default:
					// Gold and unrecognised values give an array of the gold length with no
					// sprites in it.
					return new Sprite[m_DragonSptGold.Length];
			}
		}

		private Sprite[][] GetScrollSprites(int index, float pos)
		{
			// With a six-entry row, the start index runs 0..4. For example, pos 0 fills the slots
			// from last to first with entries 0, 1 and 2, while pos 1 uses 4, 5 and then wraps to
			// 0.
			int workArrLen = _scrollFakeDragonTypeData[index].Length - 2;
			int perLen = Mathf.RoundToInt(pos * workArrLen);
			int tempPos = perLen;
			Sprite[][] result = new Sprite[m_PerScrollImgCount][];
			try
			{
				for (int j = m_PerScrollImgCount - 1; j >= 0; j--)
				{
					result[j] = GetDragonSprites(_scrollFakeDragonTypeData[index][tempPos]);
					tempPos = tempPos + 1;
					tempPos = tempPos >= _scrollFakeDragonTypeData[index].Length ? 0 : tempPos;
				}
			}
			catch
			{
				Debug.Log("error at get dragon type -------" + tempPos);
				// Any failure while reading the row, such as a null row or a bad index, falls back
				// to gold frames for every slot.
				result = new Sprite[][] { m_DragonSptGold, m_DragonSptGold, m_DragonSptGold };
			}

			return result;
		}

		private void RefreshScrollIfChanged(int index, Vector2 pos)
		{
			// Nothing is drawn before Init has allocated the caches.
			if (_curScrollPositionValueCache == null || _curScrollPositionValueCache.Length <= index)
			{
				return;
			}
			if (Mathf.Abs(_curScrollPositionValueCache[index] - pos.y) == 0)
			{
				return;
			}
			RefreshScroll(index, pos);
		}

		private void FixedUpdate()
		{
			// Each scroll is polled separately and redrawn only when its y position differs
			// exactly from the last drawn one.
			RefreshScrollIfChanged(0, m_ScrollTarget[0].normalizedPosition);
			RefreshScrollIfChanged(1, m_ScrollTarget[1].normalizedPosition);
			RefreshScrollIfChanged(2, m_ScrollTarget[2].normalizedPosition);
		}
	}
}
