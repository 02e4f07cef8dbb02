/*
 * Manages four data pages (payout, statistic, history and limit) found among this object's
 * children, and records the one that is showing in CurShowingPage. MyStart must run first: it
 * locates the pages, initialises the statistic page and hides all four. ShowDataPage, SpecialOpen
 * and OpenDefaultPage switch the visible page, and CloseAllPage hides every page. SetData forwards
 * data to a page whether or not that page is visible. The pages derive from this class, which uses
 * its private Show and Close on them to turn their GameObjects on and off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7DataBase : MonoBehaviour
    {

        public enum enDataPageType
        {
            Payout,
            Statistic,
            History,
            Limit
        }

        /// <summary>
        /// 彩池
        /// </summary>
        private UIGame7DataPayout mDataPayout;

        /// <summary>
        /// 统计
        /// </summary>
        private UIGame7DataStatistic mDataStatistic;

        /// <summary>
        /// 历史记录
        /// </summary>
        private UIGame7DataHistory mDataHistory;


        /// <summary>
        /// The limit page is a second UIGame7DataPayout component, not a separate type.
        /// </summary>
        private UIGame7DataPayout mDataLimit;

        /// <summary>
        /// 显示的画面
        /// </summary>
        UIGame7DataBase CurShowingPage;

        /// <summary>
        /// Compares references, so it is false while no page is showing.
        /// </summary>
        public bool CurPageIsHistory
        {
            get
            {
                return CurShowingPage == mDataHistory;
            }
        }

        public bool CurIsHistoryPageOpen()
        {
            return CurShowingPage == mDataHistory;
        }


        public void MyStart()
        {
            mDataPayout = GetComponentInChildren<UIGame7DataPayout>();
            mDataStatistic = GetComponentInChildren<UIGame7DataStatistic>();
            mDataHistory = GetComponentInChildren<UIGame7DataHistory>();
            // The limit page is the UIGame7DataPayout at index 1 under this object, so the
            // hierarchy needs at least two of them. mDataPayout, set above, is the first one
            // found.
            mDataLimit = GetComponentsInChildren<UIGame7DataPayout>()[1];
            // Only the statistic page gets Init here. Every page then starts hidden, with
            // CurShowingPage still null.
            mDataStatistic.Init();
            mDataPayout.Close();
            mDataStatistic.Close();
            mDataHistory.Close();
            mDataLimit.Close();
        }




        public bool CurIsStatisticPageOpen()
        {
            return CurShowingPage == mDataStatistic;
        }


        /// <summary>
        /// 手动开启来指定页
        /// </summary>
        public bool SpecialOpen(enDataPageType a)
        {
            // Opens a page only when none is showing, and returns whether it did. A page already
            // showing is left as it is.
            if (CurShowingPage == null)
            {
                ShowDataPage(a, false);
                return true;
            }
            return false;
        }


        /// <summary>
        /// 进场动画结束之后开始打开默认页
        /// </summary>
        public void OpenDefaultPage()
        {
            // Assigns Payout directly without closing anything, which works because CurShowingPage
            // is null here.
            if (CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == UIGame7Role.enStatus.free_pois)
            {
                CurShowingPage = mDataPayout;
                CurShowingPage.Show();
            }
        }

        public void ClearData()
        {
            mDataHistory.ClearData();
        }


        /// <summary>
        /// 显示数据页
        /// </summary>
        public bool ShowDataPage(enDataPageType a, bool b)
        {
            UIGame7DataBase mPage = null;
            // The current page is closed first in every case, even when the same page is requested
            // again.
            if (CurShowingPage != null)
            {
                CurShowingPage.Close();
            }
            switch (a)
            {
                case enDataPageType.Payout:
                    mPage = mDataPayout;
                    break;
                case enDataPageType.Statistic:
                    mPage = mDataStatistic;
                    break;
                case enDataPageType.History:
                    mPage = mDataHistory;
                    break;
                case enDataPageType.Limit:
                    mPage = mDataLimit;
                    break;
                default:
                    break;
            }

            // With b true the call toggles. Asking for the page already showing, e.g. Payout while
            // Payout is up, leaves it closed, clears CurShowingPage and returns false. With b
            // false that page is shown again.
            if (b)
            {
                if (CurShowingPage != mPage)
                {
                    CurShowingPage = mPage;
                }
                else
                {
                    CurShowingPage = null;
                    return false;
                }
            }
            else
            {
                CurShowingPage = mPage;
            }
            CurShowingPage.Show();
            return true;
        }

        private void OnDestroy()
        {
            mDataPayout = null;
            mDataStatistic = null;
            mDataHistory = null;
            mDataLimit = null;
            CurShowingPage = null;
        }


        public void CloseAllPage()
        {
            // Clearing the reference lets a later SpecialOpen or OpenDefaultPage open a page.
            CurShowingPage = null;
            mDataHistory.Close();
            mDataStatistic.Close();
            mDataPayout.Close();
            mDataLimit.Close();
        }


        public void SetData(enDataPageType a, object b)
        {
            // Values without a case are ignored. Data reaches a page even while it is hidden.
            switch (a)
            {
                case enDataPageType.Payout:
                    mDataPayout.SetData(b);
                    break;
                case enDataPageType.Statistic:
                    mDataStatistic.SetData(b);
                    break;
                case enDataPageType.History:
                    mDataHistory.SetData(b);
                    break;
                case enDataPageType.Limit:
                    mDataLimit.SetData(b);
                    break;
            }
        }

        /// <summary>
        /// 显示整个界面
        /// </summary>
        private void Show()
        {
            // Called on the page instances, so it switches that page's own GameObject, not the
            // container's.
            gameObject.SetActive(true);
        }


        /// <summary>
        /// 隐藏整个界面
        /// </summary>
        private void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
