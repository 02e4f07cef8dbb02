/*
 * Shows one player's avatar, name and chip balance in a horizontal and a vertical layout, where
 * the vertical members and some horizontal ones are null-checked before use. The raw balance lives
 * in _curChipsCount and is changed by SetupPlayer, ReduceChips, AddChipsWithAnimation,
 * AddChipsNoRefresh and ResetChipsFromServer. Before display it is divided by the room's RoomType.
 * It then appears either at once through UpdateChipsCount or as a counting tween that starts from
 * the number on screen, whose completion callbacks write the final formatted text. A value stored
 * by SetServerChipsCount reaches the balance only when ResetChipsFromServer is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
	/// <summary>
	/// 头像+名字+筹码
	/// </summary>
	internal sealed class UIGame17PlayerInfo : MonoBehaviour
	{
		#region 横屏
		[Header("Horizontal")][SerializeField]
        private GameObject m_PlayerRoot;         //自己的游戏对象

        [SerializeField]
        private Image m_PlayerHeadImg;           //用来显示玩家头像

        [SerializeField]
        private Image m_PlayerChipsImg;          //用来显示玩家筹码图片

        [SerializeField]
        private Text m_PlayerChipsText;          //用来显示玩家的筹码数据

        [SerializeField]
        private Text m_PlayerNameText;           //用来显示玩家的昵称
		#endregion
		
		#region 竖屏
		[Header("Vertical")][SerializeField]
        private GameObject m_PlayerRootV;         //自己的游戏对象V

        [SerializeField]
        private Image m_PlayerHeadImgV;           //用来显示玩家头像V

        [SerializeField]
        private Image m_PlayerChipsImgV;          //用来显示玩家筹码图片V

        [SerializeField]
        private Text m_PlayerChipsTextV;          //用来显示玩家的筹码数据V

        [SerializeField]
        private Text m_PlayerNameTextV;           //用来显示玩家的昵称V
		#endregion

        private string _curIcon = string.Empty;          //服务端传来的头像
        /// <summary>
        /// Written only by SetServerChipsCount and read only by ResetChipsFromServer, so it stays 0
        /// until the server value is set.
        /// </summary>
        private long _curChipsCountFromServer = 0;     //服务端记录的筹码数
        /// <summary>
        /// Raw balance in undivided units; all affordability checks and additions work on this
        /// value, never on the displayed one.
        /// </summary>
        private long _curChipsCount = new long();      //玩家本地当前记录的筹码数
        /// <summary>
        /// Balance after dividing by RoomType, shared between the tween start and its completion
        /// callbacks; for example a balance of 5000 in a room whose RoomType is 100 shows as 50.
        /// </summary>
        private long _chipsCountForShow; //用来显示的筹码数目
        /// <summary>
        /// Kept so that a newer update can Kill the running counter before starting another, and so
        /// the two labels never animate toward different targets.
        /// </summary>
        private Tweener _textJumpTweener;
        private Tweener _textJumpTweenerV;

        //玩家数据初始化
        //icon  服务器传来的头像
        //curChipsCount   服务器传过来的玩家的筹码
        //playerName  服务器传过来的玩家昵称
        internal void SetupPlayer(string icon, long curChipsCount, string playerName)
        {
            // Roots are activated before any text or sprite is set, so a player hidden by
            // HidePlayerRoots becomes visible again on setup.
            ShowPlayerRoots();
            _curIcon = icon;                   //记录服务端发来的头像
            // Overwrites the local balance directly; the stored server value is left as it was.
            _curChipsCount = curChipsCount;    //记录服务端发来的筹码数 
            SetHeadIcon(_curIcon);            //更新头像
            m_PlayerNameText.text = playerName;
            if (m_PlayerNameTextV != null)
                m_PlayerNameTextV.text = playerName;

            // Passing false shows the balance immediately without a counting animation.
            RefreshChipsText(false);
        }

        //icon  头像的索引  客户端可以根据这个string来获取到头像的资源
        internal void SetHeadIcon(string icon)
        {
            int id = 0;
            // A missing icon maps to head id 0 instead of failing the parse.
            if (string.IsNullOrEmpty(icon))
                icon = "0";

            // int.Parse throws a FormatException for any non-numeric icon string, so callers must
            // pass digits or nothing.
            id = int.Parse(icon);
            Sprite tmpIcon = PageManager.GetHeadSpriteAlt(id);       //获取到对应的头像资源
            // The vertical image is updated only inside this check, so when no sprite is found or
            // the horizontal image is missing, neither image changes.
            if (tmpIcon != null && m_PlayerHeadImg != null)             //更新所以头像资源
            {
                m_PlayerHeadImg.sprite = tmpIcon;

                if (m_PlayerHeadImgV != null)
                    m_PlayerHeadImgV.sprite = tmpIcon;
            }
        }

        /// <summary>
        /// 更新自己的筹码数,木有跳动
        /// </summary>
        private void UpdateChipsCount()
        {
            _chipsCountForShow = GameTiming.TruncateToLongExt(_curChipsCount / UIGame17Root.Instance().RoomType);
            // Running counters are killed first so they cannot keep overwriting the text after it
            // is set directly here.
            if (_textJumpTweener != null) _textJumpTweener.Kill();
            if (_textJumpTweenerV != null) _textJumpTweenerV.Kill();
            if (m_PlayerChipsText != null)
                m_PlayerChipsText.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
            if (m_PlayerChipsTextV != null)
                m_PlayerChipsTextV.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
        }

        //pIsFreeBanker 为true时显示筹码并隐藏昵称
        internal void SetChipsPanelVisibility(bool pIsFreeBanker)
        {
            // The chip image and chip text always share one state, and the name labels take the
            // opposite state.
            if (pIsFreeBanker)
            {
                m_PlayerChipsImg.gameObject.SetActive(true);
                if (m_PlayerChipsImgV != null)
                    m_PlayerChipsImgV.gameObject.SetActive(true);

                m_PlayerChipsText.gameObject.SetActive(true);
                if (m_PlayerChipsTextV != null)
                    m_PlayerChipsTextV.gameObject.SetActive(true);

                // In this branch the vertical name is hidden only when it exists, while the
                // horizontal name is always hidden. In the other branch both names are shown
                // again.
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
        /// 投注筹码---投注
        /// </summary>
        /// <param name="reduceCount"></param>
        internal void ReduceChips(long reduceCount)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(1, "before reduce chips count is " + reduceCount.ToString() + " total is " + _curChipsCount.ToString()));
            // Zero or negative amounts leave the balance unchanged and play no sound, though both
            // log lines still run.
            if (reduceCount > 0)
            { 
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CREDIT_CHANGE));
                _curChipsCount -= reduceCount;                  //改变筹码的数值
                // Clamps at zero; for example a balance of 300 reduced by 500 becomes 0, not -200.
                if (_curChipsCount < 0)
                {
                    _curChipsCount = 0;
                }
                // Animates from the number currently shown down to the new divided value.
                UpdateChipsCountTween();//实时更新筹码的值
            }
            Debug.Log(PlayerPrefKeys.ColorizeText(2, "after reduce chips count is " + reduceCount.ToString() + " total is " + _curChipsCount.ToString()));
        }

        #region 隐藏与显示玩家
        //显示Player
        internal void ShowPlayerRoots()
        {
            if (m_PlayerRoot != null)
                m_PlayerRoot.SetActive(true);

            if (m_PlayerRootV != null)
                m_PlayerRootV.SetActive(true);
        }

        //隐藏Player
        internal void HidePlayerRoots()
        {
            if (m_PlayerRoot != null)
                m_PlayerRoot.SetActive(false);

            if (m_PlayerRootV != null)
                m_PlayerRootV.SetActive(false);
        }

        #endregion

        /// <summary>
        /// 判断筹码是否足够
        /// </summary>
        /// <param name="ChipsCount"></param>
        /// <returns></returns>
        internal bool CanAffordChips(long ChipsCount)
        {
            // The bounds are inclusive and use the raw balance: with 1000 chips, 1000 is
            // affordable, 1001 is not, and -1 is rejected.
            if (ChipsCount >= 0 && ChipsCount <= _curChipsCount)
                return true;
            return false;
        }

        /// <summary>
        /// 刷新筹码显示,IsJump为true时数字跳动
        /// </summary>
        /// <param name="IsJump"></param>
        internal void RefreshChipsText(bool IsJump = false)
        {
            // true counts the label up or down from its shown number; false writes the final
            // formatted value at once.
            if (IsJump)
            {
                UpdateChipsCountTween();
            }
            else
            {
                UpdateChipsCount();
            }
        }

        /// <summary>
        /// 开奖派奖
        /// </summary>
        /// <param name="win"></param>
        internal void AddChipsWithAnimation(long win)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(1, "before add chips count is " + win.ToString() + " total is " + _curChipsCount.ToString()));
            if (win > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CREDIT_WIN));
                // Adds to the raw balance before the tween, so the counter's target already
                // includes the win.
                _curChipsCount += win;
                UpdateChipsCountTween();
            }
            Debug.Log(PlayerPrefKeys.ColorizeText(2, "after add chips count is " + win.ToString() + " total is " + _curChipsCount.ToString()));
        }

        /// <summary>
        /// 用服务端记录的筹码重置
        /// </summary>
        /// <param name="IsJump"></param>
        internal void ResetChipsFromServer(bool IsJump)
        {
            // If SetServerChipsCount was never called this sets the balance to 0.
            _curChipsCount = _curChipsCountFromServer;
            RefreshChipsText(IsJump);
        }

        //收益:筹码增加,不刷新显示
        internal void AddChipsNoRefresh(long addCount)
        {
            Debug.Log(PlayerPrefKeys.ColorizeText(1, "before add chips count is " + addCount.ToString() + " total is " + _curChipsCount.ToString()));
            if (addCount > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(AudioKeys.FIVEDRAGON_CREDIT_WIN));
                // The label keeps its old number until RefreshChipsText or another tweening call
                // updates it.
                _curChipsCount += addCount;
            }
            Debug.Log(PlayerPrefKeys.ColorizeText(2, "after add chips count is " + addCount.ToString() + " total is " + _curChipsCount.ToString()));
        }

        //设置服务端下发的筹码值
        internal void SetServerChipsCount(long per)
        {
            _curChipsCountFromServer = per;
        }

        private void UpdateChipsCountTween()
        {
            if (_textJumpTweener != null) _textJumpTweener.Kill();
            if (_textJumpTweenerV != null) _textJumpTweenerV.Kill();
            // The target is computed after killing old tweens, so an interrupted animation is
            // replaced by one aiming at the latest balance.
            _chipsCountForShow = GameTiming.TruncateToLongExt(_curChipsCount / UIGame17Root.Instance().RoomType);
            long startCount = 0;
            // The start is read from the horizontal label with thousands separators removed; if
            // parsing fails the counter starts from 0. Both labels start from this same number.
            long.TryParse(m_PlayerChipsText.text.Replace(",", string.Empty), out startCount);
            // Unity's object-to-bool test also treats a destroyed component as false.
            if (m_PlayerChipsText)
            { _textJumpTweener = GameTiming.AnimateTextCounterExt(m_PlayerChipsText, startCount, _chipsCountForShow, false).OnComplete(TextNumberUpdateDone); }
            if (m_PlayerChipsTextV)
            { _textJumpTweenerV = GameTiming.AnimateTextCounterExt(m_PlayerChipsTextV, startCount, _chipsCountForShow, false).OnComplete(TextNumberUpdateDoneV); }
        }

        /// <summary>
        /// Clears the reference so later updates skip killing a finished tween, then writes the
        /// same MoneyMinus formatting as the non-animated path so both end with identical text.
        /// </summary>
        private void TextNumberUpdateDone()
        {
            _textJumpTweener = null;
            m_PlayerChipsText.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
        }

        /// <summary>
        /// Counterpart for the vertical label, registered only when that label exists.
        /// </summary>
        private void TextNumberUpdateDoneV()
        {
            _textJumpTweenerV = null;   
            m_PlayerChipsTextV.text = CoinFormatter.MoneyMinus(_chipsCountForShow);
        }
    }
}
