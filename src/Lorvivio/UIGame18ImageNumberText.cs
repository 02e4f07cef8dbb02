/*
 * Renders a number as a row of digit sprites, where each character picks the sprite at index (char
 * - '0') for one Image slot. Two layouts share the same arrays. ShowPaddedNumber and
 * ShowPaddedDigits fill every slot, left-padded with zeros. UpdateDisplayedText right-aligns the
 * digits, hides unused leading slots and toggles two comma objects. The text property and SetText
 * go through the right-aligned path and then store the string, which the getters return.
 */
namespace Lorvivio
{
    using UnityEngine;
    using UnityEngine.UI;

    internal sealed class UIGame18ImageNumberText : MonoBehaviour
    {
        [SerializeField]
        UnityEngine.UI.Image[] m_TextImgChilds;
        [SerializeField]
        UnityEngine.Sprite[] m_TextImageSpts;
        [SerializeField]
        GameObject           m_CommaLeftGo;
        [SerializeField]
        GameObject           m_CommaRightGo;

        string _text = string.Empty;

        internal void ShowPaddedNumber(string value)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null) return;
            if (string.IsNullOrEmpty(value)) return;
            // A leading minus clears the value, so PadLeft turns it into all zeros. PadLeft never
            // truncates: with 3 slots, "42" becomes "042", but "12345" shows only its first three
            // digits, "123".
            if (value.StartsWith("-")) value = string.Empty;
            int imageCount = m_TextImgChilds.Length;
            value = value.PadLeft(imageCount, '0');
            for (int index = 0; index < imageCount; ++index)
            {
                int digit = value[index] - '0';
                // Characters outside the sprite table, such as ',' or '.', leave that slot's
                // previous sprite in place.
                if (0 <= digit && digit < m_TextImageSpts.Length)
                    m_TextImgChilds[index].sprite = m_TextImageSpts[digit];
            }
        }

        internal string text
        {
            get { return (_text); }
            // The string is stored even when the display update returns early on null or empty
            // input.
            set
            {
                this.UpdateDisplayedText(value);
                _text = value;
            }
        }

        internal string GetText() { return _text; }

        internal void UpdateDisplayedText(string a)
        {
            if (string.IsNullOrEmpty(a)) return;
            if (m_TextImgChilds == null || m_TextImageSpts == null) return;
            // After this, remaining is 0 and a.Length is 0, so every slot and both commas are
            // hidden.
            if (a.StartsWith("-")) a = string.Empty;
            var content = a.ToString();
            var imageCount = m_TextImgChilds.Length;
            var remaining = content.Length;

            // The comma thresholds follow the string length: "12345" turns on only the right
            // comma, and "1234567" turns on both.
            if (m_CommaLeftGo != null)
                m_CommaLeftGo.SetActive(a.Length >= 7);
            if (m_CommaRightGo != null)
                m_CommaRightGo.SetActive(a.Length >= 4);

            // Walks the slots right to left, consuming characters from the end. For example, "123"
            // on 5 slots fills slots 4, 3 and 2 with 3, 2 and 1 and hides slots 1 and 0. Leading
            // characters beyond the slot count are dropped.
            for (int index = imageCount - 1; index >= 0; --index)
            {
                if (remaining <= 0)
                {
                    m_TextImgChilds[index].gameObject.SetActive(false);
                }
                else
                {
                    m_TextImgChilds[index].gameObject.SetActive(true);
                    var digit = content[remaining - 1] - '0';
                    if (0 <= digit && digit < m_TextImageSpts.Length)
                        m_TextImgChilds[index].sprite = m_TextImageSpts[digit];
                    --remaining;
                }
            }
        }
        internal void ShowNumber(string a) { this.ShowPaddedDigits(a); }
        internal void DisplayLong(long a)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null) return;
            // Unlike the string paths, a negative long changes nothing rather than showing zeros.
            if (a < 0) return;
            var content = a.ToString();
            this.ShowPaddedDigits(content);
        }

        internal void ShowPaddedDigits(string a)
        {
            if (m_TextImgChilds == null || m_TextImageSpts == null) return;
            if (string.IsNullOrEmpty(a)) return;
            if (a.StartsWith("-")) a = string.Empty;
            var imageCount = m_TextImgChilds.Length;
            a = a.PadLeft(imageCount, '0');
            for (int index = 0; index < imageCount; ++index)
            {
                int digit = a[index] - '0';
                if (0 <= digit && digit < m_TextImageSpts.Length)
                    m_TextImgChilds[index].sprite = m_TextImageSpts[digit];
            }
        }
        internal void DisplayLongValue(long value) { this.DisplayLong(value); }
        internal void RefreshDisplayedText(string value) { this.UpdateDisplayedText(value); }
        internal string GetCurrentText() { return _text; }
        internal string GetStoredText() { return _text; }
        internal void SetText(string value) { this.UpdateDisplayedText(value); _text = value; }
        internal void ShowNumberText(string value) { this.ShowPaddedDigits(value); }
    }
}
