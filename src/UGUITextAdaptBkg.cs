/*
 * Keeps a Text and a background RectTransform sized to the text along one chosen axis. Start
 * derives a fixed background-to-text margin from the configured minimum sizes. FixedUpdate then
 * checks at most once per m_MonitorTime seconds of real time. Each check compares the text's
 * preferred size with its current size and, if they differ, resizes both rects, falling back to
 * the minimums for short text. The other axis of both rects is always set to its minimum.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UGUI文字框背景随着文字拉伸的脚本
/// </summary>
[RequireComponent(typeof(Text), typeof(RectTransform))]
[AddComponentMenu("UI/背景根据字体自适应", 777)]
public class UGUITextAdaptBkg : MonoBehaviour
{
    /// <summary>
    /// 文字框扩张的方向类型，横向扩张、竖向扩张
    /// </summary>
    private enum ExpandDirection { Horizontal, Vertical }

    /// <summary>
    /// 文字背景
    /// </summary>
    [SerializeField]
    private RectTransform m_bkgRectTf;
    /// <summary>
    /// 最小的文字框宽度
    /// </summary>
    [SerializeField, Tooltip("最小的文字框宽度")]
    private float m_MinTextWidthSize = 80f;
    /// <summary>
    /// 最小的文字框高度
    /// </summary>
    [SerializeField, Tooltip("最小的文字框高度")]
    private float m_MinTextHeightSize = 24f;
    /// <summary>
    /// 最小的文字背景宽度
    /// </summary>
    [SerializeField, Tooltip("最小的文字背景宽度")]
    private float m_MinBkgWidthSize = 100f;
    /// <summary>
    /// 最小的文字背景高度
    /// </summary>
    [SerializeField, Tooltip("最小的文字背景宽度")]
    private float m_MinBkgHeightSize = 24f;
    /// <summary>
    /// 文字框横向/竖向扩张
    /// </summary>
    [SerializeField, Tooltip("文字框横向/竖向扩张")]
    private ExpandDirection m_CurExpanDirectionType;

    /// <summary>
    /// 监控宽度变化的时间间隔
    /// </summary>
    [SerializeField, Tooltip("监控宽度变化的时间间隔"), Range(0f, 1f)]
    private float m_MonitorTime = 0.5f;

    /// <summary>
    /// 文字组件
    /// </summary>
    private Text m_CurText;

    /// <summary>
    /// text矩形区域
    /// </summary>
    private RectTransform m_CurRectTf;

    /// <summary>
    /// 当前时间
    /// </summary>
    private float m_CurTime;

    /// <summary>
    /// 背景与文字的偏移值
    /// </summary>
    private float m_BkgOffsetValue;


    /// <summary>
    /// Caches the components that RequireComponent guarantees, before Start and FixedUpdate use
    /// them.
    /// </summary>
    private void Awake()
    {
        m_CurText = GetComponent<Text>();
        m_CurRectTf = GetComponent<RectTransform>();
    }

    private void Start()
    {
        // The first check runs on the first FixedUpdate after this moment.
        m_CurTime = Time.realtimeSinceStartup;

        if (m_CurExpanDirectionType == ExpandDirection.Horizontal)
        {
            // The margin is computed once here: defaults give 100 - 80 = 20 horizontally and 24 -
            // 24 = 0 vertically, and later changes to the minimums do not update it.
            m_BkgOffsetValue = m_MinBkgWidthSize - m_MinTextWidthSize;
        }
        else
        {
            m_BkgOffsetValue = m_MinBkgHeightSize - m_MinTextHeightSize;
        }
    }

    private void FixedUpdate()
    {
        // m_CurTime holds the time of the next check; an m_MonitorTime of 0 checks on every
        // FixedUpdate.
        if (m_CurTime < Time.realtimeSinceStartup)
        {
            //时间已到
            m_CurTime = Time.realtimeSinceStartup + m_MonitorTime;

            if (m_CurExpanDirectionType == ExpandDirection.Horizontal)
            {
                //横向扩张

                //文本宽度，用这个而不用m_CurRectTf.sizeDelta.x是因为字符可能因横向被压缩而缺失，那么X轴方向获取到的就不是文本的矩形区域，而是游戏窗口矩形的X轴
                float textWidthTmp = m_CurText.preferredWidth;
                if (Mathf.Abs(textWidthTmp - m_CurText.rectTransform.sizeDelta.x) <= 0.0375f)
                {
                    //和当前宽度只有一个文字右缘线宽度的距离，就忽略
                    return;
                }

                // Text no wider than the minimum gets the minimum sizes. Wider text sets the text
                // width to its preferred width and the background to that plus the margin, so with
                // defaults 150 gives text 150 and background 170.
                if (textWidthTmp <= m_MinTextWidthSize)
                {
                    m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, m_MinTextHeightSize);
                    m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, m_MinBkgHeightSize);
                }
                else
                {
                    m_CurText.rectTransform.sizeDelta = new Vector2(textWidthTmp, m_MinTextHeightSize);
                    m_bkgRectTf.sizeDelta = new Vector2(textWidthTmp + m_BkgOffsetValue, m_MinBkgHeightSize);
                }
            }
            else
            {
                //竖向扩张
                float textHeightTmp = m_CurText.preferredHeight;
                if (Mathf.Abs(textHeightTmp - m_CurText.rectTransform.sizeDelta.y) <= 0.0375f)
                {
                    //和当前高度差距极小，就忽略
                    return;
                }

                // Same rule on height: with defaults a preferred height of 60 gives text 60 and
                // background 60 plus the 0 margin, while anything up to 24 gets the minimums.
                if (textHeightTmp <= m_MinTextHeightSize)
                {
                    m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, m_MinTextHeightSize);
                    m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, m_MinBkgHeightSize);
                }
                else
                {
                    m_CurText.rectTransform.sizeDelta = new Vector2(m_MinTextWidthSize, textHeightTmp);
                    m_bkgRectTf.sizeDelta = new Vector2(m_MinBkgWidthSize, textHeightTmp + m_BkgOffsetValue);
                }
            }
        }
    }
}
