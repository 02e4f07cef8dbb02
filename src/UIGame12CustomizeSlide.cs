/*
 * Keeps a separate Scrollbar and the ScrollRect on the same GameObject in step along a single
 * axis. Awake caches the ScrollRect, which RequireComponent guarantees exists. Start locks
 * scrolling to the chosen axis and wires listeners both ways, so dragging either control moves the
 * other. SetScrollValue lets callers jump both controls at once.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]

public sealed class UIGame12CustomizeSlide : MonoBehaviour
{
    public enum enForwardType
    {
        Horizontal,
        Vertical,
    };

    [SerializeField]
    private enForwardType m_enScrollForward = enForwardType.Vertical;

    [SerializeField]
    private Scrollbar m_ScrollBar;

    private ScrollRect m_ScrollRect;

    [SerializeField]
    private float m_StartValue = 1.0f;

    private void OnScrollBarvalueChange(float v)
    {
        switch (m_enScrollForward)
        {
            case enForwardType.Horizontal:
                m_ScrollRect.horizontalNormalizedPosition = v;
                break;
            case enForwardType.Vertical:
                m_ScrollRect.verticalNormalizedPosition = v;
                break;
            default:
                break;
        }
    }

    void Start()
    {
        switch (m_enScrollForward)
        {
            case enForwardType.Horizontal:
                m_ScrollRect.horizontal = true;
                m_ScrollRect.vertical = false;
                break;
            case enForwardType.Vertical:
                m_ScrollRect.horizontal = false;
                m_ScrollRect.vertical = true;
                break;
            default:
                break;
        }
        // Both listeners are needed: this one follows bar drags, and the next one follows content
        // drags.
        m_ScrollBar.onValueChanged.AddListener(OnScrollBarvalueChange);

        m_ScrollRect.onValueChanged.AddListener(OnScrollRectValueChange);
    }

    private void OnScrollRectValueChange(Vector2 v)
    {
        switch (m_enScrollForward)
        {
            case enForwardType.Horizontal:
                m_ScrollBar.value = v.x;
                break;
            case enForwardType.Vertical:
                m_ScrollBar.value = v.y;
                break;
            default:
                break;
        }
    }

    private void OnDestroy()
    {
        m_ScrollBar = null;
        m_ScrollRect = null;
    }

    private void Awake()
    {
        m_ScrollRect = this.GetComponent<ScrollRect>();
    }

    /// <summary>
    /// Normalized positions run from 0 to 1, so an int argument in practice picks an end. On the
    /// vertical axis, 1 is the top and 0 is the bottom. The null check returns early if this is
    /// called before Awake or after OnDestroy.
    /// </summary>
    public void SetScrollValue(int a)
    {
        if (m_ScrollRect == null || m_ScrollBar == null)
        {
            return;
        }
        m_ScrollBar.value = a;
        switch (m_enScrollForward)
        {
            case enForwardType.Horizontal:
                m_ScrollRect.horizontalNormalizedPosition = (float)a;
                break;
            case enForwardType.Vertical:
                m_ScrollRect.verticalNormalizedPosition = (float)a;
                break;
            default:
                break;
        }
    }
}
