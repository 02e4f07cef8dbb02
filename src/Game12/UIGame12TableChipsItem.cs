/*
 * Drives the bet spots of a Game12 table, each drawn twice, in a landscape (H) and a portrait (V)
 * layout whose serialized arrays share one spot index. Init or ResetTable wires every button. A
 * click is forwarded as the spot index to onTableClickEvent while clicking is enabled. An attached
 * UIGame12TableChipsPress component calls back on press to show a blue overlay cloned from a
 * template, and on exit to hide it. Bet updates write a chip sprite and up to three amount labels
 * per spot in both layouts. Highlights start or stop looping DOTween pulses that are tracked in
 * one shared list, and OnDestroy strips listeners and press components.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game12
{
    /// <summary>
    /// Spot index i addresses element i of all six arrays, so they must be the same length; loops
    /// below are bounded by m_TableButtonH or m_TableTextRootH yet index the other arrays too.
    /// </summary>
    internal class UIGame12TableChipsItem : MonoBehaviour
    {
        [SerializeField] private Button[] m_TableButtonH; //每个桌面下注筹码的按钮 横屏
        [SerializeField] private Button[] m_TableButtonV; //每个桌面下注筹码的按钮  竖屏
        [SerializeField] private GameObject[] m_TableTextRootH; //每个桌面下注筹码的显示
        [SerializeField] private GameObject[] m_TableTextRootV; //每个桌面下注筹码的显示
        /// <summary>
        /// Each light root is expected to hold a child named by IMAGE_YELLOW_NAME, which pulses
        /// when lit and gives the blue overlay its placement.
        /// </summary>
        [SerializeField] private GameObject[] m_TableLightRootH; //每个桌面下注筹码的闪烁
        [SerializeField] private GameObject[] m_TableLightRootV; //每个桌面下注筹码的闪烁
        /// <summary>
        /// Template cloned under a light root the first time that spot is pressed; the clone is
        /// renamed to IMAGE_BLUE_NAME so later lookups find it.
        /// </summary>
        [SerializeField] private GameObject m_ImageBlueGo; //高亮按钮的效果

        /// <summary>
        /// Child names searched with Transform.Find under each light root; HideAllLights,
        /// ResetLights and PlayNumberDown spell the blue name literally, so a rename must change
        /// those places as well.
        /// </summary>
        private readonly string IMAGE_BLUE_NAME = "Image_Blue";
        private readonly string IMAGE_YELLOW_NAME = "Image";

        /// <summary>
        /// Kept at zero or above by SetCurrentBetChips and SetWillBetChips.
        /// </summary>
        private long CurWillBetChipsCount = 0; //本次点击导致的下注筹码数量
        /// <summary>
        /// One list holds the tweens of all spots and both layouts; switching any light off kills
        /// every tween in it.
        /// </summary>
        private List<Tweener> ShanShuoTweener;
        public TableClickHandler onTableClickEvent;

        /// <summary>
        /// Gates click forwarding and the press overlay, but not the exit handler, so an overlay
        /// already shown can still be hidden after clicking is disabled.
        /// </summary>
        private bool IsCanClick = true; //是否可以点击

        #region 各种事件

        /// <summary>
        /// 发牌之前初始化桌面
        /// </summary>
        internal void ResetTable()
        {
            // Old click listeners are cleared before new ones are added, so calling this or Init
            // more than once keeps a single handler per button.
            AddButtonEvent();
            // Spot count comes from the landscape buttons; each spot gets its chip image made
            // transparent and its three labels emptied.
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                SetTableInfo(i, false);
            }
        }

        /// <summary>
        /// 让桌面的灯光闪烁起来：
        /// 记录了出现过的tween,置false前全部先kill掉再说
        /// </summary>
        private void SettingTableLight(GameObject go, bool b)
        {
            // Any exception, such as one from a null go, is logged and swallowed, so the caller
            // gets no signal that the light did not change.
            try
            {
                Transform tf_go = go.transform;
                Transform Trans_image_yellow = go.transform.Find(IMAGE_YELLOW_NAME); //这个属于筹码对象
                // Switching off: the list is created on first use, otherwise every tracked tween
                // is killed, including those of other spots, before this root's image and its
                // yellow child are hidden. Example: with spots 3 and 5 lit, turning off spot 3
                // also stops spot 5's pulse, while spot 5's images stay enabled at whatever scale
                // and alpha they had.
                if (!b)
                {
                    if (ShanShuoTweener == null)
                        ShanShuoTweener = new List<Tweener>();
                    else
                    {
                        for (int i = 0; i < ShanShuoTweener.Count; i++)
                        {
                            ShanShuoTweener[i].Kill(false);
                        }

                        ShanShuoTweener.Clear();
                    }

                    if (tf_go != null) tf_go.GetComponent<Image>().enabled = false;
                    if (Trans_image_yellow != null) Trans_image_yellow.GetComponent<Image>().enabled = false;
                }
                else
                {
                    // Lighting needs the yellow child; without it the error is logged and nothing
                    // is enabled.
                    if (tf_go == null || Trans_image_yellow == null)
                    {
                        UnityEngine.Debug.LogError("have error at hight light");
                        return;
                    }

                    if (ShanShuoTweener == null)
                        ShanShuoTweener = new List<Tweener>();

                    tf_go.GetComponent<Image>().enabled = true;
                    tf_go.localScale = Vector3.one;

                    Trans_image_yellow.GetComponent<Image>().enabled = true;
                    // Starting at 0.9 gives the scale tween room to grow to 1 on each cycle.
                    Trans_image_yellow.localScale = new Vector3(0.9f, 0.9f, 1);

                    // SetLoops(-1) repeats without end, so these tweens run until a later
                    // switch-off kills them; each lit root adds two entries, four per spot
                    // counting both layouts.
                    ShanShuoTweener.Add(Trans_image_yellow.transform
                        .DOScale(new Vector3(1f, 1f, 1), GameTables.FadeOutDuration)
                        .SetLoops(-1).SetEase(Ease.OutQuint));
                    // Reads and writes the Image colour through closures on every update, changing
                    // only its alpha toward 1.
                    ShanShuoTweener.Add(DOTween.ToAlpha(
                            () => Trans_image_yellow.GetComponent<Image>().color,
                            color =>
                                Trans_image_yellow.GetComponent<Image>().color = color, 1f,
                            GameTables.FadeOutDuration)
                        .SetLoops(-1).SetEase(
                            Ease.OutQuint));
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("报错了 ,, " + e.Message);
            }
        }

        /// <summary>
        /// Called from OnDestroy: removes all click listeners and destroys the press components
        /// that AddButtonEvent attached or reused.
        /// </summary>
        private void RemoveButtonEvent()
        {
            UIGame12TableChipsPress pressLogic = null;
            foreach (Button button in m_TableButtonH)
            {
                button.onClick.RemoveAllListeners();
                pressLogic = button.GetComponent<UIGame12TableChipsPress>();
                if (pressLogic != null)
                {
                    Destroy(pressLogic);
                }
            }

            foreach (Button button in m_TableButtonV)
            {
                button.onClick.RemoveAllListeners();
                pressLogic = button.GetComponent<UIGame12TableChipsPress>();
                if (pressLogic != null)
                {
                    Destroy(pressLogic);
                }
            }

            pressLogic = null;
        }

        /// <summary>
        /// 初始化桌面
        /// </summary>
        internal void Init()
        {
            // Identical to ResetTable: wires the buttons, then clears every spot.
            AddButtonEvent();
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                SetTableInfo(i, false);
            }
        }

        internal void HideAllLights()
        {
            // Lights are switched off, then any Image_Blue overlay object is deactivated outright,
            // not just its Image disabled.
            for (var i = 0; i < m_TableTextRootH.Length; i++)
            {
                SettingTableLight(m_TableLightRootH[i], false);
                SettingTableLight(m_TableLightRootV[i], false);
                //隐藏闪烁状态

                var image = m_TableLightRootH[i].transform
                    .Find("Image_Blue") as RectTransform;
                if (image != null)
                {
                    image.gameObject.SetActive(false);
                }
                
                image = m_TableLightRootV[i].transform
                    .Find("Image_Blue") as RectTransform;
                if (image != null)
                {
                    image.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Writes one spot in both layouts; indices outside the landscape buttons are ignored.
        /// Content is written only when isok is true and at least one amount is nonzero; otherwise
        /// control falls to the bottom, which hides the chip and empties all three labels. Example:
        /// isok true with 0, 0, 0 clears the spot just as isok false does.
        /// </summary>
        private void SetTableInfo(int index, bool isok, long mmAllBetValue = 0, long mmYouHuoBetValue = 0,
            long mmHunBetValue = 0, bool isSpecial = false)
        {
            if (index < 0 || index >= m_TableButtonH.Length)
            {
                return;
            }

            if (isok)
            {
                if (mmAllBetValue != 0 || mmYouHuoBetValue != 0 || mmHunBetValue != 0)
                {
                    long _youhuo = mmYouHuoBetValue;
                    long _hun = mmHunBetValue;


                    // A positive mmAllBetValue with both other amounts at -1 leaves the chip
                    // sprite and alpha as they are. Example: (500, -1, -1) sets label 0 to the
                    // compact form of 500 and leaves labels 1 and 2 untouched.
                    if (mmYouHuoBetValue == -1 && mmHunBetValue == -1 && mmAllBetValue > 0)
                    {
                    }
                    else
                    {
                        Image image;
                        // GetComponentsInChildren lists the button's own Image first when it has
                        // one and skips inactive children; element 1 is taken as the chip image.
                        // Its alpha is restored to 1 before the sprite is fetched from the parent
                        // UIGame12TableChips.
                        image = m_TableButtonH[index].GetComponentsInChildren<Image>()[1];
                        image.color = new Color(1, 1, 1, 1);
                        image.sprite = GetComponentInParent<UIGame12TableChips>().GetChipSprite(_youhuo, _hun, image, isSpecial);

                        image = m_TableButtonV[index].GetComponentsInChildren<Image>()[1];
                        image.color = new Color(1, 1, 1, 1);
                        image.sprite = GetComponentInParent<UIGame12TableChips>().GetChipSprite(_youhuo, _hun, image, isSpecial);
                    }

                    // Labels 0, 1 and 2 show mmAllBetValue, mmYouHuoBetValue and mmHunBetValue.
                    // For each, a positive value is formatted, zero empties the label, and a
                    // negative value leaves the old text in place.
                    if (mmAllBetValue > 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[0].text = GameTables.FormatCompactCount(mmAllBetValue);
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[0].text = GameTables.FormatCompactCount(mmAllBetValue);
                    }
                    else if (mmAllBetValue == 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[0].text = string.Empty;
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[0].text = string.Empty;
                    }

                    if (mmYouHuoBetValue > 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[1].text = GameTables.FormatCompactCount(mmYouHuoBetValue);
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[1].text = GameTables.FormatCompactCount(mmYouHuoBetValue);
                    }
                    else if (mmYouHuoBetValue == 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[1].text = string.Empty;
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[1].text = string.Empty;
                    }

                    if (mmHunBetValue > 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[2].text = GameTables.FormatCompactCount(mmHunBetValue);
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[2].text = GameTables.FormatCompactCount(mmHunBetValue);
                    }
                    else if (mmHunBetValue == 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[2].text = string.Empty;
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[2].text = string.Empty;
                    }

                    // Returning here keeps the reset below from undoing what was just written.
                    return;
                }
            }

            // Reset path: the chip is made fully transparent rather than deactivated, so its
            // sprite remains for the next update.
            m_TableButtonH[index].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
            m_TableTextRootH[index].GetComponentsInChildren<Text>()[0].text = string.Empty;
            m_TableTextRootH[index].GetComponentsInChildren<Text>()[1].text = string.Empty;
            m_TableTextRootH[index].GetComponentsInChildren<Text>()[2].text = string.Empty;

            m_TableButtonV[index].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
            m_TableTextRootV[index].GetComponentsInChildren<Text>()[0].text = string.Empty;
            m_TableTextRootV[index].GetComponentsInChildren<Text>()[1].text = string.Empty;
            m_TableTextRootV[index].GetComponentsInChildren<Text>()[2].text = string.Empty;
        }

        /// <summary>
        /// Same effect as HideAllLights: lights off and blue overlay objects deactivated for every
        /// spot.
        /// </summary>
        internal void ResetLights()
        {
            for (var i = 0; i < m_TableTextRootH.Length; i++)
            {
                //全部的桌面信息刷新一遍 
                SettingTableLight(m_TableLightRootH[i], false);
                SettingTableLight(m_TableLightRootV[i], false);

                //闪烁状态
                var image = m_TableLightRootH[i].transform
                    .Find("Image_Blue") as RectTransform;
                if (image != null)
                    image.gameObject.SetActive(false);
                image = m_TableLightRootV[i].transform
                    .Find("Image_Blue") as RectTransform;
                if (image != null)
                    image.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Exit handler: only disables the overlay Image and leaves its GameObject active;
        /// ShowImageBlueDown re-enables both on the next press.
        /// </summary>
        private void PlayNumberDown(int obj)
        {
            try
            {
                var image = m_TableLightRootH[obj].transform
                    .Find("Image_Blue") as RectTransform;
                if (image != null)
                    image.GetComponent<Image>().enabled = false;
                image = m_TableLightRootV[obj].transform
                    .Find("Image_Blue") as RectTransform;
                if (image != null)
                    image.GetComponent<Image>().enabled = false;
            }
            catch (Exception e)
            {
                Debug.LogError("number up error " + e.Message);
            }
        }

        /// <summary>
        /// Disables the overlay Image of every spot in both layouts without deactivating it;
        /// ClearBlueImages below does the same.
        /// </summary>
        internal void HideBlueImages()
        {
            for (var i = 0; i < m_TableLightRootH.Length; i++)
            {
                SetBlueImageEnabled(i, false, null);
            }
        }

        internal void ClearBlueImages()
        {
            for (var i = 0; i < m_TableLightRootH.Length; i++)
            {
                SetBlueImageEnabled(i, false, null);
            }
        }

        /// <summary>
        /// Spots with no overlay yet are skipped, since Find returns null and the Unity bool test
        /// fails.
        /// </summary>
        private void SetBlueImageEnabled(int index, bool isEnabled, Sprite sprite)
        {
            Transform blue = m_TableLightRootH[index].transform.Find(IMAGE_BLUE_NAME);
            if (blue)
            {
                blue.GetComponent<Image>().enabled = isEnabled;
            }

            blue = m_TableLightRootV[index].transform.Find(IMAGE_BLUE_NAME);
            if (blue)
            {
                blue.GetComponent<Image>().enabled = isEnabled;
            }
        }

        /// <summary>
        /// A null landscape entry skips the whole spot, portrait side included.
        /// </summary>
        internal void ClearBetDisplays()
        {
            for (var i = 0; i < m_TableButtonH.Length; i++)
            {
                if (m_TableButtonH[i] == null)
                    continue;
                SetTableInfo(i, false);
            }
        }

        /// <summary>
        /// Zero or negative requests store 0. Example: -20 stores 0, while 150 stores 150.
        /// </summary>
        internal void SetCurrentBetChips(long willbetvalue)
        {
            if (willbetvalue > 0)
            {
                CurWillBetChipsCount = willbetvalue;
            }
            else
            {
                CurWillBetChipsCount = 0;
            }
        }

        private void AddButtonEvent()
        {
            UIGame12TableChipsPress pressLogic = null;
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                // Copy of the loop index: a for loop shares one variable across iterations, so
                // closures capturing i would all see its final value.
                var spotIndex = i;
                m_TableButtonH[i].onClick.RemoveAllListeners();
                m_TableButtonH[i].onClick.AddListener(() => PlayBettingSound(spotIndex));
                // An existing press component is reused rather than stacked, and its handlers are
                // assigned with =, so they replace any earlier ones.
                pressLogic = m_TableButtonH[i].GetComponent<UIGame12TableChipsPress>();
                if (pressLogic == null)
                {
                    pressLogic = m_TableButtonH[i].gameObject.AddComponent<UIGame12TableChipsPress>();
                }

                pressLogic.SetSpotIndex(spotIndex);
                // Landscape buttons pass false here, while portrait ones pass true.
                pressLogic.SetShowOnTop(false);
                pressLogic.onTableChipsPress = PlayNumberChange;
                pressLogic.onTableChipsExit = PlayNumberDown;
            }

            //竖屏的筹码按钮添加事件
            for (int i = 0; i < m_TableButtonV.Length; i++)
            {
                var spotIndex = i;
                m_TableButtonV[i].onClick.RemoveAllListeners();
                m_TableButtonV[i].onClick.AddListener(() => PlayBettingSound(spotIndex));
                pressLogic = m_TableButtonV[i].GetComponent<UIGame12TableChipsPress>();
                if (pressLogic == null)
                {
                    pressLogic = m_TableButtonV[i].gameObject.AddComponent<UIGame12TableChipsPress>();
                }

                pressLogic.SetSpotIndex(spotIndex);
                pressLogic.SetShowOnTop(true);
                pressLogic.onTableChipsPress = PlayNumberChange;
                pressLogic.onTableChipsExit = PlayNumberDown;
            }

            pressLogic = null;
        }

        /// <summary>
        /// Only forwards the spot index to onTableClickEvent while IsCanClick is true; with no
        /// subscriber nothing happens.
        /// </summary>
        private void PlayBettingSound(int spotIndex)
        {
            if (!IsCanClick)
            {
                return;
            }

            if (onTableClickEvent != null)
            {
                onTableClickEvent(spotIndex);
            }
        }

        private void UIGame12UpdateTableInfo(int index, long mmAllBetValue = 0, long mmYouHuoBetValue = 0,
            long mmHunBetValue = 0, bool isSpecial = false)
        {
            // Negative indices stop here; the public callers reject 38 and above, and SetTableInfo
            // rejects anything past the landscape array.
            if (index < 0)
            {
                return;
            }

            SetTableInfo(index, true, mmAllBetValue, mmYouHuoBetValue, mmHunBetValue, isSpecial);
            SetTableInfo(index, true, mmAllBetValue, mmYouHuoBetValue, mmHunBetValue, isSpecial);
        }

        /// <summary>
        /// Press handler: shows the overlay in both layouts. A bad index, or a light root without
        /// the yellow child, throws inside ShowImageBlueDown, and the exception is logged here.
        /// </summary>
        private void PlayNumberChange(int obj)
        {
            if (!IsCanClick)
            {
                return;
            }

            try
            {
                ShowImageBlueDown(m_TableLightRootH[obj]);
                ShowImageBlueDown(m_TableLightRootV[obj]);
            }
            catch (Exception e)
            {
                Debug.LogError("number press error " + e.Message);
            }
        }

        /// <summary>
        /// Child 1 of this object; element 0 of GetComponentsInChildren is that child's own
        /// RectTransform, so element 1 is its first active descendant in depth-first order.
        /// GetBetRectSecond returns the same.
        /// </summary>
        internal RectTransform GetActiveBetRect()
        {
            return transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];
        }

        /// <summary>
        /// Pressed: the landscape chip scale becomes (1, 0.8) and the portrait one (0.8, 0.8);
        /// released: (1, 1) and (0.8, 1). Portrait width stays 0.8 either way. ApplyButtonScale
        /// does the same.
        /// </summary>
        internal void SetButtonScale(bool ispress)
        {
            for (var i = 0; i < m_TableButtonH.Length; i++)
            {
                m_TableButtonH[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale =
                    new Vector2(1, ispress ? 0.8f : 1);
                m_TableButtonV[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale =
                    new Vector2(0.8f, ispress ? 0.8f : 1);
            }
        }

        /// <summary>
        /// Detaches listeners and press components first, while the button arrays are still set,
        /// then drops the references.
        /// </summary>
        private void OnDestroy()
        {
            RemoveButtonEvent();
            m_TableButtonH = null;
            m_TableButtonV = null;
            m_TableTextRootH = null;
            m_TableTextRootV = null;
            m_TableLightRootH = null;
            m_TableLightRootV = null;
            m_ImageBlueGo = null;
            onTableClickEvent = null;
            ShanShuoTweener = null;
        }

        internal RectTransform GetBetRectSecond()
        {
            return transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];
        }

        /// <summary>
        /// 更新桌面牌的信息
        /// </summary>
        internal void TrySetBetAmounts(int index, long mmAllBetValue, long mmYouHuoBetValue,
            long mmHunBetValue, bool isSpecial)
        {
            // Index 38 and above is logged and dropped; negatives are stopped in
            // UIGame12UpdateTableInfo.
            if (index >= 38)
            {
                Debug.LogError("one bet out of range");
                return;
            }

            UIGame12UpdateTableInfo(index, mmAllBetValue, mmYouHuoBetValue, mmHunBetValue, isSpecial);
        }


        internal void ResetBetDisplays()
        {
            //筹码透明度全部置为0
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                if (m_TableButtonH[i] == null)
                    continue;
                SetTableInfo(i, false);
            }
        }

        internal void SetWillBetChips(long willBetValue)
        {
            if (willBetValue > 0)
            {
                CurWillBetChipsCount = willBetValue;
            }
            else
            {
                CurWillBetChipsCount = 0;
            }
        }

        /// <summary>
        /// Same checks and path as TrySetBetAmounts.
        /// </summary>
        internal void TrySetBetAmountsChecked(int index, long mmAllBetValue, long mmYouHuoBetValue,
            long mmHunBetValue, bool isSpecial)
        {
            if (index >= 38)
            {
                Debug.LogError("one bet out of range");
                return;
            }

            UIGame12UpdateTableInfo(index, mmAllBetValue, mmYouHuoBetValue, mmHunBetValue, isSpecial);
        }

        internal void SetClickable(bool isClick)
        {
            IsCanClick = isClick;
        }

        /// <summary>
        /// Child 0 counterpart of GetActiveBetRect; GetBetRectFirst returns the same.
        /// </summary>
        internal RectTransform GetBetRectFallback()
        {
            return transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];
        }

        internal void SetClickEnabled(bool isClick)
        {
            IsCanClick = isClick;
        }

        /// <summary>
        /// Rejects 38 and above with a log and negatives silently, then lights or darkens both
        /// layouts. Darkening kills the tweens of every spot, not only this one.
        /// </summary>
        internal void SetChipHighlight(int index, bool isLight)
        {
            if (index >= 38)
            {
                Debug.LogError("one bet out of range");
                return;
            }

            if (index < 0)
            {
                return;
            }

            SettingTableLight(m_TableLightRootH[index], isLight);
            SettingTableLight(m_TableLightRootV[index], isLight);
        }

        private void ShowImageBlueDown(GameObject go)
        {
            // Finds or creates the overlay. Instantiate names clones with a suffix, so the rename
            // is what lets the next Find reuse this object instead of cloning again.
            var oldBlue = go.transform.Find(IMAGE_BLUE_NAME) as RectTransform;
            var oldYellow = go.transform.Find(IMAGE_YELLOW_NAME) as RectTransform;
            if (oldBlue == null)
            {
                var temp = Instantiate(m_ImageBlueGo, go.transform);
                temp.name = IMAGE_BLUE_NAME;
                oldBlue = temp.GetComponent<RectTransform>();
            }

            // Placement copies world position, rotation and sizeDelta from the yellow child; a
            // missing yellow child throws here.
            oldBlue.position = oldYellow.position;
            oldBlue.rotation = oldYellow.rotation;
            oldBlue.sizeDelta = oldYellow.sizeDelta;
            oldBlue.gameObject.SetActive(true);
            oldBlue.GetComponent<Image>().enabled = true;
        }

        internal RectTransform GetBetRectFirst()
        {
            return transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];
        }

        internal void ApplyButtonScale(bool ispress)
        {
            for (var i = 0; i < m_TableButtonH.Length; i++)
            {
                m_TableButtonH[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale =
                    new Vector2(1, ispress ? 0.8f : 1);
                m_TableButtonV[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale =
                    new Vector2(0.8f, ispress ? 0.8f : 1);
            }
        }

        /// <summary>
        /// Same checks and effect as SetChipHighlight.
        /// </summary>
        internal void SetChipHighlightState(int index, bool isLight)
        {
            if (index >= 38)
            {
                Debug.LogError("one bet out of range");
                return;
            }

            if (index < 0)
            {
                return;
            }

            SettingTableLight(m_TableLightRootH[index], isLight);
            SettingTableLight(m_TableLightRootV[index], isLight);
        }

        /// <summary>
        /// Switches every light off without touching the blue overlays, unlike ResetLights;
        /// ClearHighlights is identical.
        /// </summary>
        internal void ResetHighlights()
        {
            for (var i = 0; i < m_TableTextRootH.Length; i++)
            {
                SettingTableLight(m_TableLightRootH[i], false);
                SettingTableLight(m_TableLightRootV[i], false);
            }
        }

        internal void ClearHighlights()
        {
            for (var i = 0; i < m_TableTextRootH.Length; i++)
            {
                SettingTableLight(m_TableLightRootH[i], false);
                SettingTableLight(m_TableLightRootV[i], false);
            }
        }

        #endregion

        private enum ConfirmState
        {
            Overall = 0,
            Uncomfirmed = 1,
            Comfirmed = 2,
        }

        /// <summary>
        /// Signature of onTableClickEvent; the argument is the spot index, the same for the
        /// landscape and portrait button of a spot.
        /// </summary>
        public delegate void TableClickHandler(int index);
    }
}
