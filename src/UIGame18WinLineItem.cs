/*
 * Draws one win-line marker in the UI: either a tinted highlight box with one short line, or one
 * long line, plus an optional count label. The marker's status is kept in a field. ShowLine and
 * DisplayLine record that status and pass the colour and position to private helpers, which switch
 * on the position to pick a single image to enable and tint. The show helpers only ever turn
 * images on and never turn any off. Because of that, a caller moving the marker to a new position
 * should call ResetLine or ClearLine first, or the old and new images stay visible together.
 */
using UnityEngine;
using UnityEngine.UI;

internal sealed class UIGame18WinLineItem : MonoBehaviour
{
    /// <summary>
    /// Positions are matched only by the show methods' switch statements. LeftTopMax, LeftBotMax,
    /// RightTopMax and RightBotMax have no case in either method, so passing them activates a root
    /// without enabling any image.
    /// </summary>
    internal enum LinePosition
    {
        None = 0,
        LeftTopMax = 1,
        LeftTop = 2,
        LeftMid = 3,
        LeftBot = 4,
        LeftBotMax = 5,
        RightTopMax = 6,
        RightTop = 7,
        RightMid = 8,
        RightBot = 9,
        RightBotMax = 10,
    }

    /// <summary>
    /// Selects the drawing path in ShowLine and DisplayLine. Box lights the box and a short line,
    /// LongLine draws a long line, and None draws nothing.
    /// </summary>
    internal enum LineStatus
    {
        None = 0,
        Box = 1,
        LongLine = 2,
    }

    /// <summary>
    /// 盒子閃爍
    /// </summary>
    [SerializeField]
    private Image m_LightBoxImg;

    /// <summary>
    /// Neither root object is null-checked anywhere in this class, so both must be assigned in the
    /// Inspector or the show and reset methods will throw.
    /// </summary>
    [Space(10)]
    [Header("Line root")]
    [SerializeField]
    private GameObject m_BigLineRoot;
    [SerializeField]
    private GameObject m_SortLineRoot;

    /// <summary>
    /// 短線
    /// </summary>
    [Space(10)]
    [Header("Sort line")]
    [SerializeField]
    private Image m_SortLineTopImg = null;

    [SerializeField]
    private Image m_SortLineMidImg = null;

    [SerializeField]
    private Image m_SortLineBotImg = null;

    /// <summary>
    /// 長線
    /// </summary>
    [Space(10)]
    [Header("Long line")]
    [SerializeField]
    private Image m_LongLineLeftTopImg = null;

    [SerializeField]
    private Image m_LongLineLeftMidImg = null;

    [SerializeField]
    private Image m_LongLineLeftBotImg = null;

    [SerializeField]
    private Image m_LongLineRightTopImg = null;

    [SerializeField]
    private Image m_LongLineRightMidImg = null;

    [SerializeField]
    private Image m_LongLineRightBotImg = null;

    /// <summary>
    /// 數量
    /// </summary>
    [Space(10)]
    [Header("Line count")]
    [SerializeField]
    private Text m_LineCountText = null;

    /// <summary>
    /// Written only by the show, reset and clear methods; the sort-line hide methods leave it
    /// unchanged. It starts as None.
    /// </summary>
    private LineStatus _enWinLineStatus = LineStatus.None;

    /// <summary>
    /// Returns the marker to its blank state: status None, box, both roots and every line image
    /// hidden, and the count text emptied.
    /// </summary>
    internal void ResetLine()
    {
        _enWinLineStatus = LineStatus.None;

        // Unlike the line images, the box image has no null check, so it must be assigned.
        m_LightBoxImg.enabled = false;

        m_BigLineRoot.SetActive(false);

        m_SortLineRoot.SetActive(false);

        // The child images are disabled as well as their roots. Otherwise a later show that
        // reactivates a root would bring back any image left enabled from an earlier call.
        HideSortLineImages();

        HideLongLineImages();

        if (m_LineCountText != null)
        {
            m_LineCountText.text = string.Empty;
        }
    }

    internal UIGame18WinLineItem.LineStatus GetLineStatus()
    {
        return _enWinLineStatus;
    }

    /// <summary>
    /// Activates the long-line root and then enables and tints at most one of the six long images.
    /// The Max positions and None match no case, so only the root becomes active.
    /// </summary>
    private void ShowLongLine(UnityEngine.Color color, UIGame18WinLineItem.LinePosition position = UIGame18WinLineItem.LinePosition.None)
    {
        m_BigLineRoot.SetActive(true);
        switch (position)
        {
            case UIGame18WinLineItem.LinePosition.LeftTop:
                {
                    if (m_LongLineLeftTopImg != null)
                    {
                        m_LongLineLeftTopImg.enabled = true;
                        m_LongLineLeftTopImg.color = color;
                    }
                }
                break;
            case UIGame18WinLineItem.LinePosition.LeftMid:
                {
                    if (m_LongLineLeftMidImg != null)
                    {
                        m_LongLineLeftMidImg.enabled = true;
                        m_LongLineLeftMidImg.color = color;
                    }
                }
                break;
            case UIGame18WinLineItem.LinePosition.LeftBot:
                {
                    if (m_LongLineLeftBotImg != null)
                    {
                        m_LongLineLeftBotImg.enabled = true;
                        m_LongLineLeftBotImg.color = color;
                    }
                }
                break;
            case UIGame18WinLineItem.LinePosition.RightTop:
                {
                    if (m_LongLineRightTopImg != null)
                    {
                        m_LongLineRightTopImg.enabled = true;
                        m_LongLineRightTopImg.color = color;
                    }
                }
                break;
            case UIGame18WinLineItem.LinePosition.RightMid:
                {
                    if (m_LongLineRightMidImg != null)
                    {
                        m_LongLineRightMidImg.enabled = true;

                        m_LongLineRightMidImg.color = color;
                    }
                }
                break;
            case UIGame18WinLineItem.LinePosition.RightBot:
                {
                    if (m_LongLineRightBotImg != null)
                    {
                        m_LongLineRightBotImg.enabled = true;
                        m_LongLineRightBotImg.color = color;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The box gets the same colour as the line drawn with it, so both parts of a Box marker match.
    /// </summary>
    private void ShowLightBox(UnityEngine.Color color)
    {
        m_LightBoxImg.enabled = true;

        m_LightBoxImg.color = color;
    }

    /// <summary>
    /// Returns the same field as GetLineStatus.
    /// </summary>
    internal UIGame18WinLineItem.LineStatus GetCurrentStatus()
    {
        return _enWinLineStatus;
    }

    private void HideLongLineImages()
    {
        // 左線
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

        // 右線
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

    private void HideSortLineImages()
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

    /// <summary>
    /// Records the status, then draws it. With status None, nothing is drawn, but the status still
    /// becomes None and the count can still be written.
    /// </summary>
    internal void ShowLine(UnityEngine.Color color, UIGame18WinLineItem.LineStatus status, UIGame18WinLineItem.LinePosition position = UIGame18WinLineItem.LinePosition.None, int count = -1)
    {
        // The status is stored before the switch, so it reflects what was requested even when the
        // position matches no image.
        _enWinLineStatus = status;

        switch (status)
        {
            case UIGame18WinLineItem.LineStatus.Box:
                {
                    ShowLightBox(color);

                    ShowSortLine(color, position);
                }
                break;
            case UIGame18WinLineItem.LineStatus.LongLine:
                {
                    ShowLongLine(color, position);
                }
                break;
        }

        // A negative count, including the default of -1, leaves the existing text unchanged; only
        // the reset and clear methods empty it. A count of 0 shows "0", and a count of 12 shows
        // "12".
        if (m_LineCountText != null && count >= 0)
        {
            m_LineCountText.text = count.ToString();
        }
    }

    /// <summary>
    /// Same body as ShowLine, with the same status, position and count handling.
    /// </summary>
    internal void DisplayLine(UnityEngine.Color color, UIGame18WinLineItem.LineStatus status, UIGame18WinLineItem.LinePosition position = UIGame18WinLineItem.LinePosition.None, int count = -1)
    {
        _enWinLineStatus = status;

        switch (status)
        {
            case UIGame18WinLineItem.LineStatus.Box:
                {
                    ShowLightBox(color);

                    ShowSortLine(color, position);
                }
                break;
            case UIGame18WinLineItem.LineStatus.LongLine:
                {
                    ShowLongLine(color, position);
                }
                break;
        }

        if (m_LineCountText != null && count >= 0)
        {
            m_LineCountText.text = count.ToString();
        }
    }

    /// <summary>
    /// Same steps as ResetLine, in the same order.
    /// </summary>
    internal void ClearLine()
    {
        _enWinLineStatus = LineStatus.None;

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
    /// Hides only the short-line root and images. The light box, the long lines, the count text and
    /// the stored status stay as they are, so GetLineStatus can still report Box afterwards.
    /// </summary>
    internal void HideSortLineRoot()
    {
        m_SortLineRoot.SetActive(false);

        HideSortLineImages();
    }

    /// <summary>
    /// Only the Right positions map to short lines: RightTop to the top image, RightMid to the
    /// middle and RightBot to the bottom. A Left position with status Box lights the box and the
    /// root but no short line.
    /// </summary>
    private void ShowSortLine(UnityEngine.Color color, UIGame18WinLineItem.LinePosition position = UIGame18WinLineItem.LinePosition.None)
    {
        m_SortLineRoot.SetActive(true);
        switch (position)
        {
            case UIGame18WinLineItem.LinePosition.RightTop:
                {
                    if (m_SortLineTopImg != null)
                    {
                        m_SortLineTopImg.enabled = true;
                        m_SortLineTopImg.color = color;
                    }
                }
                break;
            case UIGame18WinLineItem.LinePosition.RightMid:
                {
                    if (m_SortLineMidImg != null)
                    {
                        m_SortLineMidImg.enabled = true;
                        m_SortLineMidImg.color = color;
                    }
                }
                break;
            case UIGame18WinLineItem.LinePosition.RightBot:
                {
                    if (m_SortLineBotImg != null)
                    {
                        m_SortLineBotImg.enabled = true;
                        m_SortLineBotImg.color = color;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Same body as HideSortLineRoot.
    /// </summary>
    internal void CloseSortLine()
    {
        m_SortLineRoot.SetActive(false);

        HideSortLineImages();
    }
}
