// Stand-in for the engine's ScrollRect (UnityEngine.UI): the normalized position and the content's place follow each
// other (content scrolled inside the viewport, or the ScrollRect's own rectangle); a change raises onValueChanged.
// No dragging or inertia.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        [SerializeField] RectTransform m_Content;
        [SerializeField] bool m_Horizontal = true;
        [SerializeField] bool m_Vertical = true;
        public RectTransform content => m_Content;
        public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
        public bool vertical { get => m_Vertical; set => m_Vertical = value; }

        // the position last set, given back on an axis where the content does not exceed the view
        Vector2 m_Position = new Vector2(0f, 1f);

        public Vector2 normalizedPosition
        {
            get => new Vector2(GetAxis(0), GetAxis(1));
            set
            {
                var old = normalizedPosition;
                m_Position = value;
                SetAxis(0, value.x);
                SetAxis(1, value.y);
                if (normalizedPosition != old) onValueChanged.Invoke(normalizedPosition);
            }
        }
        public float horizontalNormalizedPosition { get => GetAxis(0); set => normalizedPosition = new Vector2(value, GetAxis(1)); }
        public float verticalNormalizedPosition { get => GetAxis(1); set => normalizedPosition = new Vector2(GetAxis(0), value); }

        RectTransform View => transform as RectTransform;

        // how far the content goes beyond the view on an axis, and the content's low edge inside the view
        bool Measure(int axis, out float hidden, out float contentMin, out float viewMin)
        {
            hidden = contentMin = viewMin = 0f;
            if (m_Content == null || View == null) return false;
            var view = View.rect; var c = m_Content.rect;
            hidden = c.size[axis] - view.size[axis];
            contentMin = m_Content.localPosition[axis] + (axis == 0 ? c.xMin : c.yMin);
            viewMin = axis == 0 ? view.xMin : view.yMin;
            return hidden > 0.001f;
        }

        float GetAxis(int axis) => Measure(axis, out var hidden, out var contentMin, out var viewMin) ? (viewMin - contentMin) / hidden : m_Position[axis];

        void SetAxis(int axis, float value)
        {
            if (!Measure(axis, out var hidden, out var contentMin, out var viewMin)) return;
            var p = m_Content.localPosition;
            p[axis] += viewMin - value * hidden - contentMin;
            m_Content.localPosition = p;
        }
    }
}
