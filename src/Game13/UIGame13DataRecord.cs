/*
 * Draws two 6-row by 16-column record grids of result balls, each kept in two copies (the fields
 * ending in V), using child objects of four roots that Init caches into [row, column] arrays.
 * RenderHistory fills the grids from a SicboResultData: HistoryBalls go to the KuangKuang grids,
 * coloured by parity, and RecentBalls go to the QuanQuan grids, coloured by whether the ball is at
 * most 10. Separately, TryInsert and InsertItem lay out values streak by streak in a road-style
 * layout, where an active cell counts as occupied. TryOpen shows the panel and hooks the close
 * button, UnbindAndDeactivate undoes that, and enabling the panel clears both grids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    public class UIGame13DataRecord : MonoBehaviour
    {
        /// <summary>
        /// Red and blue sprites for the KuangKuang grids; both RenderHistory and InsertItem draw
        /// even values blue and odd values red.
        /// </summary>
        [SerializeField] private Sprite mKuangKuangRed;
        [SerializeField] private Sprite mKuangKuangBlue;
        /// <summary>
        /// QuanQuan sprites: red for small values (a ball of 10 or less in RenderHistory, below the
        /// threshold in AddSizeRecords) and blue otherwise.
        /// </summary>
        [SerializeField] private Sprite mQuanQuanRed;
        [SerializeField] private Sprite mQuanQuanBlue;
        /// <summary>
        /// Parents whose first 96 children Init takes as grid cells, six per column.
        /// </summary>
        [SerializeField] private GameObject mKuangkuangRoot;
        [SerializeField] private GameObject mKuangkuangRootV;
        [SerializeField] private GameObject mQuanQuanRoot;
        [SerializeField] private GameObject mQuanQuanRootV;
        [SerializeField] private Button m_close;

        /// <summary>
        /// Sibling panels that TryOpen hides when this one opens.
        /// </summary>
        [SerializeField] private GameObject m_history;
        [SerializeField] private GameObject m_rule;
        [SerializeField] private GameObject m_payment;


        /// <summary>
        /// Cell caches indexed [row, column], 6 by 16; they are filled only by Init and set to null
        /// in OnDestroy.
        /// </summary>
        private GameObject[,] mKuangKuang = new GameObject[6, 16];
        private GameObject[,] mKuangKuangV = new GameObject[6, 16];
        private GameObject[,] mQuanQuan = new GameObject[6, 16];
        private GameObject[,] mQuanQuanV = new GameObject[6, 16];
        /// <summary>
        /// Streak lists used by TryInsert: each inner list is one run of same-kind cells in
        /// placement order, and the run's first cell marks its start column.
        /// </summary>
        private List<List<BallCell>> CurDataKuangKuangLst = new List<List<BallCell>>();
        private List<List<BallCell>> CurDataQuanQuanLst = new List<List<BallCell>>();

        /// <summary>
        /// Hides every QuanQuan cell in both copies and drops the streak list. The null or empty
        /// guard covers arrays that OnDestroy has already cleared, and null cells are skipped, so
        /// this also works before Init.
        /// </summary>
        private void ClearQuanQuan()
        {
            if (this.mQuanQuan == null || this.mQuanQuan.Length == 0)
            {
                return;
            }
            for (int ai = 0; ai < 6; ai++)
            {
                for (int aj = 0; aj < 16; aj++)
                {
                    if (this.mQuanQuan[ai, aj] != null)
                    {
                        this.mQuanQuan[ai, aj].SetActive(false);
                    }
                }
            }
            if (this.mQuanQuanV == null || this.mQuanQuanV.Length == 0)
            {
                return;
            }
            for (int ak = 0; ak < 6; ak++)
            {
                for (int al = 0; al < 16; al++)
                {
                    if (this.mQuanQuanV[ak, al] != null)
                    {
                        this.mQuanQuanV[ak, al].SetActive(false);
                    }
                }
            }
            this.CurDataQuanQuanLst.Clear();
        }

        /// <summary>
        /// Every activation, including the one from TryOpen, starts from empty grids; data appears
        /// only after RenderHistory is called with a result.
        /// </summary>
        private void OnEnable()
        {
            this.RenderHistory(null);

        }

        private void Start()
        {

        }

        /// <summary>
        /// Removes every listener from the close button, not only the one TryOpen added, then hides
        /// the panel.
        /// </summary>
        internal void UnbindAndDeactivate()
        {
            m_close.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Places each value on both KuangKuang grids through TryInsert and then InsertItem. An
        /// even value gets BallKind.Odd, which InsertItem draws with the blue sprite, so the
        /// colours match RenderHistory's even-is-blue rule; odd values get Even and are drawn red.
        /// </summary>
        private void AddParityRecords(params int[] vals)
        {

            for (int i = 0; i < vals.Length; i++)
            {
                BallKind type = vals[i] % 2 == 0 ? BallKind.Odd : BallKind.Even;
                BallCell uIGame13Record = new BallCell { value = vals[i], type = type, turned = false };
                uIGame13Record = TryInsert(CurDataKuangKuangLst, uIGame13Record, mKuangKuang);
                // InsertItem must run after each TryInsert and before the next value, because
                // TryInsert reads cell activity in the grid to decide whether the cell below is
                // taken.
                InsertItem(mKuangKuang, uIGame13Record);
            }


            for (int i = 0; i < vals.Length; i++)
            {
                BallKind type = vals[i] % 2 == 0 ? BallKind.Odd : BallKind.Even;
                BallCell uIGame13Record = new BallCell { value = vals[i], type = type, turned = false };
                uIGame13Record = TryInsert(CurDataKuangKuangLst, uIGame13Record, mKuangKuangV);
                InsertItem(mKuangKuangV, uIGame13Record);
            }

        }


        /// <summary>
        /// Works like AddParityRecords but classifies by size: a value equal to or above a is Big
        /// (blue), and a lower one is Small (red). For example, with a = 11, 11 is Big and 10 is
        /// Small.
        /// </summary>
        private void AddSizeRecords(int a, params int[] vals)
        {

            for (int i = 0; i < vals.Length; i++)
            {
                BallKind type = vals[i] >= a ? BallKind.Big : BallKind.Small;
                BallCell uIGame13Record = new BallCell { value = vals[i], type = type, turned = false };
                uIGame13Record = TryInsert(CurDataQuanQuanLst, uIGame13Record, mQuanQuan);
                InsertItem(mQuanQuan, uIGame13Record);
            }


            for (int i = 0; i < vals.Length; i++)
            {
                BallKind type = vals[i] >= a ? BallKind.Big : BallKind.Small;
                BallCell uIGame13Record = new BallCell { value = vals[i], type = type, turned = false };
                uIGame13Record = TryInsert(CurDataQuanQuanLst, uIGame13Record, mQuanQuanV);
                InsertItem(mQuanQuanV, uIGame13Record);
            }
        }

        /// <summary>
        /// Maps children in column-major order, so child index = column * 6 + row; child 7 becomes
        /// row 1, column 1. Each root needs at least 96 children. This must run before
        /// RenderHistory receives data, because RenderHistory indexes the cells without null
        /// checks.
        /// </summary>
        public void Init()
        {
            int num = 0;
            for (int r = 0; r < 16; r++)
            {
                for (int h = 0; h < 6; h++)
                {
                    mKuangKuang[h, r] = mKuangkuangRoot.transform.GetChild(num).gameObject;
                    mKuangKuangV[h, r] = mKuangkuangRootV.transform.GetChild(num).gameObject;
                    mKuangKuang[h, r].SetActive(false);
                    mKuangKuangV[h, r].SetActive(false);
                    num++;
                }
            }

            int num1 = 0;
            for (int r = 0; r < 16; r++)
            {
                for (int h = 0; h < 6; h++)
                {
                    mQuanQuan[h, r] = mQuanQuanRoot.transform.GetChild(num1).gameObject;
                    mQuanQuanV[h, r] = mQuanQuanRootV.transform.GetChild(num1).gameObject;
                    mQuanQuan[h, r].SetActive(false);
                    mQuanQuanV[h, r].SetActive(false);
                    num1++;
                }
            }
        }

        /// <summary>
        /// With a set to true, an already active panel is left as it is and false is returned.
        /// Otherwise the sibling panels are hidden, this one is shown and the close handler is
        /// added; UnbindAndDeactivate is what removes that handler.
        /// </summary>
        internal bool TryOpen(bool a)
        {

            if (a && gameObject.activeSelf)
            {
                return false;
            }

            m_history.SetActive(false);
            m_rule.SetActive(false);
            m_payment.SetActive(false);


            // Activating here triggers OnEnable, which clears the grids.
            gameObject.SetActive(true);
            m_close.onClick.AddListener(UIGame13DataRecord.OnCloseClicked);
            return true;
        }

        /// <summary>
        /// Counterpart of ClearQuanQuan for the KuangKuang cells and their streak list.
        /// </summary>
        private void ClearKuangKuang()
        {
            if (mKuangKuang == null || mKuangKuang.Length == 0)
            {
                return;
            }
            for (int ai = 0; ai < 6; ai++)
            {
                for (int aj = 0; aj < 16; aj++)
                {
                    if (mKuangKuang[ai, aj] != null)
                    {
                        mKuangKuang[ai, aj].SetActive(false);
                    }
                }
            }
            if (mKuangKuangV == null || mKuangKuangV.Length == 0)
            {
                return;
            }
            for (int ak = 0; ak < 6; ak++)
            {
                for (int al = 0; al < 16; al++)
                {
                    if (mKuangKuangV[ak, al] != null)
                    {
                        mKuangKuangV[ak, al].SetActive(false);
                    }
                }
            }
            CurDataKuangKuangLst.Clear();
        }

        /// <summary>
        /// Asks the shared root to close all panels rather than hiding this object directly.
        /// </summary>
        private static void OnCloseClicked()
        {
            UIGame13Root.Instance().CanOpenPanel(MenuTab.CloseAll);
        }

        /// <summary>
        /// Drops references to the sprites, roots, cell arrays and lists; the Clear methods check
        /// for these cleared arrays.
        /// </summary>
        private void OnDestroy()
        {
            mKuangKuangRed = null;
            mKuangKuangBlue = null;
            mQuanQuanRed = null;
            mQuanQuanBlue = null;
            mKuangkuangRoot = null;
            mQuanQuanRoot = null;
            mKuangkuangRootV = null;
            mQuanQuanRootV = null;
            mKuangKuang = null;
            mQuanQuan = null;
            mKuangKuangV = null;
            mQuanQuanV = null;
            CurDataKuangKuangLst = null;
            CurDataQuanQuanLst = null;
        }

        /// <summary>
        /// Always clears both grids first, so a null argument just empties them. Otherwise a must
        /// be a SicboResultData, and each ball's row and column index a cell directly, so they must
        /// lie within 0..5 and 0..15.
        /// </summary>
        public void RenderHistory(object a)
        {
            ClearKuangKuang();
            ClearQuanQuan();
            SicboResultData yIGame13GetRecordResult = new SicboResultData();
            if (a == null)
            {
                return;
            }
            yIGame13GetRecordResult = (SicboResultData)a;
            var historyBalls = yIGame13GetRecordResult.HistoryBalls;
            foreach (SICBOProto.historyBall item in historyBalls)
            {
                this.mKuangKuang[item.row, item.column].SetActive(true);
                this.mKuangKuangV[item.row, item.column].SetActive(true);
                // Even balls are blue and odd balls red; for example, 7 is red.
                if (item.ball % 2 == 0)
                {
                    this.mKuangKuang[item.row, item.column].GetComponentInChildren<Image>().sprite =
                        this.mKuangKuangBlue;
                    this.mKuangKuangV[item.row, item.column].GetComponentInChildren<Image>().sprite =
                        this.mKuangKuangBlue;
                }
                else
                {
                    this.mKuangKuang[item.row, item.column].GetComponentInChildren<Image>().sprite =
                        this.mKuangKuangRed;
                    this.mKuangKuangV[item.row, item.column].GetComponentInChildren<Image>().sprite =
                        this.mKuangKuangRed;
                }

                // Shows the ball number as the cell text.
                this.mKuangKuang[item.row, item.column].GetComponentInChildren<Text>().text =
                    string.Concat(new object[] { item.ball, string.Empty });
                this.mKuangKuangV[item.row, item.column].GetComponentInChildren<Text>().text =
                    string.Concat(new object[] { item.ball, string.Empty });
            }

            // RecentBalls of 10 or below (ball < 11) are red and higher ones blue; for example, 10
            // is red and 11 is blue.
            var num = 10;
            var recentBalls = yIGame13GetRecordResult.RecentBalls;
            foreach (SICBOProto.historyBall item in recentBalls)
            {
                this.mQuanQuan[item.row, item.column].SetActive(true);
                this.mQuanQuanV[item.row, item.column].SetActive(true);
                if (item.ball < num + 1)
                {
                    this.mQuanQuan[item.row, item.column].GetComponentInChildren<Image>().sprite = this.mQuanQuanRed;
                    this.mQuanQuanV[item.row, item.column].GetComponentInChildren<Image>().sprite = this.mQuanQuanRed;
                }
                else
                {
                    this.mQuanQuan[item.row, item.column].GetComponentInChildren<Image>().sprite = this.mQuanQuanBlue;
                    this.mQuanQuanV[item.row, item.column].GetComponentInChildren<Image>().sprite = this.mQuanQuanBlue;
                }

                this.mQuanQuan[item.row, item.column].GetComponentInChildren<Text>().text =
                    string.Concat(new object[] { item.ball, string.Empty });
                this.mQuanQuanV[item.row, item.column].GetComponentInChildren<Text>().text =
                    string.Concat(new object[] { item.ball, string.Empty });
            }
        }

        /// <summary>
        /// Chooses the grid position of b from the streak list a and the occupancy of grid c,
        /// records b in a, and returns b with x (column) and y (row) set. A value of the same kind
        /// as the current streak goes down its column, or turns right once it reaches the bottom
        /// row or an occupied cell. A value of a new kind starts a fresh column at row 0. Whenever
        /// the layout would pass column 15, every cell of c is hidden and a restarts with b at
        /// (0,0).
        /// </summary>
        private BallCell TryInsert(List<List<BallCell>> a, BallCell b, GameObject[,] c)
        {

            // The first value, or the first after a clear, goes to the top-left cell.
            if (a.Count == 0)
            {
                b.x = 0;
                b.y = 0;
                b.turned = false;
                a.Add(new List<BallCell> { b });
            }
            else
            {
                // A streak's kind is the kind of its first cell.
                BallKind type = a[a.Count - 1][0].type;
                if (b.type.Equals(type))
                {
                    bool flag = false;
                    var result = a[a.Count - 1];
                    BallCell uIGame13Record = result[result.Count - 1];
                    if (uIGame13Record.x < 16 && uIGame13Record.y < 6)
                    {
                        // Keeps moving down while the streak has not turned and row 5 has not been
                        // reached; for example, a last cell at (x 3, y 2) gives (3, 3).
                        if ((!uIGame13Record.turned && (uIGame13Record.y < 5)))
                        {

                            b.x = uIGame13Record.x;
                            b.y = uIGame13Record.y + 1;
                            // If the cell below is already shown by an earlier streak, the streak
                            // turns right along its current row instead, for example from (3, 2)
                            // to (4, 2), and stays turned.
                            if (c[b.y, b.x].activeSelf)
                            {
                                if (uIGame13Record.x == 15)
                                {
                                    flag = true;
                                }
                                else
                                {
                                    b.x = uIGame13Record.x + 1;
                                    b.y = uIGame13Record.y;
                                    b.turned = true;
                                }
                            }
                        }
                        else
                        {
                            // A streak that has already turned, or sits on the bottom row,
                            // continues right on the same row unless its last cell is in column
                            // 15.
                            if (uIGame13Record.x == 15)
                            {
                                flag = true;
                            }
                            else
                            {
                                b.x = uIGame13Record.x + 1;
                                b.y = uIGame13Record.y;
                                b.turned = true;
                            }
                        }

                        // flag means no column is left to the right, so the grid is wiped and the
                        // layout restarts.
                        if (!flag)
                        {
                            result.Add(b);
                        }
                        else
                        {
                            // Hides every cell of c and empties a, then starts a new streak with b
                            // at (0,0); the earlier layout is lost.
                            result = null;
                            GameObject gameObject;
                            GameObject[,] array = c;
                            var GetLength = array.GetLength(0);
                            var GetLength2 = array.GetLength(1);
                            for (int aj = 0; aj < GetLength; aj++)
                            {
                                for (int ak = 0; ak < GetLength2; ak++)
                                {
                                    gameObject = array[aj, ak];
                                    gameObject.gameObject.SetActive(false);
                                }
                            }

                            a.Clear();
                            b.x = 0;
                            b.y = 0;
                            result = new List<BallCell> { b };
                            a.Add(result);
                        }
                    }
                }
                else
                {
                    // A streak that began in column 15 leaves no column for a new kind, so the
                    // grid restarts.
                    if (a[a.Count - 1][0].x == 15)
                    {
                        GameObject gameObject2;
                        GameObject[,] array2 = c;
                        var GetLength3 = array2.GetLength(0);
                        var GetLength4 = array2.GetLength(1);
                        for (int am = 0; am < GetLength3; am++)
                        {
                            for (int an = 0; an < GetLength4; an++)
                            {
                                gameObject2 = array2[am, an];
                                gameObject2.gameObject.SetActive(false);
                            }
                        }

                        a.Clear();
                        b.x = 0;
                        b.y = 0;
                        a.Add(new List<BallCell> { b });
                    }
                    else
                    {
                        var result2 = a[a.Count - 1];
                        BallCell uIGame13Record = result2[result2.Count - 1];
                        // When the streak's last cell is on the same row as its first (a single
                        // cell, or a tail that turned right along row 0), the new column goes
                        // right after that last cell; for example, a head at (2,0) with a tail
                        // ending at (4,0) gives x 5. Otherwise the tail lies lower down, and the
                        // new streak starts next to the head, so a head in column 2 gives x 3.
                        if (result2[0].y == uIGame13Record.y)
                        {
                            // If the tail is already in column 15, the grid is wiped and the
                            // layout restarts at column 0.
                            if (uIGame13Record.x == 15)
                            {
                                result2 = null;
                                GameObject gameObject3;
                                GameObject[,] array3 = c;
                                var GetLength3 = array3.GetLength(0);
                                var GetLength4 = array3.GetLength(1);
                                for (int ao = 0; ao < GetLength3; ao++)
                                {
                                    for (int ap = 0; ap < GetLength4; ap++)
                                    {
                                        gameObject3 = array3[ao, ap];
                                        gameObject3.gameObject.SetActive(false);
                                    }
                                }

                                a.Clear();
                                b.x = 0;
                            }
                            else
                            {
                                b.x = result2[result2.Count - 1].x + 1;
                            }
                        }
                        else
                        {
                            b.x = a[a.Count - 1][0].x + 1;
                        }

                        // Every new streak starts on the top row.
                        b.y = 0;
                        a.Add(new List<BallCell> { b });
                    }
                }
            }

            return b;
        }

        /// <summary>
        /// Shows the cell at [b.y, b.x], writes b's value as its text and picks the sprite by kind:
        /// Big is blue and Small red from the QuanQuan pair, while Odd is blue and Even red from
        /// the KuangKuang pair. It does not check bounds, so b must come from TryInsert.
        /// </summary>
        private void InsertItem(GameObject[,] a, BallCell b)
        {
            a[b.y, b.x].SetActive(true);
            a[b.y, b.x].GetComponentInChildren<Text>().text = string.Concat(new object[] { b.value, string.Empty });
            if (b.type == BallKind.Big)
            {
                a[b.y, b.x].GetComponentInChildren<Image>().sprite = mQuanQuanBlue;
            }
            else
            {
                if (b.type == BallKind.Small)
                {
                    a[b.y, b.x].GetComponentInChildren<Image>().sprite = mQuanQuanRed;
                }
                else
                {
                    if (b.type == BallKind.Odd)
                    {
                        a[b.y, b.x].GetComponentInChildren<Image>().sprite = mKuangKuangBlue;
                    }
                    else
                    {
                        a[b.y, b.x].GetComponentInChildren<Image>().sprite = mKuangKuangRed;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false unless b has exactly as many elements as a has streaks and a is not empty.
        /// It then walks the streaks and their cells from last to first, comparing each value with
        /// b from its end and stopping at the first mismatch.
        /// </summary>
        private bool MatchesRecords(List<List<BallCell>> a, int[] b)
        {
            if (b.Length != a.Count)
            {
                return false;
            }
            if (a.Count == 0)
            {
                return false;
            }
            int index = b.Length - 1;
            for (int i = a.Count - 1; i >= 0; i--)
            {
                for (int j = a[i].Count - 1; j >= 0; j--)
                {
                    if (a[i][j].value != b[index])
                    {
                        return false;
                    }
                    index--;
                }
            }
            return true;
        }

        /// <summary>
        /// Kinds stored in BallCell; InsertItem maps each kind to a sprite.
        /// </summary>
        private enum BallKind
        {
            Odd,
            Even,
            Big,
            Small
        }

        /// <summary>
        /// One placed value: x is the column (0-15), y is the row (0-5), and turned marks a streak
        /// that has started running right.
        /// </summary>
        private struct BallCell
        {
            public int x;
            public int y;
            public int value;
            public BallKind type;
            public bool turned;
        }
    }
}
