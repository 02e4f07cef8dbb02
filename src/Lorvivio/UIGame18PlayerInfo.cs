/*
 * Shows one player's avatar, name and chip count in two parallel layouts, horizontal and vertical,
 * where the vertical widgets are null-checked. Chips are held three ways: a server value that is
 * only stored, a local running count changed by the add and reduce methods, and a display value
 * derived from the local count by dividing by UIGame18Root's RoomType. ApplyChipsDisplay and
 * UpdateChipsDisplay either write formatted text at once or tween both texts with DOTween.
 * Completion callbacks then set the final text. A stored server value becomes visible only after
 * ResetChipsFromServer or ResetChipsFromServerNoAnim copies it into the local count.
 */
namespace Lorvivio
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;

    internal sealed class UIGame18PlayerInfo : MonoBehaviour
    {
        [Header("Horizontal")]
        [SerializeField]
        GameObject   m_PlayerRoot;
        [SerializeField]
        UnityEngine.UI.Image m_PlayerHeadImg;
        [SerializeField]
        UnityEngine.UI.Image m_PlayerChipsImg;
        [SerializeField]
        Text         m_PlayerChipsText;
        [SerializeField]
        Text         m_PlayerNameText;

        [Header("Vertical")]
        [SerializeField]
        GameObject   m_PlayerRootV;
        [SerializeField]
        UnityEngine.UI.Image m_PlayerHeadImgV;
        [SerializeField]
        UnityEngine.UI.Image m_PlayerChipsImgV;
        [SerializeField]
        Text         m_PlayerChipsTextV;
        [SerializeField]
        Text         m_PlayerNameTextV;

        /// <summary>
        /// Last value passed to StoreChipsFromServer or SetChipsFromServer. It changes nothing
        /// shown until a reset method copies it into _curChipsCount.
        /// </summary>
        long _curChipsCountFromServer;
        /// <summary>
        /// Local running total used by the add, reduce and range-check methods. The reduce methods
        /// clamp it at zero.
        /// </summary>
        long _curChipsCount;
        /// <summary>
        /// Value the texts show after division by RoomType. The completion callbacks read it, so a
        /// finished tween ends on the latest target.
        /// </summary>
        long _chipsCountForShow;

        /// <summary>
        /// Running count-up tweens, one per layout. They are killed before any new text write so
        /// that an older tween cannot keep changing the text.
        /// </summary>
        Tweener _textJumpTweener = null;
        Tweener _textJumpTweenerV = null;
        string _curIcon = string.Empty;

        /// <summary>
        /// Same effect as DeactivatePlayerRoots, and each root is null-checked separately.
        /// </summary>
        internal void HidePlayerRoots()
        {
            if (m_PlayerRoot != null)
                m_PlayerRoot.SetActive(false);
            if (m_PlayerRootV != null)
                m_PlayerRootV.SetActive(false);
        }

        /// <summary>
        /// Same effect as ActivatePlayerRoots. SetPlayerInfo calls this, so setting info always
        /// reveals the panel.
        /// </summary>
        internal void EnablePlayerRoots()
        {
            if (m_PlayerRoot != null)
                m_PlayerRoot.SetActive(true);
            if (m_PlayerRootV != null)
                m_PlayerRootV.SetActive(true);
        }

        internal void DeactivatePlayerRoots()
        {
            if (m_PlayerRoot != null)
                m_PlayerRoot.SetActive(false);
            if (m_PlayerRootV != null)
                m_PlayerRootV.SetActive(false);
        }

        internal void ActivatePlayerRoots()
        {
            if (m_PlayerRoot != null)
                m_PlayerRoot.SetActive(true);
            if (m_PlayerRootV != null)
                m_PlayerRootV.SetActive(true);
        }

        internal void StoreChipsFromServer(long chips)
        {
            _curChipsCountFromServer = chips;
        }

        internal void SetChipsFromServer(long a)
        {
            _curChipsCountFromServer = a;
        }

        /// <summary>
        /// Shows both roots, records icon and chips, sets the avatar and both names, then writes
        /// the chip text directly without a tween. ApplyPlayerInfo performs the same steps.
        /// </summary>
        internal void SetPlayerInfo(string icon, long chips, string playerName)
        {
            this.EnablePlayerRoots();
            _curIcon = icon;
            _curChipsCount = chips;
            this.ApplyHeadSprite(_curIcon);
            m_PlayerNameText.text = playerName;
            if (m_PlayerNameTextV != null)
                m_PlayerNameTextV.text = playerName;
            this.ApplyChipsDisplay(false);
        }

        internal void ApplyPlayerInfo(string a, long b, string c)
        {
            this.EnablePlayerRoots();
            _curIcon = a;
            _curChipsCount = b;
            this.ApplyHeadSprite(_curIcon);
            m_PlayerNameText.text = c;
            if (m_PlayerNameTextV != null)
                m_PlayerNameTextV.text = c;
            this.ApplyChipsDisplay(false);
        }

        /// <summary>
        /// Passing false writes the text immediately. Passing true counts up or down from the value
        /// currently shown.
        /// </summary>
        internal void ApplyChipsDisplay(bool a = false)
        {
            if (a)
                this.AnimateChipsText();
            else
                this.ShowChipsText();
        }

        internal void SetChipsVisible(bool visible)
        {
            if (visible)
            {
                m_PlayerChipsImg.gameObject.SetActive(true);
                if (m_PlayerChipsImgV != null)
                    m_PlayerChipsImgV.gameObject.SetActive(true);
                m_PlayerChipsText.gameObject.SetActive(true);
                if (m_PlayerChipsTextV != null)
                    m_PlayerChipsTextV.gameObject.SetActive(true);
                // Showing chips hides the name in both layouts; hiding chips shows both names again.
                m_PlayerNameText.gameObject.SetActive(false);
                if (m_PlayerNameTextV != null)
                    m_PlayerNameTextV.gameObject.SetActive(false);
            }
            else
            {
                m_PlayerChipsImg.gameObject.SetActive(false);
                if (m_PlayerChipsImgV != null)
                    m_PlayerChipsImgV.gameObject.SetActive(false);
                m_PlayerChipsText.gameObject.SetActive(false);
                if (m_PlayerChipsTextV != null)
                    m_PlayerChipsTextV.gameObject.SetActive(false);
                m_PlayerNameText.gameObject.SetActive(true);
                if (m_PlayerNameTextV != null)
                    m_PlayerNameTextV.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Performs the same toggling as SetChipsVisible.
        /// </summary>
        internal void ToggleChipsVisibility(bool a)
        {
            if (a)
            {
                m_PlayerChipsImg.gameObject.SetActive(true);
                if (m_PlayerChipsImgV != null)
                    m_PlayerChipsImgV.gameObject.SetActive(true);
                m_PlayerChipsText.gameObject.SetActive(true);
                if (m_PlayerChipsTextV != null)
                    m_PlayerChipsTextV.gameObject.SetActive(true);
                m_PlayerNameText.gameObject.SetActive(false);
                if (m_PlayerNameTextV != null)
                    m_PlayerNameTextV.gameObject.SetActive(false);
            }
            else
            {
                m_PlayerChipsImg.gameObject.SetActive(false);
                if (m_PlayerChipsImgV != null)
                    m_PlayerChipsImgV.gameObject.SetActive(false);
                m_PlayerChipsText.gameObject.SetActive(false);
                if (m_PlayerChipsTextV != null)
                    m_PlayerChipsTextV.gameObject.SetActive(false);
                m_PlayerNameText.gameObject.SetActive(true);
                if (m_PlayerNameTextV != null)
                    m_PlayerNameTextV.gameObject.SetActive(true);
            }
        }

        private void ShowChipsText()
        {
            // For example, 12345 chips with a RoomType of 10 shows 1234, because the fraction is
            // dropped.
            _chipsCountForShow = GameUtils.ToLongTruncated(_curChipsCount / UIGame18Root.GetInstance().RoomType);
            // Tweens are killed without completing, so their OnComplete callbacks do not run and
            // cannot overwrite the text set below.
            if (_textJumpTweener != null) _textJumpTweener.Kill(false);
            if (_textJumpTweenerV != null) _textJumpTweenerV.Kill(false);
            if (m_PlayerChipsText != null)
            {
                m_PlayerChipsText.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
            }
            if (m_PlayerChipsTextV != null)
            {
                m_PlayerChipsTextV.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
            }
        }

        private void AnimateChipsText()
        {
            if (_textJumpTweener != null) _textJumpTweener.Kill(false);
            if (_textJumpTweenerV != null) _textJumpTweenerV.Kill(false);
            _chipsCountForShow = GameUtils.ToLongTruncated(_curChipsCount / UIGame18Root.GetInstance().RoomType);
            // The start value comes from the horizontal text with commas removed. If parsing
            // fails, TryParse leaves old at 0 and the count runs from zero. Both layouts start
            // from this same value.
            long old = 0;
            long.TryParse(m_PlayerChipsText.text.Replace(",", string.Empty), out old);
            if (m_PlayerChipsText)
            {
                // On completion, the callback clears its handle and writes the
                // MoneyMinus-formatted target, so the final text matches the format ShowChipsText
                // uses.
                _textJumpTweener = GameUtils.TweenTextNumberExtension(m_PlayerChipsText, old, _chipsCountForShow, false).OnComplete(this.OnChipsTextJumpComplete);
            }
            if (m_PlayerChipsTextV)
            {
                _textJumpTweenerV = GameUtils.TweenTextNumberExtension(m_PlayerChipsTextV, old, _chipsCountForShow, false).OnComplete(this.OnChipsTextVJumpComplete);
            }
        }

        /// <summary>
        /// Copies the stored server value into the local count. The animate flag is passed through
        /// unchanged, so true still tweens.
        /// </summary>
        internal void ResetChipsFromServerNoAnim(bool animate)
        {
            _curChipsCount = _curChipsCountFromServer;
            this.ApplyChipsDisplay(animate);
        }

        private void OnChipsTextJumpComplete()
        {
            _textJumpTweener = null;
            m_PlayerChipsText.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
        }

        private void OnChipsTextVJumpComplete()
        {
            _textJumpTweenerV = null;
            m_PlayerChipsTextV.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
        }

        /// <summary>
        /// Adds only positive amounts and plays the win sound, but does not refresh the text, so
        /// call UpdateChipsDisplay afterwards to show the new total. AddChipsLogged behaves the
        /// same way.
        /// </summary>
        internal void AddChips(long a)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(1, "before add chips count is " + a + " total is " + _curChipsCount));
            if (a > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_BET_WIN));

                _curChipsCount += a;
            }
            Debug.Log(PlayerPrefKeys.ColorizeText(2, "after add chips count is " + a + " total is " + _curChipsCount));
        }

        /// <summary>
        /// Performs the same dispatch as ApplyChipsDisplay.
        /// </summary>
        internal void UpdateChipsDisplay(bool animate = false)
        {
            if (animate)
                this.AnimateChipsText();
            else
                this.ShowChipsText();
        }

        /// <summary>
        /// A null or empty icon id maps to avatar 0. Any other id goes through int.Parse, which
        /// throws FormatException for non-numeric text. The vertical image is updated only when a
        /// sprite was found and the horizontal image exists. ApplyHeadSprite behaves the same way.
        /// </summary>
        internal void SetHeadImageFromId(string icon)
        {
            var bossAvatarIndex = 0;
            var iconId = icon;
            if(iconId == null || (iconId != null && iconId.Length == 0)) {
                bossAvatarIndex = 0;
            } else {
                bossAvatarIndex = int.Parse(iconId);
            }

            var bossAvatarSpt = PageManager.GetHeadSpriteAlt(bossAvatarIndex);
            if (bossAvatarSpt != null && m_PlayerHeadImg != null)
            {
                m_PlayerHeadImg.sprite = bossAvatarSpt;
                if (m_PlayerHeadImgV != null)
                {
                    m_PlayerHeadImgV.sprite = bossAvatarSpt;
                }
            }
        }

        internal void ApplyHeadSprite(string a)
        {
            var bossAvatarIndex = 0;
            var iconId = a;
            if(iconId == null || (iconId != null && iconId.Length == 0)) {
                bossAvatarIndex = 0;
            } else {
                bossAvatarIndex = int.Parse(iconId);
            }

            var bossAvatarSpt = PageManager.GetHeadSpriteAlt(bossAvatarIndex);
            if (bossAvatarSpt != null && m_PlayerHeadImg != null)
            {
                m_PlayerHeadImg.sprite = bossAvatarSpt;
                if (m_PlayerHeadImgV != null)
                {
                    m_PlayerHeadImgV.sprite = bossAvatarSpt;
                }
            }
        }

        internal void AddChipsLogged(long amount)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(1, "before add chips count is " + amount + " total is " + _curChipsCount));
            if (amount > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_BET_WIN));

                _curChipsCount += amount;
            }
            Debug.Log(PlayerPrefKeys.ColorizeText(2, "after add chips count is " + amount + " total is " + _curChipsCount));
        }

        /// <summary>
        /// Non-positive amounts are only logged. Otherwise the method plays the change sound,
        /// subtracts, clamps at zero and tweens the text; for example, 50 chips reduced by 80 ends
        /// at 0. ReduceChipsAmount behaves the same way.
        /// </summary>
        internal void ReduceChipsAndRefresh(long a)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(1, "before reduce chips count is " + a + " total is " + _curChipsCount));
            if (a > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_BET_CHANGE));

                _curChipsCount -= a;
                if (_curChipsCount < 0)
                    _curChipsCount = 0;
                this.AnimateChipsText();
            }
            Debug.Log(PlayerPrefKeys.ColorizeText(2, "after reduce chips count is " + a + " total is " + _curChipsCount));
        }

        internal void ReduceChipsAmount(long amount)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(1, "before reduce chips count is " + amount + " total is " + _curChipsCount));
            if (amount > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_BET_CHANGE));

                _curChipsCount -= amount;
                if (_curChipsCount < 0)
                    _curChipsCount = 0;
                this.AnimateChipsText();
            }
            Debug.Log(PlayerPrefKeys.ColorizeText(2, "after reduce chips count is " + amount + " total is " + _curChipsCount));
        }

        /// <summary>
        /// Works like AddChips but also tweens the text to the new total. AddChipsAndRefresh
        /// behaves the same way.
        /// </summary>
        internal void AddChipsRefreshLogged(long amount)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(1, "before add chips count is " + amount + " total is " + _curChipsCount));
            if (amount > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_BET_WIN));

                _curChipsCount += amount;
                this.AnimateChipsText();
            }
            Debug.Log(PlayerPrefKeys.ColorizeText(2, "after add chips count is " + amount + " total is " + _curChipsCount));
        }

        internal void AddChipsAndRefresh(long a)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(1, "before add chips count is " + a + " total is " + _curChipsCount));
            if (a > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKey.TELRIVEX_BET_WIN));

                _curChipsCount += a;
                this.AnimateChipsText();
            }
            Debug.Log(PlayerPrefKeys.ColorizeText(2, "after add chips count is " + a + " total is " + _curChipsCount));
        }

        /// <summary>
        /// Has the same effect as ResetChipsFromServerNoAnim.
        /// </summary>
        internal void ResetChipsFromServer(bool a)
        {
            _curChipsCount = _curChipsCountFromServer;
            this.ApplyChipsDisplay(a);
        }

        /// <summary>
        /// Returns true for 0 up to the local count inclusive. With 100 chips, 100 passes while 101
        /// and -1 fail. The server value is not consulted. IsChipsInRange behaves the same way.
        /// </summary>
        internal bool IsValidChipsAmount(long amount)
        {
            if (amount >= 0 && amount <= _curChipsCount)
                return (true);
            return (false);
        }

        internal bool IsChipsInRange(long a)
        {
            if (a >= 0 && a <= _curChipsCount)
                return (true);
            return (false);
        }
    }
}
