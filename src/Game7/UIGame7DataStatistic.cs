/*
 * Draws a statistics panel made of two grids, each 6 rows by 16 columns, and two strips of recent
 * numbers. One grid colours results by parity and the other by a size threshold. Init binds each
 * grid cell to a child of a root object, and it must run before anything is drawn. SetData also
 * runs on every OnEnable: it hides all cells, reads the history, parity and size entries from
 * UIGame7Root under a lock, and paints each entry at the row and column it carries. The
 * AddKuangKuangData and AddQuanQuanData path works out positions itself through AddNextData, which
 * lays values out in runs and treats a cell's active flag as "occupied".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Game7
{
	public class UIGame7DataStatistic : UIGame7DataBase
	{
		[SerializeField]
		private Sprite mKuangKuangRed;
		[SerializeField]
		private Sprite mKuangKuangBlue;
		[SerializeField]
		private Sprite mQuanQuanRed;
		[SerializeField]
		private Sprite mQuanQuanBlue;
		[SerializeField]
		private Sprite mTextBgBlack;
		[SerializeField]
		private Sprite mTextBgRed;
		[SerializeField]
		private Sprite mTextBgBlue;

		[SerializeField]
		private GameObject mKuangkuangRoot;
		[SerializeField]
		private GameObject mQuanQuanRoot;

		[SerializeField]
		private Text[] mHistoryTestsH;
		[SerializeField]
		private Text[] mHistoryTextsV;

		//方框与圈圈格子
		private GameObject[,] mKuangKuang = new GameObject[6, 16];
		/// <summary>
		/// Both grids are indexed [row, column], that is [y, x], with 6 rows and 16 columns, and
		/// Init fills them.
		/// </summary>
		private GameObject[,] mQuanQuan = new GameObject[6, 16];

		/// <summary>
		/// One placed cell: x is the column (0–15) and y is the row (0–5). isRight marks a cell
		/// placed by stepping right instead of down; after such a cell the run keeps moving right.
		/// </summary>
		private struct Data
		{
			public int x;
			public int y;
			public int val;
			public enDataType type;
			public bool isRight;
		}

		private enum enDataType
		{
			Odd,
			Even,
			Big,
			Small
		}

		//方框与圈圈数据
		private List<List<Data>> CurDataKuangKuangLst = new List<List<Data>>();
		/// <summary>
		/// Each inner list is one run of same-typed values in placement order, and the first value
		/// of every run is placed in row 0.
		/// </summary>
		private List<List<Data>> CurDataQuanQuanLst = new List<List<Data>>();

        /// <summary>
        /// 添加方框数据
        /// </summary>
        /// <param name="vals"></param>
        private void AddKuangKuangData(params int[] vals)
		{
			for (int i = 0; i < vals.Length; i++)
			{
				// Even values get Odd and odd values get Even. SetTargetValue shows Odd with the
				// blue box sprite, so even values appear blue and odd values red, as in SetData.
				enDataType type = vals[i] % 2 == 0 ? enDataType.Odd : enDataType.Even;
				var data = new Data() { val = vals[i], type = type, isRight = false };
				data = AddNextData(CurDataKuangKuangLst, data, mKuangKuang);
				SetTargetValue(mKuangKuang, data);
			}
		}

        /// <summary>
        /// 添加圈圈数据
        /// </summary>
        /// <param name="vals"></param>
        private void AddQuanQuanData(int big, params int[] vals)
		{
			for (int i = 0; i < vals.Length; i++)
			{
				// Values at or above big become Big (blue circle) and the rest become Small (red
				// circle).
				enDataType type = vals[i] >= big ? enDataType.Big : enDataType.Small;
				var data = new Data() { val = vals[i], type = type, isRight = false };
				data = AddNextData(CurDataQuanQuanLst, data, mQuanQuan);
				SetTargetValue(mQuanQuan, data);
			}
		}

        /// <summary>
        /// 判断一致性
        /// </summary>
        private bool JudgeValueSame(List<List<Data>> curLst, int[] sources)
		{
			// The length check compares sources with the number of runs, not the number of values.
			// An empty history returns false even when sources is empty too.
			if (sources.Length != curLst.Count)
			{
				return false;
			}
			if (curLst.Count == 0)
			{
				return false;
			}
			// Walks the runs and their values from last to first, matching each one against
			// sources from its end.
			int index = sources.Length - 1;
			for (var i = curLst.Count - 1; i >= 0; i--)
			{
				for (var j = curLst[i].Count - 1; j >= 0; j--)
				{
					if (curLst[i][j].val != sources[index])
					{
						return false;
					}
					index--;
				}
			}
			return true;
		}

		/// <summary>
		/// 参数：当前数据，增加的数据，盒子数据
		/// </summary>
		private Data AddNextData(List<List<Data>> curLst, Data addData, GameObject[,] boxesData)
		{
			//如果当前是空值,设置位置0，然后返回
			if (curLst.Count == 0)
			{
				// The first value of an empty history opens a run at column 0, row 0.
				addData.x = 0;
				addData.y = 0;
				addData.isRight = false;
				curLst.Add(new List<Data>() { addData });
			}
			else
			{
				//如果不是则提取出上一个的类型
				enDataType lastType = curLst[curLst.Count - 1][0].type;
				//如果增加的数据和最后的类型一致
				if (addData.type.Equals(lastType))
				{
					// isShuiping marks that the run cannot continue because it has reached column
					// 15; the whole grid is then wiped and the value restarts at (0,0).
					bool isShuiping = false;
					//获取最后一个列表
					List<Data> lastLst = curLst[curLst.Count - 1];
					Data tempData = lastLst[lastLst.Count - 1];
					//判断位置是否越界
					if (tempData.x < 16 && tempData.y < 6)
					{
						// A run grows downward until it reaches row 5 or has turned right. For
						// example, a run at (0,0) and (0,1) puts the next same-typed value at
						// (0,2).
						if (!tempData.isRight && tempData.y < 5)
						{
							addData.x = tempData.x;
							addData.y = tempData.y + 1;

							// Occupancy comes from the cell's active flag, which SetTargetValue
							// sets and the Clear methods reset. A cell left by an earlier run
							// therefore blocks the move down and turns the run right along its
							// current row.
							bool isFull = boxesData[addData.y, addData.x].activeSelf;
							if (isFull)
							{
								if (tempData.x == 15)
								{
									isShuiping = true;
								}
								else
								{
									addData.x = tempData.x + 1;
									addData.y = tempData.y;
									addData.isRight = true;
								}
							}
						}
						else
						{
							// The run has already turned or sits on row 5, so it keeps moving
							// right along the same row, for example from (3,5) to (4,5).
							if (tempData.x == 15)
							{
								isShuiping = true;
							}
							else
							{
								addData.x = tempData.x + 1;
								addData.y = tempData.y;
								addData.isRight = true;
							}
						}
						if (!isShuiping)
						{
							lastLst.Add(addData);
						}
						else
						{
							lastLst = null;
							// The wipe hides every cell and empties the history, so what is shown
							// and curLst stay in step.
							foreach (var box in boxesData)
							{
								box.gameObject.SetActive(false);
							}

							curLst.Clear();
							//如果该列表元素数量满了
							//把上一个数列全部清除
							addData.x = 0;
							addData.y = 0;
							lastLst = new List<Data>() { addData };
							curLst.Add(lastLst);
						}
					}
				}
				else
				{
					//如果该数据和上一次的数据不一致
					//判断上一个数列的第一个是否为15，为15数据已经满了
					if (curLst[curLst.Count - 1][0].x == 15)
					{
						foreach (var box in boxesData)
						{
							box.gameObject.SetActive(false);
						}
						curLst.Clear();
						//如果该列表元素数量满了
						//把上一个数列全部清除
						addData.x = 0;
						addData.y = 0;
						curLst.Add(new List<Data>() { addData });
					}
					//如果没满
					else
					{
						List<Data> lastLst = curLst[curLst.Count - 1];
						Data tempData = lastLst[lastLst.Count - 1];
						//判断该数列是否在第一行
						if (lastLst[0].y == tempData.y)
						{
							// If that last value is already in column 15, everything is wiped and
							// the new run restarts at column 0.
							if (tempData.x == 15)
							{
								lastLst = null;
								foreach (var box in boxesData)
								{
									box.gameObject.SetActive(false);
								}

								curLst.Clear();
								//如果该列表元素数量满了
								//把上一个数列全部清除
								addData.x = 0;
							}
							else
							{
								addData.x = lastLst[lastLst.Count - 1].x + 1;
							}
						}
						else
						{
							//如果该数列不在第一行，新建一个列表
							addData.x = curLst[curLst.Count - 1][0].x + 1;
						}
						// Otherwise the new run starts one column right of the previous run's
						// first value; for example, a run at (1,0) and (1,1) is followed at (2,0).
						addData.y = 0;
						curLst.Add(new List<Data>() { addData });
					}
				}
			}
			return addData;
		}

		/// <summary>
		/// 设置格子数据
		/// </summary>
		private void SetTargetValue(GameObject[,] data, Data value)
		{
			// Indexing is [y, x]. The cell needs a Text and an Image on itself or its children.
			data[value.y, value.x].SetActive(true);
			data[value.y, value.x].GetComponentInChildren<Text>().text = value.val + "";
			if (value.type == enDataType.Big)
			{
				data[value.y, value.x].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
			}
			else if (value.type == enDataType.Small)
			{
				data[value.y, value.x].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
			}
			else if (value.type == enDataType.Odd)
			{
				data[value.y, value.x].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
			}
			else
			{
				data[value.y, value.x].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
			}
		}

        /// <summary>
        /// 清除圈圈数据表
        /// </summary>
        private void ClearAllQuanquan()
		{
			// The null guard lets this run after OnDestroy has released the grids. Unset cells are
			// skipped, so calling it before Init only empties the list.
			if (mQuanQuan == null || mQuanQuan.Length == 0)
			{
				return;
			}
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < 16; j++)
				{
					if (mQuanQuan[i, j] != null)
						mQuanQuan[i, j].SetActive(false);
				}
			}
			CurDataQuanQuanLst.Clear();
		}

        /// <summary>
        /// 清除方框数据表
        /// </summary>
        private void ClearAllKuangKuang()
		{
			// Same guards and reset as ClearAllQuanquan, applied to the box grid and its run list.
			if (mKuangKuang == null || mKuangKuang.Length == 0)
			{
				return;
			}
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < 16; j++)
				{
					if (mKuangKuang[i, j] != null)
						mKuangKuang[i, j].SetActive(false);
				}
			}
			CurDataKuangKuangLst.Clear();
		}

        /// <summary>
        /// 历史数据重置 
        /// </summary>
        private void SetHistoryData(Text[] target, int[] data, bool isBg)
		{
			try
			{
				// Shows the last target.Length values. For example, 10 values and 6 texts start at
				// index 4 and show values 4–9, while 3 values fill the first 3 texts and blank the
				// rest.
				int startIndex = Mathf.Clamp(data.Length - target.Length, 0, data.Length - 1); ;

				for (int i = 0; i < target.Length; i++)
				{
					if (i < data.Length)
					{
						// The colour the root picks for the number sets either the text colour or,
						// with isBg, the background sprite behind white text. Colours other than
						// black, red and blue leave the existing sprite in place.
						var t = UIGame7Root.Instance.GetNumberColor(data[startIndex]);
						target[i].text = data[startIndex] + "";
						UIGame7Config.AutoFixTextSize(target[i], 18);
						if (isBg)
						{
							target[i].color = Color.white;
							if (t == Color.black)
							{
								target[i].transform.parent.GetComponent<Image>().sprite = mTextBgBlack;
							}
							else if (t == Color.red)
							{
								target[i].transform.parent.GetComponent<Image>().sprite = mTextBgRed;
							}
							else if (t == Color.blue)
							{
								target[i].transform.parent.GetComponent<Image>().sprite = mTextBgBlue;
							}
						}
						else
						{
							target[i].color = t;
						}
					}
					else
					{
						target[i].text = string.Empty;
						if (isBg)
						{
							// Blank slots also lose their background sprite.
							target[i].transform.parent.GetComponent<Image>().sprite = null;
						}
					}
					startIndex++;
				}
			}
			catch (Exception ex)
			{
				// Any exception is logged, and the texts not yet reached keep their old contents.
				Debug.LogError("报错了 ::: " + ex.Message);
			}
		}

		private void OnEnable()
		{
			// Every enable redraws from the root's current data; the argument is not used.
			SetData(null);
		}
		public void Init()
		{
			int index = 0;
			// Children are taken column by column, so the child index is column*6 + row; for
			// example, child 7 is column 1, row 1. Each root therefore needs at least 96 children.
			for (int col = 0; col < 16; col++)
			{
				for (int row = 0; row < 6; row++)
				{
					mKuangKuang[row, col] = mKuangkuangRoot.transform.GetChild(index).gameObject;
					mQuanQuan[row, col] = mQuanQuanRoot.transform.GetChild(index).gameObject;
					mKuangKuang[row, col].SetActive(false);
					mQuanQuan[row, col].SetActive(false);
					index++;
				}
			}
		}
		private void Start()
		{
		}

		private void OnDestroy()
		{
			// Releases references; afterwards the Clear methods return early on the null grids.
			mKuangKuangRed = null;
			mKuangKuangBlue = null;
			mQuanQuanRed = null;
			mQuanQuanBlue = null;
			mKuangkuangRoot = null;
			mQuanQuanRoot = null;
			mHistoryTestsH = null;
			mHistoryTextsV = null;
			mKuangKuang = null;
			mQuanQuan = null;
			CurDataKuangKuangLst = null;
			CurDataQuanQuanLst = null;
		}
		public void SetData(object a)
        {
			// Cells are hidden first, so if the root or its ball list is missing, the panel is
			// left empty.
			ClearAllKuangKuang();
			ClearAllQuanquan();

			if (UIGame7Root.Instance == null)
			{
				return;
			}

			StatisticData statisticData = new StatisticData();

			if (UIGame7Root.Instance.BigballList == null) {
				return;
			}
			// Only the reads from BigballList happen while its lock is held; the drawing below
			// runs outside the lock.
			lock (UIGame7Root.Instance.BigballList )
            {

				if (UIGame7Root.Instance.BigballList.evenLists != null)
				{
					statisticData.evenLst = UIGame7Root.Instance.BigballList.evenLists;
				}
				if (UIGame7Root.Instance.BigballList.bigLists != null)
				{
					statisticData.bigLst = UIGame7Root.Instance.BigballList.bigLists;
				}
				statisticData.historys = UIGame7Root.Instance.BigballList.balls;
			}
			// Both strips show the same history with backgrounds, and with no history they are
			// blanked through an empty array.
			if (statisticData.historys != null)
			{
				SetHistoryData(mHistoryTestsH, statisticData.historys, true);
				Debug.Log("mHistoryTestsH over Have data");
				SetHistoryData(mHistoryTextsV, statisticData.historys, true);
				Debug.Log("mHistoryTestsV over Have data");
			}
			else
			{
				SetHistoryData(mHistoryTestsH, new int[0], true);
				Debug.Log("mHistoryTestsH over No data");
				SetHistoryData(mHistoryTextsV, new int[0], true);
				Debug.Log("mHistoryTestsV over No data");
			}

			// Each entry carries its own row and column, and the drawing loops need Init to have
			// filled the grids. Even balls get the blue box sprite and odd balls the red one.
			foreach (var item in statisticData.evenLst)
			{
				mKuangKuang[item.row, item.column].SetActive(true);
				if (item.ball % 2 == 0)
				{
					mKuangKuang[item.row, item.column].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
				}
				else
				{
					mKuangKuang[item.row, item.column].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
				}
				mKuangKuang[item.row, item.column].GetComponentInChildren<Text>().text = item.ball + "";
			}

			// Balls at or below the table's middle number are red and larger ones are blue.
			int mid = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType);
			foreach (var item in statisticData.bigLst)
			{
				mQuanQuan[item.row, item.column].SetActive(true);
				if (item.ball <= mid)
				{
					mQuanQuan[item.row, item.column].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
				}
				else
				{
					mQuanQuan[item.row, item.column].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
				}
				mQuanQuan[item.row, item.column].GetComponentInChildren<Text>().text = item.ball + "";
			}
		}
	}
}
