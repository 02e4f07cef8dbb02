/*
 * Runs the jackpot tile board. ResetInit wires each tile button once and covers every tile.
 * ShowDragonJackpotView stores the server's dragon sequence, resets the board and shows only as
 * many tiles as the sequence has entries. A tile click asks UIGame17Root to turn the tile over,
 * passing the current turn count and the tile position. The answer comes back through
 * SetDragonTrun or MakeTrun, which show the dragon sprite, mark the tile as turned and raise the
 * turn count. _turned and _turnCount together stop a turned tile or a used-up sequence from
 * sending more requests.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>The jackpot board of Five Dragons: covered tiles the player turns one by one; only as many as the server's dragon sequence holds are in play.</summary>
    internal sealed class UIGame17Jackpot : MonoBehaviour
    {
        [SerializeField] private Button[] m_TileButtons;
        [SerializeField] private Image[] m_TileImages;
        [SerializeField] private Sprite m_CoverSprite;
        [SerializeField] private Sprite[] m_DragonSprites;
        [SerializeField] private Text m_JackpotText;
        [SerializeField] private GameObject m_BgRoot;

        /// <summary>
        /// Null means no turn limit and every tile shown.
        /// </summary>
        private int[] _dragonSeq;
        /// <summary>
        /// One flag per tile button; it is rebuilt on every reset, so earlier turns are forgotten.
        /// </summary>
        private bool[] _turned;
        private int _turnCount;
        private bool _listening;

        internal void ResetInit()
        {
            SetListener();
            ResetDragonBoard();
        }

        internal void SetListener()
        {
            if (_listening || m_TileButtons == null)
            {
                return;
            }
            _listening = true;
            for (int i = 0; i < m_TileButtons.Length; i++)
            {
                // Copied per iteration so that each listener reports its own tile position.
                int posX = i;
                if (m_TileButtons[i] != null)
                {
                    m_TileButtons[i].onClick.AddListener(() => OnTileClick(posX));
                }
            }
        }

        internal void ResetDragonBoard()
        {
            _turnCount = 0;
            // Sized from the buttons, not the images.
            _turned = new bool[m_TileButtons != null ? m_TileButtons.Length : 0];
            if (m_TileImages != null)
            {
                foreach (Image image in m_TileImages)
                {
                    if (image != null && m_CoverSprite != null)
                    {
                        // Without a cover sprite the images keep whatever they showed.
                        image.sprite = m_CoverSprite;
                    }
                }
            }
            if (m_JackpotText != null)
            {
                m_JackpotText.text = string.Empty;
            }
        }

        internal void ShowDragonJackpotView(int[] showDragonSeq)
        {
            // Stored before the reset, which leaves it untouched.
            _dragonSeq = showDragonSeq;
            ResetDragonBoard();
            if (m_TileButtons != null)
            {
                for (int i = 0; i < m_TileButtons.Length; i++)
                {
                    if (m_TileButtons[i] != null)
                    {
                        // e.g. a sequence of 3 with 12 buttons shows buttons 0–2 and hides the
                        // rest; a null sequence shows all of them.
                        m_TileButtons[i].gameObject.SetActive(showDragonSeq == null || i < showDragonSeq.Length);
                    }
                }
            }
        }

        internal void SetDragonTrun(int posX, int count, int dragon)
        {
            ShowTile(posX, dragon);
            // Only raises the count, so a repeated or late answer with a smaller count leaves it
            // unchanged.
            if (count > _turnCount)
            {
                _turnCount = count;
            }
        }

        internal void MakeTrun(int posX, int dragonSeqIndex, int dragon)
        {
            ShowTile(posX, dragon);
            // The sequence index counts from 0 while turns count from 1: index 2 means at least 3
            // turns.
            _turnCount = Mathf.Max(_turnCount, dragonSeqIndex + 1);
        }

        // Its number from 0, grand to mini.
        internal void ChangeNumberText(int jackpotDragon)
        {
            if (m_JackpotText == null)
            {
                return;
            }
            // Clamped to 0..3, so 7 reads as KEY_EVROLIA_JACKPOT_0 + 3 and -1 as the first key;
            // the four keys must be consecutive values in Game17TextKey.
            Game17TextKey key = (Game17TextKey)((int)Game17TextKey.KEY_EVROLIA_JACKPOT_0 + Mathf.Clamp(jackpotDragon, 0, 3));
            m_JackpotText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(key);
        }

        internal void vCheckAvatarData()
        {
            if (m_BgRoot != null)
            {
                m_BgRoot.SetActive(true);
            }
        }

        private void OnTileClick(int posX)
        {
            UIGame17Root root = UIGame17Root.Instance();
            // Sends nothing for a tile that is already shown or outside the board.
            if (root == null || _turned == null || posX < 0 || posX >= _turned.Length || _turned[posX])
            {
                return;
            }
            // With 3 entries in the sequence, clicks stop once _turnCount reaches 3; a null
            // sequence never stops them.
            if (_dragonSeq != null && _turnCount >= _dragonSeq.Length)
            {
                return;
            }
            root.SendTurnOverDragon(_turnCount, posX);
        }

        private void ShowTile(int posX, int dragon)
        {
            if (_turned != null && posX >= 0 && posX < _turned.Length)
            {
                // The tile is marked even when no sprite fits dragon, so it cannot be requested
                // again.
                _turned[posX] = true;
            }
            if (m_TileImages != null && posX >= 0 && posX < m_TileImages.Length && m_TileImages[posX] != null
                && m_DragonSprites != null && dragon >= 0 && dragon < m_DragonSprites.Length && m_DragonSprites[dragon] != null)
            {
                m_TileImages[posX].sprite = m_DragonSprites[dragon];
            }
        }

        private void OnDestroy()
        {
            if (m_TileButtons == null)
            {
                return;
            }
            foreach (Button button in m_TileButtons)
            {
                if (button != null)
                {
                    button.onClick.RemoveAllListeners();
                }
            }
        }
    }
}
