/*
 * Keeps a separate Scrollbar and this object's ScrollRect in step along one axis chosen in the
 * inspector. Awake caches the ScrollRect. Start locks scrolling to that axis and subscribes both
 * controls, so a change on either one is written to the other. Show moves both to a given position
 * at once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class UIGame13CustomizeSlide : MonoBehaviour
{
    public enum ScrollForward
    {
        Horizontal,

        Vertical
    }

    /// <summary>
    /// The axis flags are applied once in Start, so changing this field afterwards does not re-lock
    /// the ScrollRect.
    /// </summary>
    [SerializeField] private UIGame13CustomizeSlide.ScrollForward m_enScrollForward =
        UIGame13CustomizeSlide.ScrollForward.Vertical;

    [SerializeField] private Scrollbar m_ScrollBar;

    [SerializeField] private float m_StartValue = 1f;

    private ScrollRect m_ScrollRect;

    private void Awake()
    {
        this.m_ScrollRect = base.GetComponent<ScrollRect>();
    }

    /// <summary>
    /// Copies the rect's normalized position on the chosen axis into the scrollbar, mirroring
    /// excute in the other direction.
    /// </summary>
    private void OnScrollRectChanged(Vector2 value)
    {
        switch (this.m_enScrollForward)
        {
            case UIGame13CustomizeSlide.ScrollForward.Horizontal:
                this.m_ScrollBar.value = value.x;
                break;
            case UIGame13CustomizeSlide.ScrollForward.Vertical:
                this.m_ScrollBar.value = value.y;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Normalized positions run from 0 to 1, so only 0 and 1 are useful ints here. For a vertical
    /// slide, Show(1) moves to the top and Show(0) to the bottom.
    /// </summary>
    public void Show(int value)
    {
        this.m_ScrollBar.value = (float)value;
        switch (this.m_enScrollForward)
        {
            case UIGame13CustomizeSlide.ScrollForward.Horizontal:
                this.m_ScrollRect.horizontalNormalizedPosition = (float)value;
                break;
            case UIGame13CustomizeSlide.ScrollForward.Vertical:
                this.m_ScrollRect.verticalNormalizedPosition = (float)value;
                break;
            default:
                break;

        }
    }

    private void Start()
    {
        switch (this.m_enScrollForward)
        {
            case UIGame13CustomizeSlide.ScrollForward.Horizontal:
                this.m_ScrollRect.horizontal = true;
                this.m_ScrollRect.vertical = false;
                break;
            case UIGame13CustomizeSlide.ScrollForward.Vertical:
                this.m_ScrollRect.horizontal = false;
                this.m_ScrollRect.vertical = true;
                break;
            default:
                break;
        }

        // Listeners are added in Start, so Show works after Awake but the two controls only follow
        // each other from Start on.
        this.m_ScrollBar.onValueChanged.AddListener(new UnityAction<float>(this.excute));
        this.m_ScrollRect.onValueChanged.AddListener(new UnityAction<Vector2>(this.OnScrollRectChanged));
    }

    private void excute(float value)
    {
        switch (this.m_enScrollForward)
        {
            case UIGame13CustomizeSlide.ScrollForward.Horizontal:
                this.m_ScrollRect.horizontalNormalizedPosition = value;
                break;
            case UIGame13CustomizeSlide.ScrollForward.Vertical:
                this.m_ScrollRect.verticalNormalizedPosition = value;
                break;
            default:
                break;
        }
    }

    private void OnDestroy()
    {
        this.m_ScrollBar = null;
        this.m_ScrollRect = null;
    }
}
