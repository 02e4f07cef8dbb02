/*
 * Pages a ScrollRect one page at a time with left and right buttons, where one page is the size of
 * the ScrollRect's own rect. Every seventh frame Update recounts the pages from the content size.
 * When the count changes, it shows or hides the buttons, rebuilds the table of normalized scroll
 * positions per page and derives the current page from the scroll position again. A click passes a
 * short cooldown, reads the current page back from the scroll position, steps it by one, clamps it
 * and jumps the normalized position straight to that page's table entry.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UGUI用ScrollRect来实现翻页功能， 需在允许的方向上添加LayoutGroup组件
/// </summary>
public class UGUIScrollTurnBtnScp : MonoBehaviour
{
    /// <summary>
    /// 获取可滚动翻页区
    /// </summary>
    [SerializeField]
    private ScrollRect m_ScrollRect;
    
    /// <summary>
    /// 向左翻页按钮
    /// </summary>
    [SerializeField]
    private Button m_LeftBtn;
    
    /// <summary>
    /// 向右翻页按钮
    /// </summary>
    [SerializeField]
    private Button m_RightBtn;

    /// <summary>
    /// Cached in Start; its sizeDelta is the page size that CheckPageTotal divides the content size
    /// by.
    /// </summary>
    private RectTransform _scrollRectTF;
    
    /// <summary>
    /// 当前页值, 不行就用浮点数计算
    /// </summary>
    private int _pageIndex;

    /// <summary>
    /// 平均分割的可翻页值
    /// </summary>
    private float[] _pageValInScroll = new float[1];

    /// <summary>
    /// 点击按钮冷却时间
    /// </summary>
    private float _clickColdTime = 0.1f;

    /// <summary>
    /// 总页面数量
    /// </summary>
    private int _pageTotal;

    /// <summary>
    /// 最近点击时间
    /// </summary>
    private float _lastClickTime;

    /// <summary>
    /// 向右翻页
    /// </summary>
    private void OnClickRightBtn()
    {
        if (!CanClick())
        {
            return;
        }

        // _lastClickTime holds the time the cooldown ends, not the time of the click, so further
        // clicks are ignored until 0.1 seconds after the last accepted one.
        _lastClickTime = Time.time + _clickColdTime;
        Turn(1);
    }

    /// <summary>
    /// 点击冷却是否已结束
    /// </summary>
    private bool CanClick()
    {
        return _lastClickTime < Time.time;
    }

    /// <summary>
    /// 按增量翻页, 并定位到目标页的位置
    /// </summary>
    /// <param name="inc"></param>
    private void Turn(int inc)
    {
        // The page is first read back from the scroll position, so a drag since the last click is
        // honoured and the step starts from the page actually shown.
        UpdatePosition();
        _pageIndex += inc;
        // Clamping keeps the index inside the table, so clicking past the first or last page
        // leaves it there.
        _pageIndex = Mathf.Clamp(_pageIndex, 0, _pageTotal - 1);

        // Only one axis moves; a ScrollRect with both axes enabled is paged horizontally.
        if (m_ScrollRect.horizontal)
        {
            m_ScrollRect.normalizedPosition = new Vector2(
                _pageValInScroll[_pageIndex], m_ScrollRect.normalizedPosition.y);
        }
        else if (m_ScrollRect.vertical)
        {
            m_ScrollRect.normalizedPosition = new Vector2(m_ScrollRect.normalizedPosition.x,
                _pageValInScroll[_pageIndex]);
        }

        // Derives the index from the new position again, so it matches what is now shown.
        UpdatePosition();
    }

    private void OnClickLeftBtn()
    {
        if (!CanClick())
        {
            return;
        }

        _lastClickTime = Time.time + _clickColdTime;
        Turn(-1);
    }

    /// <summary>
    /// Drops the listeners added in Start.
    /// </summary>
    private void OnDestroy()
    {
        m_LeftBtn.onClick.RemoveListener(OnClickLeftBtn);
        m_RightBtn.onClick.RemoveListener(OnClickRightBtn);
    }

    /// <summary>
    /// 不足一页
    /// </summary>
    private void SetPageState_0()
    {
        m_LeftBtn.gameObject.SetActive(false);
        m_RightBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// 页数足够, 显示翻页按钮
    /// </summary>
    private void SetPageState_GreenArrow()
    {
        m_LeftBtn.gameObject.SetActive(true);
        m_RightBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 计算每一页对应的滚动位置
    /// </summary>
    private void CalculatePageIndex(int pageCount)
    {
        if (pageCount <= 1)
        {
            return;
        }

        // Pages are spread evenly over 0..1: 3 pages give 0, 0.5, 1 and 5 give 0, 0.25, 0.5, 0.75,
        // 1. The last entry is set directly to 1, so the summing loop never touches it.
        _pageTotal = pageCount;
        _pageValInScroll = new float[_pageTotal];
        _pageValInScroll[0] = 0;
        _pageValInScroll[1] = 1.0f / (pageCount - 1);
        _pageValInScroll[_pageTotal - 1] = 1;
        for (int i = 2; i < _pageTotal - 1; ++i)
        {
            _pageValInScroll[i] = _pageValInScroll[i - 1] + _pageValInScroll[1];
        }

        // Vertical normalized position is 1 at the top, so the table is flipped to keep page 0 at
        // the top: 3 pages become 1, 0.5, 0.
        if (m_ScrollRect.vertical)
        {
            for (int i = 0; i < _pageTotal; ++i)
            {
                _pageValInScroll[i] = 1 - _pageValInScroll[i];
            }
        }
    }

    private void Start()
    {
        _scrollRectTF = m_ScrollRect.transform.GetComponent<RectTransform>();
        m_LeftBtn.onClick.AddListener(OnClickLeftBtn);
        m_RightBtn.onClick.AddListener(OnClickRightBtn);
    }

    private void Update()
    {
        // Page count is only polled every seventh frame.
        if (Time.frameCount % 7 == 0)
        {
            int pageTotal_temp = CheckPageTotal();
            // -1 means the count is unchanged, so nothing is redone.
            if (pageTotal_temp != -1)
            {
                if (pageTotal_temp == 1)
                {
                    SetPageState_0();
                    _pageIndex = 0;
                    // A single page needs no table; the buttons are hidden and the index reset.
                    _pageTotal = 1;
                }
                else
                {
                    SetPageState_GreenArrow();
                    CalculatePageIndex(pageTotal_temp);
                    UpdatePosition();
                }
            }
        }
    }


    private void UpdatePosition()
    {
        _pageIndex = Mathf.Max(0, _pageTotal - 1);
        for (int i = 0; i < _pageTotal; ++i)
        {
            // Finds the first page boundary past the current scroll position and takes the page
            // before it. If no boundary matches, the last page is taken.
            if (m_ScrollRect.horizontal && (m_ScrollRect.normalizedPosition.x < _pageValInScroll[i]) ||
                m_ScrollRect.vertical && (m_ScrollRect.normalizedPosition.y > _pageValInScroll[i]))
            {
                // With table 0, 0.5, 1 and x = 0.3, the first entry above x is 0.5 at i = 1,
                // giving page 0; x = 0.5 first passes at i = 2, giving page 1.
                _pageIndex = i - 1;
                if (_pageIndex < 0)
                {
                    _pageIndex = 0;
                }

                break;
            }
        }
    }

    /// <summary>
    /// 检查页数
    /// </summary>
    private int CheckPageTotal()
    {
        int total = 0;
        if (m_ScrollRect.horizontal)
        {
            // Example: content 1000 wide in a 400 wide view gives ceil(2.5) = 3 pages, so a
            // partial page counts as a whole one.
            total = Mathf.CeilToInt(m_ScrollRect.content.sizeDelta.x / _scrollRectTF.sizeDelta.x);
        }
        else if (m_ScrollRect.vertical)
        {
            total = Mathf.CeilToInt(m_ScrollRect.content.sizeDelta.y / _scrollRectTF.sizeDelta.y);
        }

        // Returns -1 when the count equals the stored _pageTotal, which Update reads as no change.
        return total == _pageTotal ? -1 : total;
    }
}
