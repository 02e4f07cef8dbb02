/*
 * Draws a number as digit sprites in a fixed row of Image slots, where each character '0' to '9'
 * picks the sprite at that index in m_TextImageSpts. There are two layouts. The padded path fills
 * every slot from left to right with leading zeros. The grouped path right-aligns the digits,
 * hides unused slots and switches two separator objects on or off by length. The text property and
 * SetText render through the grouped path and then keep the string in _text, which the getters
 * return. The numeric and ShowDigits entry points use the padded path and leave _text unchanged.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    internal sealed class UIGame17ImageNumberText : MonoBehaviour
    {
        [SerializeField]
        private Image[] m_TextImgChilds;

        [SerializeField]
        private Sprite[] m_TextImageSpts;

        [SerializeField]
        private GameObject m_CommaLeftGo;

        [SerializeField]
        private GameObject m_CommaRightGo;

        private string _text = string.Empty;

        internal void ShowPaddedDigits(string value)
        {
            if (null == m_TextImgChilds || null == m_TextImageSpts)
            {
                return;
            }

            if (string.IsNullOrEmpty(value))
                return;
            
            // A leading minus clears the value, and the padding below then turns it into all
            // zeros.
            if (value.StartsWith("-"))
                value = string.Empty;

            var length = m_TextImgChilds.Length;
            // For example "42" with 5 slots becomes "00042"; a value longer than the slot count
            // stays unpadded, so only its first digits are drawn.
            value = value.PadLeft(length, '0');
            
            for (int i = 0; i < length; ++i)
            {
                var index = (int)value[i] - '0';
                // Characters that are not digits fall outside the sprite range and leave that
                // slot's sprite as it was.
                if (0 <= index && index < m_TextImageSpts.Length)
                {
                    m_TextImgChilds[i].sprite = m_TextImageSpts[index];
                }
            }
        }

        /// <summary>
        /// Same right-aligned layout and separator rules as RenderText, but _text is not stored.
        /// </summary>
        internal void ShowGroupedText(string value) { if (string.IsNullOrEmpty(value)) return; if (null == m_TextImgChilds || null == m_TextImageSpts) { return; } if (value.StartsWith("-")) value = string.Empty; string digits = value.ToString(); int slotCount = m_TextImgChilds.Length; int remaining = digits.Length; if (null != m_CommaLeftGo) { m_CommaLeftGo.SetActive(value.Length >= 7); } if (null != m_CommaRightGo) { m_CommaRightGo.SetActive(value.Length >= 4); } for (int slot = slotCount - 1; slot >= 0; --slot) { if (remaining <= 0) { m_TextImgChilds[slot].gameObject.SetActive(false); } else { m_TextImgChilds[slot].gameObject.SetActive(true); var index = (int)digits[remaining - 1] - '0'; if (0 <= index && index < m_TextImageSpts.Length) { m_TextImgChilds[slot].sprite = m_TextImageSpts[index]; } --remaining; } } }
        internal string text
        {
            get { return _text; }
            set
            {
                // _text is stored even when RenderText returns early on null, empty input or
                // missing arrays.
                RenderText(value);
                _text = value;
            }
        }

        internal void RenderText(string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            if (null == m_TextImgChilds || null == m_TextImageSpts)
            {
                return;
            }

            if (value.StartsWith("-"))
                value = string.Empty;

            // Walks the slots from the rightmost one, taking digits from the end of the string.
            // With 6 slots and "12345", slots 5 to 1 show 5,4,3,2,1, slot 0 is hidden and only the
            // right separator is active. Leading digits beyond the slot count are dropped, and a
            // cleared negative hides every slot and both separators.
            string digits = value.ToString(); var slotCount = m_TextImgChilds.Length; var remaining = digits.Length; if (null != m_CommaLeftGo) { m_CommaLeftGo.SetActive(value.Length >= 7); } if (null != m_CommaRightGo) { m_CommaRightGo.SetActive(value.Length >= 4); } for (int slot = slotCount - 1; slot >= 0; --slot) { if (remaining <= 0) { m_TextImgChilds[slot].gameObject.SetActive(false); } else { m_TextImgChilds[slot].gameObject.SetActive(true); var index = (int)digits[remaining - 1] - '0'; if (0 <= index && index < m_TextImageSpts.Length) { m_TextImgChilds[slot].sprite = m_TextImageSpts[index]; } --remaining; } }
        }
        internal void ShowZeroPaddedDigits(string value)
        {
            if (null == m_TextImgChilds || null == m_TextImageSpts)
            {
                return;
            }

            if (string.IsNullOrEmpty(value))
                return;
            
            if (value.StartsWith("-"))
                value = string.Empty;
            
            var length = m_TextImgChilds.Length;
            value = value.PadLeft(length, '0');
            
            for (int i = 0; i < length; ++i)
            {
                var index = (int)value[i] - '0';
                if (0 <= index && index < m_TextImageSpts.Length)
                {
                    m_TextImgChilds[i].sprite = m_TextImageSpts[index];
                }
            }
        }
        internal void ShowDigitsFromText(string value)
        {
            ShowPaddedDigits(value);
        }

        internal void ShowInteger(long value)
        {
            if (null == m_TextImgChilds || null == m_TextImageSpts)
            {
                return;
            }

            // Negative numbers return here and keep the current sprites, unlike a "-" string,
            // which shows zeros.
            if (value < 0)
                return;
            
            string digits = value.ToString();
            ShowPaddedDigits(digits); 
        }
        internal void ShowLongValue(long value) { if (null == m_TextImgChilds || null == m_TextImageSpts) { return; } if (value < 0) return; string digits = value.ToString(); ShowPaddedDigits(digits); }
        internal void ShowDigits(string value)
        {
            ShowPaddedDigits(value);
        }
        internal string GetCurrentText() { return _text; }
        internal string GetStoredText() { return _text; }
        /// <summary>
        /// Matches the text setter: renders first, then keeps the raw string, including any minus
        /// sign.
        /// </summary>
        internal void SetText(string value) { RenderText(value); _text = value; }
        internal string GetText() { return _text; }
    }
}
