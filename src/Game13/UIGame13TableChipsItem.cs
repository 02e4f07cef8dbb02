/*
 * Drives one betting-table item made of paired horizontal (H) and vertical (V) buttons. Each pair
 * shares a slot index, and each slot has its own text root and light root. Init wires every
 * button's click to onTableClickEvent and adds press and exit handlers that show or hide a blue
 * overlay on both orientations at once, then clears every slot. SetChipAmounts writes the pool,
 * placed and pending amounts and picks a sprite through the parent UIGame13TableChips.
 * UpdateLightState pulses a slot's yellow highlight with looping DOTween tweens kept in one list
 * that all slots share, and the reset methods turn these visuals off again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game13
{
    /// <summary>
    /// 投注区域每一个筹码item
    /// </summary>
    internal class UIGame13TableChipsItem : MonoBehaviour
    {
        /// <summary>
        /// Child name of the blue press overlay. ShowImage, TableChipsExit and DisableAllHighlights
        /// look it up with the same literal, so a rename must change all of them together.
        /// </summary>
        private readonly string IMAGE_BLUE_NAME = "Image_Blue";
        /// <summary>
        /// Child name of the yellow highlight image that UpdateLightState switches and pulses.
        /// ShowImage also finds "Image" by literal to copy its layout.
        /// </summary>
        private readonly string IMAGE_YELLOW_NAME = "Image";

        /// <summary>
        /// H and V arrays are indexed in parallel: slot i of each array belongs to the same bet.
        /// Loops run over the H length and then index V, so every V array must be at least as long.
        /// </summary>
        [SerializeField]
        private Button[] m_TableButtonH;
        [SerializeField]
        private Button[] m_TableButtonV;

        /// <summary>
        /// Each text root needs at least three Text components beneath it: [0] is the pool total,
        /// [1] my placed bet, [2] my pending bet.
        /// </summary>
        [SerializeField]
        private GameObject[] m_TableTextRootH;
        [SerializeField]
        private GameObject[] m_TableTextRootV;

        /// <summary>
        /// A light root carries its own Image (outer highlight), an "Image" child that pulses, and
        /// an "Image_Blue" child once it has been pressed.
        /// </summary>
        [SerializeField]
        private GameObject[] m_TableLightRootH;
        [SerializeField]
        private GameObject[] m_TableLightRootV;
        /// <summary>
        /// Template cloned into a light root the first time that slot is pressed.
        /// </summary>
        [SerializeField]
        private GameObject m_ImageBlueGo;

        public delegate void ChipClickHandler(int index);
        /// <summary>
        /// Receives the slot index; the H and V button of one slot report the same index.
        /// </summary>
        public ChipClickHandler onTableClickEvent;

        /// <summary>
        /// Blocks clicks and press highlights, but not exit, so an overlay can still be hidden
        /// after clicking is turned off.
        /// </summary>
        private bool IsCanClick = true;

        private long CurWillBetChipsCount;
        /// <summary>
        /// Shared by every light root: switching any one light off kills all tweens in the list,
        /// including those pulsing other slots.
        /// </summary>
        private List<Tweener> ShanShuoTweener;

        internal void Init()
        {
            // Each AddListener call adds another listener, so every Init call attaches one more
            // click handler to each button.
            AddClickEvent();
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                SetTableButtonStatus(i, false);
            }
        }
        internal void SetButtonScale(bool IsSpin)
        {
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                // Index [1] skips the first Image in Unity's search order, which is the button
                // object's own Image when it has one. IsSpin squashes the sprite vertically to
                // 0.8.
                m_TableButtonH[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale = new Vector2(1, IsSpin ? 0.8f : 1);
                m_TableButtonV[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale = new Vector2(1, IsSpin ? 0.8f : 1);
            }
        }
        internal void SetCanClick(bool IsCanClick)
        {
            this.IsCanClick = IsCanClick;
        }

        private void AddClickEvent()
        {
            //横向投注点击事件
            UIGame13TableChipsPress chipPress = null;
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                // Copying i into a local gives each lambda its own index; capturing the loop
                // variable of a for loop would give every lambda its final value.
                int index = i;
                m_TableButtonH[i].onClick.AddListener(() => { OnTableClick(index); });

                // Reuses an existing press component so the handlers are only reassigned rather
                // than added twice.
                chipPress = m_TableButtonH[index].GetComponent<UIGame13TableChipsPress>();
                if (chipPress == null)
                {
                    chipPress = m_TableButtonH[index].gameObject.AddComponent<UIGame13TableChipsPress>();
                }
                chipPress.SetChipIndex(index);
                // H buttons get held state false and V buttons true; the same index and handlers
                // are shared.
                chipPress.SetHeldState(false);
                chipPress.onTableChipsPress = TableChipsPress;
                chipPress.onTableChipsExit = TableChipsExit;
            }
            //纵向投注点击事件
            for (int i = 0; i < m_TableButtonV.Length; i++)
            {
                int index = i;
                m_TableButtonV[i].onClick.AddListener(() => { OnTableClick(index); });

                chipPress = m_TableButtonV[index].GetComponent<UIGame13TableChipsPress>();
                if (chipPress == null)
                {
                    chipPress = m_TableButtonV[index].gameObject.AddComponent<UIGame13TableChipsPress>();
                }
                chipPress.SetChipIndex(index);
                chipPress.SetHeldState(true);
                chipPress.onTableChipsPress = TableChipsPress;
                chipPress.onTableChipsExit = TableChipsExit;
            }

            chipPress = null;
        }
        private void OnTableClick(int index)
        {
            if (!IsCanClick) return;
            if (onTableClickEvent != null)
            {
                onTableClickEvent(index);
            }
        }
        private void TableChipsPress(int index)
        {
            if (!IsCanClick) return;
            // Exceptions such as an index beyond the light arrays are logged instead of thrown, so
            // a bad press does not break input handling.
            try
            {
                ShowImage(m_TableLightRootH[index]);
                ShowImage(m_TableLightRootV[index]);
            }
            catch(Exception e)
            {
                Debug.LogError("number press error " + e.Message);
            }
        }
        /// <summary>
        /// Creates the overlay on first use. It then copies the "Image" child's world position,
        /// rotation and sizeDelta on every press, so the overlay follows layout changes. If "Image"
        /// is missing, the NullReferenceException is caught in TableChipsPress.
        /// </summary>
        private void ShowImage(GameObject go)
        {
            RectTransform GoLight = go.transform.Find("Image_Blue") as RectTransform;
            RectTransform GoImage = go.transform.Find("Image") as RectTransform;
            if (GoLight == null)
            {
                var temp = GameObject.Instantiate(m_ImageBlueGo, go.transform);
                temp.name = "Image_Blue";
                GoLight = temp.GetComponent<RectTransform>();
            }
            GoLight.position = GoImage.position;
            GoLight.rotation = GoImage.rotation;
            GoLight.sizeDelta = GoImage.sizeDelta;

            GoLight.gameObject.SetActive(true);
            // The Image is re-enabled because TableChipsExit only disables the component and
            // leaves the object active.
            GoLight.GetComponent<Image>().enabled = true;
        }
        /// <summary>
        /// Hides the overlay by disabling its Image only; DisableAllHighlights is the method that
        /// deactivates the objects.
        /// </summary>
        private void TableChipsExit(int index)
        {
            try
            {
                RectTransform GoLight = m_TableLightRootH[index].transform.Find("Image_Blue") as RectTransform;
                if (GoLight != null)
                {
                    GoLight.GetComponent<Image>().enabled = false;
                }
                GoLight = m_TableLightRootV[index].transform.Find("Image_Blue") as RectTransform;
                if (GoLight != null)
                {
                    GoLight.GetComponent<Image>().enabled = false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("number up error " + e.Message);
            }
        }

        private enum ConfirmState
        {
            Overall,
            Uncomfirmed,
            Comfirmed
        }
        /// <summary>
        /// With IsCanChange true and at least one non-zero amount, the method updates sprites and
        /// texts and returns. Otherwise it falls through to hide the sprite and clear all six
        /// texts. Example: (3, true, 500, 0, 0) sets both sprites from the parent, writes the
        /// formatted 500 into text [0] and empties [1] and [2]. (3, true, 0, 0, 0) clears the slot.
        /// </summary>
        private void SetTableButtonStatus(int chipIndex, bool IsCanChange, long BBetCount = 0, long MyBetCount = 0, long MyWillBetCount = 0, bool IsComfirm = false)
        {
            // Only the H length is checked; the V arrays are assumed to match.
            if (chipIndex < 0 || chipIndex >= m_TableButtonH.Length)
            {
                return;
            }
            if (IsCanChange)
            {
                if (BBetCount != 0 || MyBetCount != 0 || MyWillBetCount != 0)
                {
                    long bettingCount = MyBetCount;
                    long WillBettingCount = MyWillBetCount;
                    // When both personal amounts are -1 and the pool is positive, the sprites are
                    // left as they were. Since -1 is neither above nor equal to zero, texts [1]
                    // and [2] are also left unchanged; only the pool text updates.
                    if (MyBetCount == -1 && MyWillBetCount == -1 && BBetCount > 0)
                    {
                    }
                    else
                    {
                        Image imgH = m_TableButtonH[chipIndex].GetComponentsInChildren<Image>()[1];
                        imgH.color = new Color(1, 1, 1, 1);
                        // The parent component is found on each call. It returns the sprite for
                        // the placed and pending amounts and the confirm flag, and also receives
                        // the target Image.
                        imgH.sprite = GetComponentInParent<UIGame13TableChips>().GetBlockIconSprite(bettingCount, WillBettingCount, imgH, IsComfirm);
                        Image imgV = m_TableButtonV[chipIndex].GetComponentsInChildren<Image>()[1];
                        imgV.color = new Color(1, 1, 1, 1);
                        imgV.sprite = GetComponentInParent<UIGame13TableChips>().GetBlockIconSprite(bettingCount, WillBettingCount, imgV, IsComfirm);
                    }

                    //实时显示的注池
                    if (BBetCount > 0)
                    {
                        m_TableTextRootH[chipIndex].GetComponentsInChildren<Text>()[0].text = BetUiHelper.FormatAmount(BBetCount);
                        m_TableTextRootV[chipIndex].GetComponentsInChildren<Text>()[0].text = BetUiHelper.FormatAmount(BBetCount);
                    }
                    else if (BBetCount == 0)
                    {
                        m_TableTextRootH[chipIndex].GetComponentsInChildren<Text>()[0].text = string.Empty;
                        m_TableTextRootV[chipIndex].GetComponentsInChildren<Text>()[0].text = string.Empty;
                    }

                    //我已经下注的
                    if (MyBetCount > 0)
                    {
                        m_TableTextRootH[chipIndex].GetComponentsInChildren<Text>()[1].text = BetUiHelper.FormatAmount(MyBetCount);
                        m_TableTextRootV[chipIndex].GetComponentsInChildren<Text>()[1].text = BetUiHelper.FormatAmount(MyBetCount);
                    }
                    else if (MyBetCount == 0)
                    {
                        m_TableTextRootH[chipIndex].GetComponentsInChildren<Text>()[1].text = string.Empty;
                        m_TableTextRootV[chipIndex].GetComponentsInChildren<Text>()[1].text = string.Empty;
                    }

                    //我离开马上下注的
                    if (MyWillBetCount > 0)
                    {
                        m_TableTextRootH[chipIndex].GetComponentsInChildren<Text>()[2].text = BetUiHelper.FormatAmount(MyWillBetCount);
                        m_TableTextRootV[chipIndex].GetComponentsInChildren<Text>()[2].text = BetUiHelper.FormatAmount(MyWillBetCount);
                    }
                    else if (MyWillBetCount == 0)
                    {
                        m_TableTextRootH[chipIndex].GetComponentsInChildren<Text>()[2].text = string.Empty;
                        m_TableTextRootV[chipIndex].GetComponentsInChildren<Text>()[2].text = string.Empty;
                    }
                    return;
                }
            }

            //按钮显示颜色
            m_TableButtonH[chipIndex].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
            m_TableTextRootH[chipIndex].GetComponentsInChildren<Text>()[0].text = string.Empty;
            m_TableTextRootH[chipIndex].GetComponentsInChildren<Text>()[1].text = string.Empty;
            m_TableTextRootH[chipIndex].GetComponentsInChildren<Text>()[2].text = string.Empty;

            m_TableButtonV[chipIndex].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
            m_TableTextRootV[chipIndex].GetComponentsInChildren<Text>()[0].text = string.Empty;
            m_TableTextRootV[chipIndex].GetComponentsInChildren<Text>()[1].text = string.Empty;
            m_TableTextRootV[chipIndex].GetComponentsInChildren<Text>()[2].text = string.Empty;
        }

        internal void SetChipLightChecked(int index, bool isHighLight)
        {
            // The upper bound is a fixed 52, independent of the array lengths. Indices above it
            // log an error, while negative indices return silently.
            if (index >= 52)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            if (index < 0) return;

            UpdateLightState(m_TableLightRootH[index], isHighLight);
            UpdateLightState(m_TableLightRootV[index], isHighLight);
        }

        internal void SetChipAmounts(int index, long bettingCount, long myBetting, long myWillBetting, bool IsComfirm)
        {
            // A negative index passes this check and is dropped in UpdateChipStatus.
            if (index >= 52)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            UpdateChipStatus(index, bettingCount, myBetting, myWillBetting, IsComfirm);

        }
        private void UpdateChipStatus(int index, long AllBetCount, long MyBetCount, long MyWillBetCount, bool IsComfirm)
        {
            if (index < 0) return;

            SetTableButtonStatus(index, true, AllBetCount, MyBetCount, MyWillBetCount, IsComfirm);
            SetTableButtonStatus(index, true, AllBetCount, MyBetCount, MyWillBetCount, IsComfirm);
        }

        internal void ResetChipStates()
        {
            // Null H buttons are skipped. Listeners are left alone, so this is safe to call
            // repeatedly.
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                if (m_TableButtonH[i] == null) continue;
                SetTableButtonStatus(i, false);
            }
        }

        internal RectTransform GetFirstChildRect()
        {
            // [0] of GetComponentsInChildren is child 0's own RectTransform, so [1] is its first
            // descendant in depth-first order.
            return transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];
        }

        internal RectTransform GetRightChildRect()
        {
            return transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];

        }

        /// <summary>
        /// Loops over the H text root count but indexes the light roots. It stops pulses, disables
        /// the yellow images and deactivates both overlays; ShowImage reactivates an overlay on the
        /// next press.
        /// </summary>
        internal void DisableAllHighlights()
        {
            for (int i = 0; i < m_TableTextRootH.Length; i++)
            {
                UpdateLightState(m_TableLightRootH[i], false);
                UpdateLightState(m_TableLightRootV[i], false);

                RectTransform GoLight = m_TableLightRootH[i].transform.Find("Image_Blue") as RectTransform;
                if (GoLight != null)
                {
                    GoLight.gameObject.SetActive(false);
                }
                GoLight = m_TableLightRootV[i].transform.Find("Image_Blue") as RectTransform;
                if (GoLight != null)
                {
                    GoLight.gameObject.SetActive(false);
                }
                GoLight = null;
            }
        }

        /// <summary>
        /// 安全清理
        /// </summary>
        internal void ClearLightRoots()
        {
            // Only disables the overlay Image components; pulse tweens and yellow highlights keep
            // running.
            for (int i = 0; i < m_TableLightRootH.Length; i++)
            {
                SetHightLightIfNeeded(i, false, null);
            }
        }

        /// <summary>
        /// Turns off the highlight on each slot's H and V light root; text contents are not
        /// changed.
        /// </summary>
        internal void ResetTextRoots()
        {
            for (int i = 0; i < m_TableTextRootH.Length; i++)
            {
                UpdateLightState(m_TableLightRootH[i], false);
                UpdateLightState(m_TableLightRootV[i], false);
            }
        }

        /// <summary>
        /// 高亮状态
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isOpen"></param>
        /// <param name="damaged"></param>
        private void SetHightLightIfNeeded(int index, bool isOpen, Sprite damaged)
        {
            // Unity's Transform-to-bool conversion skips slots whose overlay was never created.
            Transform go = m_TableLightRootH[index].transform.Find(IMAGE_BLUE_NAME);
            if (go)
            {
                go.GetComponent<Image>().enabled = isOpen;
            }

            go = m_TableLightRootV[index].transform.Find(IMAGE_BLUE_NAME);
            if (go)
            {
                go.GetComponent<Image>().enabled = isOpen;
            }
        }

        /// <summary>
        /// Closing kills every tween in the shared list and disables the root Image and its "Image"
        /// child. Opening enables both, resets the scales and starts two endless loops. Exceptions,
        /// including a missing Image component, are logged instead of thrown.
        /// </summary>
        private void UpdateLightState(GameObject targetGo, bool IsOpen)
        {
            try
            {
                Transform temTrans = targetGo.transform;
                Transform image = targetGo.transform.Find(IMAGE_YELLOW_NAME);
                if (!IsOpen)
                {
                    if (ShanShuoTweener == null)
                    {
                        // The list is created on the first close call, so there are no earlier
                        // tweens to kill.
                        ShanShuoTweener = new List<Tweener>();
                    }
                    else
                    {
                        for (int i = 0; i < ShanShuoTweener.Count; i++)
                        {
                            ShanShuoTweener[i].Kill();
                        }
                        ShanShuoTweener.Clear();
                    }
                    if (temTrans != null)
                    {
                        temTrans.GetComponent<Image>().enabled = false;
                    }
                    if (image != null)
                    {
                        image.GetComponent<Image>().enabled = false;
                    }
                }
                else
                {
                    if (temTrans == null || image == null)
                    {
                        Debug.LogError("have error at hight light");
                        return;
                    }
                    temTrans.GetComponent<Image>().enabled = true;
                    temTrans.localScale = Vector3.one;
                    image.GetComponent<Image>().enabled = true;
                    // Starting at 0.9 gives the looping DOScale room to grow to 1. With DOTween's
                    // default restart loop, each cycle jumps back to 0.9.
                    image.localScale = new Vector3(0.9f, 0.9f, 1);
                    ShanShuoTweener.Add(image.transform.DOScale(new Vector3(1f,1f,1f), BetUiHelper.PivotY).SetLoops(-1).SetEase(Ease.OutQuint));
                    // Tweens only the alpha channel toward 1, lasting BetUiHelper.PivotY per
                    // cycle. The getter and setter fetch the Image again each update.
                    ShanShuoTweener.Add(DOTween.ToAlpha(() => image.GetComponent<Image>().color, x => image.GetComponent<Image>().color = x, 1f, BetUiHelper.PivotY).SetLoops(-1).SetEase(Ease.OutQuint));
                }
            }
            catch (Exception e)
            {
                Debug.LogError("报错了 ,, " + e.Message);
            }
        }

        internal void SetWillBetCount(long count)
        {
            // Zero and negatives are stored as 0, so for example -5 gives 0 and 300 stays 300.
            if (count > 0)
            {
                CurWillBetChipsCount = count;
            }
            else
            {
                CurWillBetChipsCount = 0;
            }
        }
    }
}
