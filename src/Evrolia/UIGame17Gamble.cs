/*
 * Runs the gamble page's buttons and card display. vLoadAssetDone wires the red, black, suit and
 * collect buttons once. Each click asks UIGame17Root to send a guess or a collect and disables
 * every button. The server's answers return through vFlopCard and SetMaxWinValue, which re-enable
 * the buttons when _canPlay allows, and through the history setters, which only refresh images.
 * _canPlay, set by vSetCanPlay, gates both clicks and re-enabling, while HideGamble disables the
 * buttons without changing it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>The gamble page of Five Dragons: a guess of the next card's colour pays twice the stake, of its suit four times.</summary>
    internal sealed class UIGame17Gamble : MonoBehaviour
    {
        [SerializeField] private Text m_WinValueText;
        [SerializeField] private Text m_DoubleWinValueText;
        [SerializeField] private Text m_QuadrupleWinValueText;
        [SerializeField] private Button m_RedButton;
        [SerializeField] private Button m_BlackButton;
        // In the order of GambleCardSuit.
        [SerializeField] private Button[] m_SuitButtons;
        [SerializeField] private Button m_CollectButton;
        [SerializeField] private Image m_CardImage;
        // Newest first.
        [SerializeField] private Image[] m_HistoryImages;
        // By card value: suit (value / 16) × 13 + rank − 1.
        [SerializeField] private Sprite[] m_CardSprites;
        [SerializeField] private Sprite m_RedSprite;
        [SerializeField] private Sprite m_BlackSprite;

        private bool _canPlay;
        /// <summary>
        /// Guards vLoadAssetDone so that a repeated load does not add a second listener and send
        /// each click twice.
        /// </summary>
        private bool _listening;

        internal void vLoadAssetDone()
        {
            if (_listening)
            {
                return;
            }
            _listening = true;
            if (m_RedButton != null)
            {
                m_RedButton.onClick.AddListener(() => OnGuess(GambleCardSuit.Red));
            }
            if (m_BlackButton != null)
            {
                m_BlackButton.onClick.AddListener(() => OnGuess(GambleCardSuit.Black));
            }
            if (m_SuitButtons != null)
            {
                // Stops at Spade as well as at the array end, so buttons past that suit get no
                // listener; button i sends enum value i.
                for (int i = 0; i < m_SuitButtons.Length && i <= (int)GambleCardSuit.Spade; i++)
                {
                    // Copied on each pass so that each listener keeps its own suit rather than the
                    // loop's final value.
                    GambleCardSuit suit = (GambleCardSuit)i;
                    if (m_SuitButtons[i] != null)
                    {
                        m_SuitButtons[i].onClick.AddListener(() => OnGuess(suit));
                    }
                }
            }
            if (m_CollectButton != null)
            {
                m_CollectButton.onClick.AddListener(OnCollect);
            }
        }

        internal void vSetCanPlay(bool canPlay)
        {
            // Both the stored flag and the buttons change here; later re-enabling in
            // SetMaxWinValue and vFlopCard reads the stored flag.
            _canPlay = canPlay;
            SetButtonsInteractable(canPlay);
        }

        internal void SetMaxWinValue(long value)
        {
            SetText(m_WinValueText, value);
            // Re-applies _canPlay to the buttons, which turns them back on after a guess or
            // collect disabled them.
            SetButtonsInteractable(_canPlay);
        }

        internal void SetMaxWinValueDoble(long value)
        {
            SetText(m_DoubleWinValueText, value);
        }

        internal void SetMaxWinValueQuadruple(long value)
        {
            SetText(m_QuadrupleWinValueText, value);
        }

        internal void vGambleHistoryCard(int[] cards)
        {
            ShowHistory(cards, GetCardSprite);
        }

        internal void SetColors(int[] colors)
        {
            // Any colour value other than Red shows the black sprite.
            ShowHistory(colors, color => color == (int)GambleCardSuit.Red ? m_RedSprite : m_BlackSprite);
        }

        private void ShowHistory(int[] values, System.Func<int, Sprite> spriteOf)
        {
            if (m_HistoryImages == null)
            {
                return;
            }
            for (int i = 0; i < m_HistoryImages.Length; i++)
            {
                if (m_HistoryImages[i] == null)
                {
                    continue;
                }
                // Image i shows values[i]; slots past the array end are hidden, and so are all
                // slots when the array is null. A value without a sprite leaves its image visible
                // with the old sprite.
                bool shown = values != null && i < values.Length;
                m_HistoryImages[i].gameObject.SetActive(shown);
                Sprite sprite = shown ? spriteOf(values[i]) : null;
                if (sprite != null)
                {
                    m_HistoryImages[i].sprite = sprite;
                }
            }
        }

        internal void SetHaveSelect(int[] cards)
        {
            if (cards != null && cards.Length > 0)
            {
                // Only the last card of the list is shown on the main card image; an empty or null
                // list leaves it as it was.
                ShowCard(cards[cards.Length - 1]);
            }
        }

        internal void vFlopCard(GambleCardSuit guess, int cardValue)
        {
            ShowCard(cardValue);
            // Re-enables the buttons for the next guess only if play is still allowed.
            SetButtonsInteractable(_canPlay);
        }

        internal void HideGamble()
        {
            SetButtonsInteractable(false);
        }

        private void OnGuess(GambleCardSuit suit)
        {
            UIGame17Root root = UIGame17Root.Instance();
            // When play is not allowed or no root exists, nothing is sent and the buttons stay as
            // they are.
            if (!_canPlay || root == null)
            {
                return;
            }
            // One guess at a time: the buttons wait for the turned card.
            SetButtonsInteractable(false);
            root.SendGambleSelectCard(suit);
        }

        private void OnCollect()
        {
            UIGame17Root root = UIGame17Root.Instance();
            if (!_canPlay || root == null)
            {
                return;
            }
            // Disabled before sending, as in OnGuess, so a collect cannot be sent twice before the
            // server answers.
            SetButtonsInteractable(false);
            root.SendGambleSelect();
        }

        private void ShowCard(int cardValue)
        {
            if (m_CardImage == null)
            {
                return;
            }
            m_CardImage.gameObject.SetActive(true);
            Sprite sprite = GetCardSprite(cardValue);
            if (sprite != null)
            {
                m_CardImage.sprite = sprite;
            }
        }

        private Sprite GetCardSprite(int cardValue)
        {
            // Each suit spans 16 values with ranks from 1: e.g. 35 gives 35/16 = 2 and 35%16 = 3,
            // so index 2*13+3-1 = 28. Indexes outside the sprite array, such as -1 for value 0,
            // give null.
            int index = (cardValue / 16) * 13 + (cardValue % 16) - 1;
            if (m_CardSprites == null || index < 0 || index >= m_CardSprites.Length)
            {
                return null;
            }
            return m_CardSprites[index];
        }

        private void SetButtonsInteractable(bool interactable)
        {
            ForEachButton(button => button.interactable = interactable);
        }

        private void ForEachButton(System.Action<Button> action)
        {
            // Built fresh on each call from the current fields, so null slots in either the fixed
            // buttons or the suit array are skipped.
            System.Collections.Generic.List<Button> buttons = new System.Collections.Generic.List<Button> { m_RedButton, m_BlackButton, m_CollectButton };
            if (m_SuitButtons != null)
            {
                buttons.AddRange(m_SuitButtons);
            }
            foreach (Button button in buttons)
            {
                if (button != null)
                {
                    action(button);
                }
            }
        }

        private static void SetText(Text text, long value)
        {
            if (text != null)
            {
                text.text = CoinFormatter.MoneyMinus(value);
            }
        }

        private void OnDestroy()
        {
            // Removes every listener from the assigned buttons, including those added in
            // vLoadAssetDone.
            ForEachButton(button => button.onClick.RemoveAllListeners());
        }
    }
}
