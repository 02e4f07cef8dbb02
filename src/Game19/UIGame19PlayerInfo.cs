/*
 * Shows one player's head icon, name and chip count in two parallel layouts, horizontal and
 * vertical, and keeps a local chip total next to a separately cached server total. The add and
 * reduce methods change the local total, play a sound and may refresh the text. A refresh either
 * runs a DOTween count-up or writes the text at once. The shown value is the local total divided
 * by UIGame19Root.Instance.RoomMultiplier and passed through UiTweenHelpers.DoubleToLong. Many
 * internal methods only forward to another method with the same arguments.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game19
{
    internal sealed class UIGame19PlayerInfo : MonoBehaviour
    {
        #region Horizontal       
        [Header("Horizontal")]
        [SerializeField] private GameObject m_PlayerRoot;
        [SerializeField] private GameObject m_ChipsRoot;
        [SerializeField] private Image m_PlayerHeadImg;
        [SerializeField] private Image m_PlayerChipsImg;
        [SerializeField] private Text m_PlayerChipsText;
        [SerializeField] private Text m_PlayerNameText;
        #endregion
        
        #region Vertical        
        [Header("Vertical")]
        [SerializeField] private GameObject m_PlayerRootV;
        [SerializeField] private GameObject m_ChipsRootV;
        [SerializeField] private Image m_PlayerHeadImgV;
        [SerializeField] private Image m_PlayerChipsImgV;
        [SerializeField] private Text m_PlayerChipsTextV;
        [SerializeField] private Text m_PlayerNameTextV;
        #endregion
        
        private string _curIcon = string.Empty;
        /// <summary>
        /// Written only by SetServerChipsCount and read only by ResetChipsToServer; it never
        /// changes the display by itself.
        /// </summary>
        private long _curChipsCountFromServer;
        /// <summary>
        /// Local total in raw, unscaled units; reductions clamp it at zero.
        /// </summary>
        private long _curChipsCount = 0;
        /// <summary>
        /// Last scaled value computed for display; the tween completion callbacks write it as the
        /// final text.
        /// </summary>
        private long _chipsCountForShow = 0;

        private Tweener _textJumpTweener = null;
        /// <summary>
        /// Completion callback for the horizontal tween: it clears the reference and writes the
        /// exact formatted value over whatever the tween left.
        /// </summary>
        private void HandleJumpTextStart()
        {
            _textJumpTweener = null;
            m_PlayerChipsText.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
        }
        
        private Tweener _textJumpTweenerV = null;
        private void HandleJumpTextStartV()
        {
            _textJumpTweenerV = null;
            m_PlayerChipsTextV.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
        }
        
        /// <summary>
        /// Animated refresh path. Running tweens are killed first so two tweens never drive the
        /// same text.
        /// </summary>
        private void HandleJumpTextStartQuick()
        {
            if (_textJumpTweener != null)
            {
                _textJumpTweener.Kill();
            }
            
            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill();
            }
            
            _chipsCountForShow = UiTweenHelpers.DoubleToLong(_curChipsCount/UIGame19Root.Instance.RoomMultiplier);
            
            long originalValue = 0;
            // The start value comes from the horizontal text with commas removed; if parsing fails
            // it stays 0 and the count-up starts from zero. Example: text "1,200", total 5000,
            // multiplier 2 tweens from 1200 to 2500.
            long.TryParse(m_PlayerChipsText.text.Replace(",", string.Empty), out originalValue);
            
            if(m_PlayerChipsText)
            {
                _textJumpTweener = UiTweenHelpers.TweenTextValue(m_PlayerChipsText, originalValue, _chipsCountForShow, false).OnComplete(HandleJumpTextStart);   
            }

            if(m_PlayerChipsTextV)
            {
                // The vertical text starts from the horizontal text's parsed value, not its own.
                _textJumpTweenerV = UiTweenHelpers.TweenTextValue(m_PlayerChipsTextV, originalValue, _chipsCountForShow, false).OnComplete(HandleJumpTextStartV);   
            }
        }
        
        /// <summary>
        /// Immediate refresh path: it stops any count-up and writes the scaled value to both texts
        /// directly.
        /// </summary>
        private void HandleJumpTextCompleteQuick()
        {
            _chipsCountForShow = UiTweenHelpers.DoubleToLong(_curChipsCount/UIGame19Root.Instance.RoomMultiplier);
            
            if (_textJumpTweener != null)
            {
                _textJumpTweener.Kill();
            }
            
            if (_textJumpTweenerV != null)
            {
                _textJumpTweenerV.Kill();
            }

            if (m_PlayerChipsText != null)
            {
                m_PlayerChipsText.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
            }
            
            if (m_PlayerChipsTextV != null)
            {
                m_PlayerChipsTextV.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
            }
        }

        /// <summary>
        /// Shows the roots and writes the chips with no tween. The server cache is not set here.
        /// </summary>
        internal void InitializePlayerInfo(string sprite, long chipsCount, string userName)
        {
            PrepareShowPlayerRoots();
            
            _curIcon = sprite;
            _curChipsCount = chipsCount;
            SetHeadIcon(_curIcon);
            m_PlayerNameText.text = userName;
            if (m_PlayerNameTextV != null)
            {
                m_PlayerNameTextV.text = userName;
            }
            
            SetChipsDisplay(false);
        }

        internal void ConfigurePlayerInfo(string sprite, long chipsCount, string userName)
        {
            InitializePlayerInfo(sprite, chipsCount, userName);
        }
        
        internal void SetHeadIcon(string userIcon)
        {
            int iconIndex = 0;
            // A null or empty icon falls back to index 0.
            if (string.IsNullOrEmpty(userIcon))
            {
                iconIndex = 0;
            }
            else
            {
                // A non-numeric icon string throws here.
                iconIndex = int.Parse(userIcon);
            }

            Sprite curSprite = PageManager.GetHeadSpriteAlt(iconIndex);
            // The vertical image is updated only when the horizontal image and the sprite both
            // exist.
            if (curSprite && m_PlayerHeadImg)
            {
                m_PlayerHeadImg.sprite = curSprite;
                if (m_PlayerHeadImgV != null)
                {
                    m_PlayerHeadImgV.sprite = curSprite;
                }
            }
        }

        internal void LoadHeadIcon(string userIcon)
        {
            SetHeadIcon(userIcon);
        }
        
        /// <summary>
        /// The flag is reversed from what its name suggests: true runs the animated count-up, false
        /// sets the text at once.
        /// </summary>
        internal void SetChipsDisplay(bool quick = false)
        {
            if (quick)
            {
                HandleJumpTextStartQuick();
            }
            else
            {
                HandleJumpTextCompleteQuick();    
            }
        }

        internal void RefreshChipsDisplay(bool quick = false)
        {
            SetChipsDisplay(quick);
        }
        
        /// <summary>
        /// Only the horizontal chips root is toggled; m_ChipsRootV is never changed.
        /// </summary>
        internal void SetChipsRootActive(bool flag)
        {
            if (flag)
            {
                if (m_ChipsRoot != null)
                {
                    m_ChipsRoot.SetActive(true);
                }
            }
            else
            {
                if (m_ChipsRoot != null)
                {
                    m_ChipsRoot.SetActive(false);
                }
            }
        }

        internal void ToggleChipsRoot(bool flag)
        {
            SetChipsRootActive(flag);
        }
        
        internal void AddChipsAndUpdateView(long fromValue)
        {
            Debug.Log("before add chips count is " + fromValue + " total is " + _curChipsCount);
            
            // Zero or negative amounts change nothing, and only the log lines run.
            if (fromValue > 0)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CREDIT_WIN));
                _curChipsCount = _curChipsCount + fromValue; 
                HandleJumpTextStartQuick();
            }
            
            Debug.Log("after add chips count is " + fromValue + " total is " + _curChipsCount);
        }

        internal void AddChipsAndAnimate(long fromValue)
        {
            AddChipsAndUpdateView(fromValue);
        }
        
        /// <summary>
        /// Updates the total and plays the win sound but leaves the text stale until a later
        /// SetChipsDisplay, ResetChipsToServer or animated change.
        /// </summary>
        internal void AddChipsSilently(long fromValue)
        {
            Debug.Log("before add chips count is " + fromValue + " total is " + _curChipsCount);
            
            if (fromValue > 0)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CREDIT_WIN));
                _curChipsCount = _curChipsCount + fromValue; 
            }
            
            Debug.Log("after add chips count is " + fromValue + " total is " + _curChipsCount);
        }

        internal void AddChipsNoUpdate(long fromValue)
        {
            AddChipsSilently(fromValue);
        }
        
        internal void ReduceChipsAndUpdateView(long fromValue)
        {
            Debug.Log("before reduce chips count is " + fromValue + " total is " + _curChipsCount);
            
            if (fromValue > 0)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CREDIT_CHANGE));
                _curChipsCount = _curChipsCount - fromValue;
                
                // Clamps at zero, so a total of 300 reduced by 500 becomes 0.
                if(_curChipsCount < 0)
                {
                    _curChipsCount = 0;
                }
                
                HandleJumpTextStartQuick();
            }

            Debug.Log("after reduce chips count is " + fromValue + " total is " + _curChipsCount);
        }

        internal void ReduceChipsAndAnimate(long fromValue)
        {
            ReduceChipsAndUpdateView(fromValue);
        }
        
        /// <summary>
        /// Inclusive at both ends against the unscaled total. With a total of 100, an amount of 100
        /// returns true, 101 returns false, and -1 returns false.
        /// </summary>
        internal bool IsAmountWithinChips(long fromValue)
        {
            if (fromValue >= 0 && fromValue <= _curChipsCount)
            {
                return true;   
            }

            return false;
        }

        internal bool HasEnoughChips(long fromValue)
        {
            return IsAmountWithinChips(fromValue);
        }
        
        internal void SetServerChipsCount(long fromValue)
        {
            _curChipsCountFromServer = fromValue;
        }

        internal void CacheServerChipsCount(long fromValue)
        {
            SetServerChipsCount(fromValue);
        }
        
        /// <summary>
        /// Overwrites the local total with the cached server value, which drops any silent
        /// additions made since. The quick flag has the same meaning as in SetChipsDisplay.
        /// </summary>
        internal void ResetChipsToServer(bool quick)
        {
            _curChipsCount = _curChipsCountFromServer;
            SetChipsDisplay(quick);
        }

        internal void RestoreChipsFromServer(bool quick)
        {
            ResetChipsToServer(quick);
        }
        
        /// <summary>
        /// Activates both layout roots; unassigned roots are skipped.
        /// </summary>
        internal void PrepareShowPlayerRoots()
        {
            if (m_PlayerRoot != null)
            {
                m_PlayerRoot.SetActive(true);
            }

            if (m_PlayerRootV != null)
            {
                m_PlayerRootV.SetActive(true);
            }
        }

        internal void ShowPlayerRoots()
        {
            PrepareShowPlayerRoots();
        }
        
        /// <summary>
        /// Deactivates both layout roots; unassigned roots are skipped.
        /// </summary>
        internal void ConcealPlayerRoots()
        {
            if (m_PlayerRoot != null)
            {
                m_PlayerRoot.SetActive(false);
            }

            if (m_PlayerRootV != null)
            {
                m_PlayerRootV.SetActive(false);
            }
        }

        internal void HidePlayerRoots()
        {
            ConcealPlayerRoots();
        }
    }
}
