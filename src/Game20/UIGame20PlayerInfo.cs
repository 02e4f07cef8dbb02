/*
 * Shows one player's head icon, name and chip balance on a horizontal panel and an optional
 * vertical copy, keeping the two in step. Callers set the player with ApplyPlayerInfo, record the
 * server's balance with UpdateServerChips, then add or deduct chips locally. Each change updates
 * _curChipsCount; the shown number is derived from it and either written at once or rolled from
 * the current text by a DOTween tween. RestoreServerChips copies the recorded server balance back
 * over the local one. The second region repeats the public methods under other names, each only
 * forwarding its call.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Game20
{
    internal sealed class UIGame20PlayerInfo : MonoBehaviour
    {
        [Header("Horizontal")]
        [SerializeField] GameObject m_PlayerRoot;          //记录player信息节点
        [SerializeField] UnityEngine.UI.Image m_PlayerHeadImg;           //玩家头像
        [SerializeField] UnityEngine.UI.Image m_PlayerChipsImg;          //玩家金币图标
        [SerializeField] UnityEngine.UI.Text m_PlayerChipsText;          //筹码
        [SerializeField] UnityEngine.UI.Text m_PlayerNameText;          //player name

        //竖版
        [Header("Vertical")]
        [SerializeField] GameObject m_PlayerRootV;          //记录player信息节点
        [SerializeField] UnityEngine.UI.Image m_PlayerHeadImgV;           //玩家头像
        [SerializeField] UnityEngine.UI.Image m_PlayerChipsImgV;          //玩家金币图标
        [SerializeField] UnityEngine.UI.Text m_PlayerChipsTextV;          //筹码
        [SerializeField] UnityEngine.UI.Text m_PlayerNameTextV;          //player name

        /// <summary>
        /// Last balance passed to UpdateServerChips; it reaches the display only when
        /// RestoreServerChips copies it into _curChipsCount.
        /// </summary>
        long _curChipsCountFromServer;        //服务器下发的总筹码
        /// <summary>
        /// Local working balance that the add and deduct methods change and that IsChipsAmountValid
        /// checks against; it is the unscaled value, before division by GetDecMul().
        /// </summary>
        long _curChipsCount;        //当前总的筹码
        /// <summary>
        /// Scaled value last written or tweened to; the tween-complete callbacks reread it so the
        /// final text matches the latest target.
        /// </summary>
        long _chipsCountForShow;       //用于显示的筹码
        string                      _curIcon =string.Empty;         //头像信息
        /// <summary>
        /// Each layout has its own tweener so that a new update can kill the one still running
        /// before it starts another.
        /// </summary>
        Tweener                     _textJumpTweener;           //数字滚动tw
        Tweener                     _textJumpTweenerV;          //数字滚动tw 竖版
        #region about 设置此玩家的信息
        //设置玩家信息
        internal void ApplyPlayerInfo(string txtIcon, long chipsCount, string txtName)
        {
            ActivatePlayerRoots(); 
            _curIcon = txtIcon;
            // Only the local balance is set here; _curChipsCountFromServer keeps its old value
            // until UpdateServerChips is called, so a RestoreServerChips made before that would
            // replace this count.
            _curChipsCount = chipsCount;
            //头像
            SetHeadIcon(_curIcon);
            //其他信息
            m_PlayerNameText.text = txtName;
            // The vertical layout is optional, so each of its fields is null-checked, while the
            // horizontal name text is written directly.
            if (m_PlayerNameTextV != null)
                m_PlayerNameTextV.text = txtName;
            // Written without animation, so a newly assigned player does not roll up from the
            // previous player's number.
            RefreshChipsText(false);
        }

        //记录服务器下发的筹码
        internal void UpdateServerChips(long chipsCount)
        {
            _curChipsCountFromServer = chipsCount;
        }
        #endregion

        #region 对外接口
        /// <summary>
        /// 恢复为服务器筹码并更新显示
        /// </summary>
        internal void RestoreServerChips(bool isJump)
        {
            // Discards any local adds or deductions made since the server value was recorded.
            _curChipsCount = _curChipsCountFromServer;
            RefreshChipsText(isJump);
        }

        /// <summary>
        /// 更新玩家筹码信息
        /// </summary>
        internal void RefreshChipsText(bool isJump = false)
        {
            if (isJump)
            {
                JumpUpdatePlayerChips();
            }
            else
            {
                NoJumpUpdatePlayerChips();
            }
        }

        internal void AddChipsWithSound(long chipsTotalCount)
        {
            Debug.Log("before add chips count is " + chipsTotalCount + " total is " + _curChipsCount);
            // Zero or negative amounts are ignored: no sound, no change and no refresh; only the
            // two log lines run.
            if (chipsTotalCount > 0)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CREDIT_WIN));

                _curChipsCount += chipsTotalCount;
                JumpUpdatePlayerChips();
            }
            Debug.Log("after add chips count is " + chipsTotalCount + " total is " + _curChipsCount);
        }

        internal void AddChipsQuietly(long chipsTotalCount)
        {
            Debug.Log("before add chips count is " + chipsTotalCount + " total is " + _curChipsCount);
            if (chipsTotalCount > 0)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CREDIT_WIN));

                // The balance rises and the win sound plays, but the text is not touched; the new
                // total appears only on a later refresh such as RefreshChipsText.
                _curChipsCount += chipsTotalCount;
            }
            Debug.Log("after add chips count is " + chipsTotalCount + " total is " + _curChipsCount);
        }

        internal void DeductChips(long chipsTotalCount)
        {
            Debug.Log("before reduce chips count is " + chipsTotalCount + " total is " + _curChipsCount);
            if (chipsTotalCount > 0)
            {
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CREDIT_CHANGE));

                // Clamped at zero below, so deducting 150 from a balance of 100 leaves 0 rather
                // than -50.
                _curChipsCount = (_curChipsCount - chipsTotalCount);
                if (_curChipsCount < 0)
                    _curChipsCount = 0;
                JumpUpdatePlayerChips();
            }
            Debug.Log("after reduce chips count is " + chipsTotalCount + " total is " + _curChipsCount);
        }

        /// <summary>
        /// 切换显示筹码或名字
        /// </summary>
        internal void ApplyChipsAndNameVisible(bool showChips)
        {
            // The chips icon and text are shown exactly when the name text is hidden, and the
            // reverse.
            if (showChips)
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

        /// <summary>
        /// Each root is null-checked, so a layout whose root is not assigned is skipped.
        /// </summary>
        internal void HidePlayerRoots()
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

        #endregion

        #region 同名接口
        internal void ToggleChipsAndNameVisible(bool visible)
        {
            ApplyChipsAndNameVisible(visible);
        }

        internal void DeactivatePlayerRoots()
        {
            HidePlayerRoots();
        }

        internal void ShowPlayerRoots()
        {
            ActivatePlayerRoots();
        }

        internal void SetPlayerInfo(string txtIcon, long chipsCount, string txtName)
        {
            ApplyPlayerInfo(txtIcon, chipsCount, txtName);
        }

        internal void SetServerChips(long chipsCount)
        {
            UpdateServerChips(chipsCount);
        }

        internal void RevertChipsToServer(bool isJump)
        {
            RestoreServerChips(isJump);
        }

        internal void RefreshChipsDisplay(bool isJump = false)
        {
            RefreshChipsText(isJump);
        }

        internal void ApplyHeadIcon(string iconId)
        {
            SetHeadIcon(iconId);
        }

        internal void AddChipsWithoutRefresh(long chipsTotalCount)
        {
            AddChipsQuietly(chipsTotalCount);
        }

        internal void AddChipsWithWinSound(long chipsTotalCount)
        {
            AddChipsWithSound(chipsTotalCount);
        }

        internal void SubtractChipsWithSound(long chipsTotalCount)
        {
            DeductChips(chipsTotalCount);
        }

        internal bool IsChipsAmountInRange(long amount)
        {
            return IsChipsAmountValid(amount);
        }
        #endregion

        #region 内部
        //无动画更新玩家筹码信息
        void NoJumpUpdatePlayerChips()
        {
            // Scales the local balance by GetDecMul() and writes it formatted at once; running
            // tweens are killed first so they cannot overwrite this text on later frames.
            _chipsCountForShow = GameHelpers.ToLongTruncated(_curChipsCount / UIGame20Root.GetInstance().GetDecMul());
            // Kill() with no argument does not fire OnComplete, so JumpOverCallBack does not run
            // for the stopped tween and the text set below stays.
            if (_textJumpTweener != null)
                _textJumpTweener.Kill();
            //千分符格式 没有动画直接设置
            if (m_PlayerChipsText != null) { m_PlayerChipsText.text = CoinFormatter.MoneyMinus(_chipsCountForShow); }

            //竖版
            if (_textJumpTweenerV != null)
                _textJumpTweenerV.Kill();
            if (m_PlayerChipsTextV != null) { m_PlayerChipsTextV.text = CoinFormatter.MoneyMinus(_chipsCountForShow); }
        }

        //有跳转效果的更新单一玩家筹码信息
        void JumpUpdatePlayerChips()
        {
            // Both running tweens are stopped before the new target is computed, so only the
            // latest change animates.
            if (_textJumpTweener != null)
                _textJumpTweener.Kill();
            //竖版
            if (_textJumpTweenerV != null)
                _textJumpTweenerV.Kill();

            _chipsCountForShow = GameHelpers.ToLongTruncated(_curChipsCount / UIGame20Root.GetInstance().GetDecMul());
            //从当前数值，经过某秒数，跳转到本次数值
            long curTextValue = 0;
            // The start value is read back from the horizontal text with commas stripped; if the
            // text cannot be parsed, TryParse leaves curTextValue at 0 and the roll starts from
            // zero. The vertical tween reuses this same start value rather than reading its own
            // text.
            if (m_PlayerChipsText) long.TryParse(m_PlayerChipsText.text.Replace(",", string.Empty), out curTextValue);
            //界面可能不存在,预防之
            if(m_PlayerChipsText)   _textJumpTweener = GameHelpers.TweenTextNumberAsExtension(m_PlayerChipsText, curTextValue, _chipsCountForShow, false).OnComplete(JumpOverCallBack);

            // The vertical tween gets its own callback so that each layout clears its own tweener
            // field when it finishes.
            if (m_PlayerChipsTextV) _textJumpTweenerV = GameHelpers.TweenTextNumberAsExtension(m_PlayerChipsTextV, curTextValue, _chipsCountForShow, false).OnComplete(JumpOverCallBackForV);
        }

        //跳转结束回调
        void JumpOverCallBack()
        {
            // Clearing the field records that no tween is running; the text is then set from
            // _chipsCountForShow so it ends on the formatted target.
            _textJumpTweener = null;
            m_PlayerChipsText.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
        }

        void JumpOverCallBackForV()
        {
            _textJumpTweenerV = null;
            m_PlayerChipsTextV.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
        }

        //更新玩家头像
        internal void SetHeadIcon(string iconId)
        {
            // Null or empty ids fall back to 0; any other string goes through int.Parse, which
            // throws on text that is not an integer.
            int id = 0;
            if (iconId != null && iconId != "")
                id = int.Parse(iconId);
            var spriteframe = PageManager.GetHeadSpriteAlt(id);
            // When no sprite is found or the horizontal image is missing, neither layout changes,
            // even if the vertical image exists.
            if (spriteframe != null && m_PlayerHeadImg != null)
            {
                m_PlayerHeadImg.sprite = spriteframe;

                //竖版 都要设置
                if (m_PlayerHeadImgV != null)
                    m_PlayerHeadImgV.sprite = spriteframe;
            }
        }

        /// <summary>
        /// 检查筹码值是否在0到当前总筹码之间
        /// </summary>
        internal bool IsChipsAmountValid(long amount)
        {
            // Inclusive at both ends and measured against the local balance, not the server one:
            // with 500 chips, 0 and 500 pass while -1 and 501 fail.
            if (amount >= 0 && amount <= _curChipsCount)
                return true;
            return false;
        }

        #endregion

    }
}
