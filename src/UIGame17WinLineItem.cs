/*
 * Shows one coloured win-line marker built from serialized UI images. ShowWinLine and
 * ShowWinLineWithCount run the same steps. Each stores the line type, then a Box lights the light
 * box plus one sort-line image, while a LongLine lights one long-line image, each image chosen by
 * a LinePosition. A count of zero or more is written to the text. Showing never turns images off,
 * so clear the marker with ResetWinLine or ClearWinLine, which also match step for step, before
 * showing it at another position.
 */
using UnityEngine;
using UnityEngine.UI;

internal sealed class UIGame17WinLineItem : MonoBehaviour
{
    /// <summary>
    /// Values run 0 to 10 in declaration order. With the base described below, a move of 1 gives 3
    /// + 1 = 4 (LeftBot) and 8 - 1 = 7 (RightTop). None and the Max members match no case in
    /// ShowSortLine or ShowLongLine, so they light no image.
    /// </summary>
    internal enum LinePosition
    {
        None,
        LeftTopMax,

        LeftTop,
        LeftMid,
        LeftBot,

        LeftBotMax,

        RightTopMax,

        RightTop,
        RightMid,
        RightBot,

        RightBotMax,

        /// <summary>
        /// The base of the line directions between neighbouring reels: base + move (-2..2) is a
        /// Left* member, base + 5 - move a Right* one. Its value is LeftMid's.
        /// </summary>
        RightMidToLeftUp = 3,
    }

    internal enum WinLineType
    {
        None,
        Box,
        LongLine,
    }

    /// <summary>
    /// This and both roots below must be assigned, because they are used without a null check; the
    /// line images and the count text are checked.
    /// </summary>
    [SerializeField] Image m_LightBoxImg = default;

    [Space(10)]
    [Header("Line root")]
    [SerializeField] GameObject m_BigLineRoot = default;
    [SerializeField] GameObject m_SortLineRoot = default;

    [Space(10)]
    [Header("Sort line")]
    [SerializeField] Image m_SortLineTopImg = default;
    [SerializeField] Image m_SortLineMidImg = default;
    [SerializeField] Image m_SortLineBotImg = default;

    [Space(10)]
    [Header("Long line")]
    [SerializeField] Image m_LongLineLeftTopImg = default;
    [SerializeField] Image m_LongLineLeftMidImg = default;
    [SerializeField] Image m_LongLineLeftBotImg = default;
    [SerializeField] Image m_LongLineRightTopImg = default;
    [SerializeField] Image m_LongLineRightMidImg = default;
    [SerializeField] Image m_LongLineRightBotImg = default;

    [Space(10)]
    [Header("Line count")]
    [SerializeField] Text m_LineCountText = default;

    /// <summary>
    /// Holds the last type passed to a Show call, or None after a reset. It records the request
    /// even when no image could be lit.
    /// </summary>
    WinLineType _enWinLineStatus;

    /// <summary>
    /// Returns the marker to its hidden state: both roots off, the light box and every line image
    /// disabled, the count text emptied.
    /// </summary>
    internal void ResetWinLine()
    {
        _enWinLineStatus = WinLineType.None;

        m_LightBoxImg.enabled = false;

        m_BigLineRoot.SetActive(false);
        m_SortLineRoot.SetActive(false);

        HideSortLineImages();
        HideLongLineImages();

        if (m_LineCountText != null)
        {
            m_LineCountText.text = string.Empty;
        }
    }

    /// <summary>
    /// Hides only the sort line and leaves the light box, long line, count and stored type as they
    /// are; CollapseSortLine does the same.
    /// </summary>
    internal void HideSortLine()
    {
        m_SortLineRoot.SetActive(false);

        HideSortLineImages();
    }

    void ShowLightBox(Color color)
    {
        m_LightBoxImg.enabled = true;

        m_LightBoxImg.color = color;
    }

    internal void CollapseSortLine()
    {
        m_SortLineRoot.SetActive(false);

        HideSortLineImages();
    }

    /// <summary>
    /// Activates the sort-line root for any position, but only RightTop, RightMid or RightBot
    /// enable an image. A Left or Max position therefore leaves the root active with nothing lit in
    /// it.
    /// </summary>
    void ShowSortLine(Color color, LinePosition position = LinePosition.None)
    {
        m_SortLineRoot.SetActive(true);

        switch (position)
        {
            case LinePosition.RightTop:
                if (m_SortLineTopImg != null)
                {
                    m_SortLineTopImg.enabled = true;
                    m_SortLineTopImg.color = color;
                }
                break;

            case LinePosition.RightMid:
                if (m_SortLineMidImg != null)
                {
                    m_SortLineMidImg.enabled = true;
                    m_SortLineMidImg.color = color;
                }
                break;

            case LinePosition.RightBot:
                if (m_SortLineBotImg != null)
                {
                    m_SortLineBotImg.enabled = true;
                    m_SortLineBotImg.color = color;
                }
                break;
        }
    }

    /// <summary>
    /// The count text changes only for count 0 or more, so the default -1 keeps the previous
    /// number. A None type stores None and lights nothing but still writes the count.
    /// </summary>
    internal void ShowWinLine(Color color, WinLineType lineType, LinePosition position = LinePosition.None, int count = -1)
    {
        _enWinLineStatus = lineType;
        switch (lineType)
        {
            case WinLineType.Box:
                ShowLightBox(color);

                ShowSortLine(color, position);
                break;

            case WinLineType.LongLine:
                ShowLongLine(color, position);
                break;
        }

        if (m_LineCountText != null && count >= 0)
        {
            m_LineCountText.text = count.ToString();
        }
    }

    void HideLongLineImages()
    {
        if (m_LongLineLeftTopImg != null)
        {
            m_LongLineLeftTopImg.enabled = false;
        }

        if (m_LongLineLeftMidImg != null)
        {
            m_LongLineLeftMidImg.enabled = false;
        }

        if (m_LongLineLeftBotImg != null)
        {
            m_LongLineLeftBotImg.enabled = false;
        }

        if (m_LongLineRightTopImg != null)
        {
            m_LongLineRightTopImg.enabled = false;
        }

        if (m_LongLineRightMidImg != null)
        {
            m_LongLineRightMidImg.enabled = false;
        }

        if (m_LongLineRightBotImg != null)
        {
            m_LongLineRightBotImg.enabled = false;
        }
    }

    /// <summary>
    /// Runs the same steps as ResetWinLine.
    /// </summary>
    internal void ClearWinLine()
    {
        _enWinLineStatus = WinLineType.None;

        m_LightBoxImg.enabled = false;

        m_BigLineRoot.SetActive(false);
        m_SortLineRoot.SetActive(false);

        HideSortLineImages();
        HideLongLineImages();

        if (m_LineCountText != null)
        {
            m_LineCountText.text = string.Empty;
        }
    }

    internal WinLineType GetWinLineStatus()
    {
        return _enWinLineStatus;
    }

    /// <summary>
    /// Activates the long-line root for any position. The six non-Max Left and Right positions each
    /// map to one image; for example, LeftMid (3) lights m_LongLineLeftMidImg, while None and the
    /// Max positions light none.
    /// </summary>
    void ShowLongLine(Color color, LinePosition position = LinePosition.None)
    {
        m_BigLineRoot.SetActive(true);

        switch (position)
        {
            case LinePosition.LeftTop:
                if (m_LongLineLeftTopImg != null)
                {
                    m_LongLineLeftTopImg.enabled = true;
                    m_LongLineLeftTopImg.color = color;
                }
                break;

            case LinePosition.LeftMid:
                if (m_LongLineLeftMidImg != null)
                {
                    m_LongLineLeftMidImg.enabled = true;
                    m_LongLineLeftMidImg.color = color;
                }
                break;

            case LinePosition.LeftBot:
                if (m_LongLineLeftBotImg != null)
                {
                    m_LongLineLeftBotImg.enabled = true;
                    m_LongLineLeftBotImg.color = color;
                }
                break;

            case LinePosition.RightTop:
                if (m_LongLineRightTopImg != null)
                {
                    m_LongLineRightTopImg.enabled = true;
                    m_LongLineRightTopImg.color = color;
                }
                break;

            case LinePosition.RightMid:
                if (m_LongLineRightMidImg != null)
                {
                    m_LongLineRightMidImg.enabled = true;
                    m_LongLineRightMidImg.color = color;
                }
                break;

            case LinePosition.RightBot:
                if (m_LongLineRightBotImg != null)
                {
                    m_LongLineRightBotImg.enabled = true;
                    m_LongLineRightBotImg.color = color;
                }
                break;
        }
    }

    /// <summary>
    /// Runs the same steps as ShowWinLine.
    /// </summary>
    internal void ShowWinLineWithCount(Color color, WinLineType lineType, LinePosition position = LinePosition.None, int count = -1)
    {
        _enWinLineStatus = lineType;
        switch (lineType)
        {
            case WinLineType.Box:
                ShowLightBox(color);

                ShowSortLine(color, position);
                break;

            case WinLineType.LongLine:
                ShowLongLine(color, position);
                break;
        }

        if (m_LineCountText != null && count >= 0)
        {
            m_LineCountText.text = count.ToString();
        }
    }

    /// <summary>
    /// Returns the same stored value as GetWinLineStatus.
    /// </summary>
    internal WinLineType GetLineStatus()
    {
        return _enWinLineStatus;
    }

    /// <summary>
    /// Disables the three sort-line images and leaves the active state of m_SortLineRoot to the
    /// caller.
    /// </summary>
    void HideSortLineImages()
    {
        if (m_SortLineTopImg != null)
        {
            m_SortLineTopImg.enabled = false;
        }

        if (m_SortLineMidImg != null)
        {
            m_SortLineMidImg.enabled = false;
        }

        if (m_SortLineBotImg != null)
        {
            m_SortLineBotImg.enabled = false;
        }
    }
}
