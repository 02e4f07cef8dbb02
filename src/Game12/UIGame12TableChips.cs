/*
 * Holds the table area's horizontal and vertical image and text rects plus one chips item, and
 * forwards highlight, bet display, clearing and clickability calls to that item. Init must run
 * first: it copies the serialized item into CurTableChipsItem, which the forwarding methods
 * dereference, and routes the item's click callback to OnTableClicked, which hands valid indices
 * to the root's PlaceBetOnIndex. ApplyOrientation moves both rect sets between two layouts,
 * stopping earlier tweens before starting new ones. GetChipSprite picks a chip background by
 * comparing the bet total with the root's blind show levels.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Game12 {
    /// <summary>
    /// 桌面筹码容器：持有桌面区域图像与筹码组件，负责横竖屏过渡。
    /// </summary>
    public class UIGame12TableChips : MonoBehaviour {
        [SerializeField]
        private UIGame12TableChipsItem mTableChipsItem;
        [SerializeField]
        private RectTransform mTableImgH;
        [SerializeField]
        private RectTransform mTableImgV;
        [SerializeField]
        private RectTransform mTableTextH;
        [SerializeField]
        private RectTransform mTableTextV;
        [SerializeField]
        private Sprite[] mChipsSprite;
        [SerializeField]
        private Sprite mErrorBetSprite;
        /// <summary>
        /// Set only by Init. The methods that use it do no null check, so they need Init to have
        /// run with a non-null mTableChipsItem.
        /// </summary>
        private UIGame12TableChipsItem CurTableChipsItem;
        /// <summary>
        /// Each array has three slots, which ApplyTransform fills with the move, rotate and scale
        /// tweens in that order.
        /// </summary>
        private Tweener[] TableTweenersH = new Tweener[3];
        private Tweener[] TableTweenersV = new Tweener[3];
        private Tweener[] TableChipsTweenersH = new Tweener[3];
        private Tweener[] TableChipsTweenersV = new Tweener[3];
        public UIGame12TableChips() {
        }
        /// <summary>
        /// OnDestroy：销毁时清空本对象持有的引用。
        /// </summary>
        private void OnDestroy() {
            mTableImgH = null;
            mTableImgV = null;
            mTableTextH = null;
            mTableTextV = null;
            mChipsSprite = null;
            mErrorBetSprite = null;
            CurTableChipsItem = null;
            TableTweenersH = null;
            TableTweenersV = null;
            TableChipsTweenersH = null;
            TableChipsTweenersV = null;
        }
        /// <summary>
        /// 清除高亮筹码，让选中/提示状态恢复为普通桌面显示。
        /// </summary>
        public void ResetHighlights() {
            CurTableChipsItem.ResetHighlights();
        }
        /// <summary>
        /// 根据方向状态调整两套桌面图形、文本和筹码区域的位置、旋转与缩放，可选择播放过渡动画。
        /// </summary>
        public void ApplyOrientation(bool isRotated, bool animate) {
            // Killing first keeps tweens left over from an earlier call from still driving the
            // same rects toward old targets.
            this.KillTableTweens();
            Vector2 targetPos = isRotated ? GameTables.TitleOffset : Vector2.zero;
            Vector2 verTargetPos = isRotated ? GameTables.IconOffset : Vector2.zero;
            // This Vector2 becomes a Vector3 with z 0 when it is passed as the rotation, so
            // BadgeOffset supplies only the x and y Euler angles.
            Vector2 targetRotation = isRotated ? GameTables.BadgeOffset : Vector2.zero;
            Vector3 targetScale = isRotated ? GameTables.ActiveScale : Vector3.one;
            Vector3 verTargetScale = isRotated ? GameTables.InactiveScale : Vector3.one;
            // The horizontal image, text and fallback bet rect all get the rotated offset,
            // rotation and ActiveScale. The vertical set below gets its own offset and
            // InactiveScale but always a zero rotation.
            this.ApplyTransform(mTableImgH, targetPos, targetRotation, targetScale, TableTweenersH, animate);
            this.ApplyTransform(mTableTextH, targetPos, targetRotation, targetScale, TableTweenersH, animate);
            this.ApplyTransform(CurTableChipsItem.GetBetRectFallback(), targetPos, targetRotation, targetScale, TableChipsTweenersH, animate);
            this.ApplyTransform(mTableImgV, verTargetPos, Vector3.zero, verTargetScale, TableTweenersV, animate);
            this.ApplyTransform(mTableTextV, verTargetPos, Vector3.zero, verTargetScale, TableTweenersV, animate);
            this.ApplyTransform(CurTableChipsItem.GetBetRectSecond(), verTargetPos, Vector3.zero, verTargetScale, TableChipsTweenersV, animate);
            // The button scale follows the same flag, so buttons match the chosen layout.
            CurTableChipsItem.SetButtonScale(isRotated);
        }
        /// <summary>
        /// 根据已投注金额与盲注等级选择筹码背景图；错误投注时返回错误图。
        /// </summary>
        public Sprite GetChipSprite(long currentBet, long addedBet, Image chipImage, bool isError = false) {
            if (isError) {
                return mErrorBetSprite;
            }
            int sli = 0;
            for (int i = 0; i < mChipsSprite.Length; i++) {
                if (chipImage.sprite == mChipsSprite[i]) {
                    sli = i;
                    break;
                }
            }
            int spriteIndex = -1;
            // With no blind levels available, the first sprite is used.
            if (UIGame12Root.GetInstance().ReadBlindShowLevels() == null) {
                return mChipsSprite[0];
            }
            // A value of -1 counts as no bet. For example, current 100 and added -1 give a total
            // of 100.
            currentBet = currentBet == -1L ? 0L : currentBet;
            addedBet = addedBet == -1L ? 0L : addedBet;
            long totalBet = currentBet + addedBet;
            if (totalBet == 0L) {
                return mChipsSprite[0];
            }
            // A total below the lowest level gets the last sprite.
            if (totalBet < UIGame12Root.GetInstance().ReadBlindShowLevels()[0]) {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            bool useLastSprite = true;
            if (UIGame12Root.GetInstance().ReadBlindShowLevels() != null) {
                // The loop runs i from 0 to Length-3 and tests the range levels[i] to levels[i+1],
                // upper end excluded. A later match overwrites an earlier one. For example, with
                // levels {10,20,50,100} and a total of 30, i=1 matches and spriteIndex is 1.
                for (int i = 0; i < UIGame12Root.GetInstance().ReadBlindShowLevels().Length - 2; i++) {
                    if (UIGame12Root.GetInstance().ReadBlindShowLevels()[i] <= totalBet && totalBet < UIGame12Root.GetInstance().ReadBlindShowLevels()[i + 1]) {
                        spriteIndex = i;
                    }
                    // The last sprite is used unless the selected chip equals one of levels[0]
                    // through levels[Length-2]. The loop checks all but the last of these, and the
                    // test after the loop covers the last.
                    if (UIGame12Root.GetInstance().GetSelectedChip() == UIGame12Root.GetInstance().ReadBlindShowLevels()[i]) {
                        useLastSprite = false;
                    }
                }
                // If no range matched, the index falls back to Length-2. With the levels above, a
                // total of 70 or 500 gives an index of 2.
                spriteIndex = ((spriteIndex != -1) ? spriteIndex : (UIGame12Root.GetInstance().ReadBlindShowLevels().Length - 2));
                if (UIGame12Root.GetInstance().GetSelectedChip() == UIGame12Root.GetInstance().ReadBlindShowLevels()[UIGame12Root.GetInstance().ReadBlindShowLevels().Length - 2]) {
                    useLastSprite = false;
                }
            }
            if (useLastSprite) {
                return mChipsSprite[mChipsSprite.Length - 1];
            }
            return mChipsSprite[spriteIndex];
        }
        /// <summary>
        /// 允许点击桌面筹码区域。
        /// </summary>
        public void EnableTable() {
            CurTableChipsItem.SetClickable(true);
        }
        /// <summary>
        /// 初始化桌面筹码区域：缓存组件引用并关联点击事件。
        /// </summary>
        public void Init() {
            this.CurTableChipsItem = this.mTableChipsItem;
            if (this.CurTableChipsItem != null) {
                // Resets the item's scale to 1 before showing it, so it does not depend on how the
                // scene left it.
                this.CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                this.CurTableChipsItem.gameObject.SetActive(true);
                this.CurTableChipsItem.Init();
                // Replaces any earlier click handler with OnTableClicked, so a second Init does
                // not add a duplicate handler.
                this.CurTableChipsItem.onTableClickEvent = new UIGame12TableChipsItem.TableClickHandler(this.OnTableClicked);
                // All lights start hidden after Init.
                this.CurTableChipsItem.HideAllLights();
            }
        }
        /// <summary>
        /// 停止桌面筹码过渡动画，避免横竖屏切换与旧动画叠加。
        /// </summary>
        private void KillTableTweens() {
            // Passing false stops the tween without completing it. The rects stay where the tween
            // left them, and the next ApplyTransform moves them from there.
            DG.Tweening.TweenExtensions.Kill(this.TableTweenersH[0], false);
            DG.Tweening.TweenExtensions.Kill(this.TableTweenersH[1], false);
            DG.Tweening.TweenExtensions.Kill(this.TableTweenersH[2], false);
            DG.Tweening.TweenExtensions.Kill(this.TableTweenersV[0], false);
            DG.Tweening.TweenExtensions.Kill(this.TableTweenersV[1], false);
            DG.Tweening.TweenExtensions.Kill(this.TableTweenersV[2], false);
            DG.Tweening.TweenExtensions.Kill(this.TableChipsTweenersH[0], false);
            DG.Tweening.TweenExtensions.Kill(this.TableChipsTweenersH[1], false);
            DG.Tweening.TweenExtensions.Kill(this.TableChipsTweenersH[2], false);
            DG.Tweening.TweenExtensions.Kill(this.TableChipsTweenersV[0], false);
            DG.Tweening.TweenExtensions.Kill(this.TableChipsTweenersV[1], false);
            DG.Tweening.TweenExtensions.Kill(this.TableChipsTweenersV[2], false);
        }
        /// <summary>
        /// 高亮指定索引的下注区域。
        /// </summary>
        public void HighlightChip(int index) {
            this.CurTableChipsItem.SetChipHighlight(index, true);
        }
        /// <summary>
        /// 清除各下注区域的金额显示。
        /// </summary>
        public void ClearBetDisplays() {
            this.CurTableChipsItem.ClearBetDisplays();
        }
        /// <summary>
        /// 按索引更新下注区域的金额显示。
        /// </summary>
        public void SetBetAmounts(int betIndex, long playerBet, long tableBet, long limitBet, bool isError = false) {
            this.CurTableChipsItem.TrySetBetAmounts(betIndex, playerBet, tableBet, limitBet, isError);
        }
        /// <summary>
        /// 响应桌面筹码被点击的事件，按押注索引执行投注逻辑。
        /// </summary>
        private void OnTableClicked(int index) {
            // A negative index only logs an error and places no bet.
            if (index < 0) {
                Debug.LogError("bet index error : " + index);
                return;
            }
            UIGame12Root.GetInstance().PlaceBetOnIndex(index);
        }
        /// <summary>
        /// 清除下注区域的蓝色提示图像。
        /// </summary>
        public void ClearBlueImages() {
            this.CurTableChipsItem.ClearBlueImages();
        }
        /// <summary>
        /// 设置目标的本地位置、旋转和缩放，可选用补间动画过渡。
        /// </summary>
        private void ApplyTransform(RectTransform target, Vector2 position, Vector3 rotation, Vector3 scale, Tweener[] tweeners, bool animate) {
            if (animate) {
                // All three tweens last FadeInDuration. RotateMode.Fast turns along the shortest
                // path to the target angles.
                tweeners[0] = DG.Tweening.ShortcutExtensions.DOLocalMove(target, position, GameTables.FadeInDuration, false);
                tweeners[1] = DG.Tweening.ShortcutExtensions.DOLocalRotate(target, rotation, GameTables.FadeInDuration, DG.Tweening.RotateMode.Fast);
                tweeners[2] = DG.Tweening.ShortcutExtensions.DOScale(target, scale, GameTables.FadeInDuration);
            } else {
                // Without animation, the values apply at once and the tween arrays are left
                // unchanged.
                target.localPosition = position;
                target.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
                target.localScale = scale;
            }
        }
        /// <summary>
        /// 禁止点击桌面筹码区域。
        /// </summary>
        public void DisableTable() {
            CurTableChipsItem.SetClickable(false);
        }
    }

}
