// Stand-in for the engine's UI graphics (UnityEngine.UI): Text, Image and RawImage keep what is set on them; nothing
// is drawn. Text's preferred size is an estimate from the font size (half a size per narrow character).
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
}

namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
        public HorizontalWrapMode horizontalOverflow { get; set; } = HorizontalWrapMode.Wrap;
        public VerticalWrapMode verticalOverflow { get; set; } = VerticalWrapMode.Truncate;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;

        string[] Lines => Regex.Replace(m_Text, "<[^>]*>", "").Split('\n');
        /// <summary>
        /// No font is measured, unlike the engine: tags are stripped, and the widest line counts
        /// half the font size per character below U+2E80 and a whole size per other character, so
        /// "abc" at size 14 gives 21.
        /// </summary>
        public float preferredWidth => Lines.Max(l => l.Sum(c => c < 0x2E80 ? 0.5f : 1f)) * fontSize;
        public float preferredHeight => Lines.Length * fontSize;
    }

    public class Image : Graphic
    {
        public enum OriginVertical { Bottom, Top }
        public Sprite sprite { get; set; }
        float m_FillAmount = 1f;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        public int fillOrigin { get; set; }
        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }
}
