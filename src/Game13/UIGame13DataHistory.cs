/*
 * Shows a list of slot results from a SlotBetState. Each row is a prefab copy with three card
 * images and a value text, and the list is built twice: once into the horizontal content and once
 * into the vertical one. Opening hides the record, rule and payment objects, activates this object
 * and makes both close buttons ask the root to close every panel. Hiding removes those listeners
 * and deactivates the object. The show calls clear both contents before they refill them, and the
 * limit calls write a minimum and a maximum into two texts.
 */
using SICBOProto;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>
    /// UIGame13DataHistory Class subclass from Monobehaviour...
    /// </summary>
    public class UIGame13DataHistory : MonoBehaviour
    {
        /// <summary>
        /// These are the parents that receive the rows built by FillItems. DestoryData destroys
        /// every child under them, so they should hold nothing but rows.
        /// </summary>
        [SerializeField] private GameObject mContentH;
        [SerializeField] private GameObject mContentV;
        /// <summary>
        /// FillItems expects each template to have Image components on children 0 to 2 and a Text
        /// somewhere below it.
        /// </summary>
        [SerializeField] private GameObject mItemPrefabH;
        [SerializeField] private GameObject mItemPrefabV;
        [SerializeField] private GameObject m_record;
        [SerializeField] private GameObject m_rule;
        [SerializeField] private GameObject m_payment;
        [SerializeField] private Text m_MinLimitH;
        [SerializeField] private Text m_MaxLimitH;
        [SerializeField] private Button m_HorizontalCloseButton;
        [SerializeField] private Button m_HorizontalCloseBkgBtn;
        /// <summary>
        /// This array is indexed by card value minus one, so a value of 1 picks element 0 and a
        /// value of n needs at least n sprites.
        /// </summary>
        [SerializeField] private Sprite[] m_Card;

        internal bool OpenRecordPanel(bool toggle)
        {
            // When toggle is set and the panel is already open, nothing changes and false is
            // returned. Without toggle, the panel is set up again.
            if (toggle && base.gameObject.activeSelf)
            {
                return false;
            }
            m_record.SetActive(false);
            m_rule.SetActive(false);
            m_payment.SetActive(false);
            base.gameObject.SetActive(true);
            // Both close buttons send CloseAll to the root, which decides what to close. HidePanel
            // and HideAndUnbind remove these listeners.
            m_HorizontalCloseButton.onClick.AddListener(delegate ()
            {
                UIGame13Root.Instance().CanOpenPanel(MenuTab.CloseAll);
            });
            m_HorizontalCloseBkgBtn.onClick.AddListener(delegate ()
            {
                UIGame13Root.Instance().CanOpenPanel(MenuTab.CloseAll);
            });
            return true;
        }

        internal void ResetItems()
        {
            DestoryData();
        }

        internal void RefreshItems()
        {
            DestoryData();
        }

        private void FillItems(GameObject content, GameObject prefab, SlotBetState data)
        {
            int sum = 0;
            // A null matrix leaves the content empty. Otherwise data.count rows are built, so
            // count must not exceed the rows of SlotMatrix or the length of SlotValues.
            if (data.SlotMatrix != null)
            {
                for (int i = 0; i < data.count; i++)
                {
                    GameObject go = GameObject.Instantiate(prefab, content.transform);
                    go.SetActive(true);
                    // For example, a row of [2, 5, 1] shows m_Card[1], m_Card[4] and m_Card[0].
                    go.transform.GetChild(0).gameObject.GetComponent<Image>().sprite = m_Card[data.SlotMatrix[i, 0] - 1];
                    go.transform.GetChild(1).gameObject.GetComponent<Image>().sprite = m_Card[data.SlotMatrix[i, 1] - 1];
                    go.transform.GetChild(2).gameObject.GetComponent<Image>().sprite = m_Card[data.SlotMatrix[i, 2] - 1];
                    sum = data.SlotMatrix[i, 0] + data.SlotMatrix[i, 1] + data.SlotMatrix[i, 2];
                    // Passing true lets the lookup find the Text even when it sits on an inactive
                    // child.
                    go.GetComponentInChildren<Text>(true).text = data.SlotValues[i].ToString();
                }
            }
        }

        internal void ShowHistory(object data)
        {
            // The cast throws unless data is a SlotBetState.
            SlotBetState dataHistory = (SlotBetState)data;
            // Old rows are removed first, so repeated calls don't pile up rows.
            DestoryData();
            FillItems(mContentH, mItemPrefabH, dataHistory);
            FillItems(mContentV, mItemPrefabV, dataHistory);
        }

        internal void ShowRecords(object data)
        {
            SlotBetState dataHistory = (SlotBetState)data;
            DestoryData();
            FillItems(mContentH, mItemPrefabH, dataHistory);
            FillItems(mContentV, mItemPrefabV, dataHistory);
        }

        internal bool OpenPanel(bool toggle)
        {
            if (toggle && base.gameObject.activeSelf)
            {
                return false;
            }
            m_record.SetActive(false);
            m_rule.SetActive(false);
            m_payment.SetActive(false);
            base.gameObject.SetActive(true);
            m_HorizontalCloseButton.onClick.AddListener(delegate ()
            {
                UIGame13Root.Instance().CanOpenPanel(MenuTab.CloseAll);
            });
            m_HorizontalCloseBkgBtn.onClick.AddListener(delegate ()
            {
                UIGame13Root.Instance().CanOpenPanel(MenuTab.CloseAll);
            });
            return true;
        }

        private readonly String STR_FORMAT_WIN = "{WIN}";

        private readonly String STR_FORMAT_NUM = "{NUM}";

        internal void UpdateLimits(long minLimit, long maxLimit, long otherMin, long otherMax)
        {
            // Amounts go through BetUiHelper.FormatAmount before they are displayed.
            m_MinLimitH.text = BetUiHelper.FormatAmount(minLimit);
            m_MaxLimitH.text = BetUiHelper.FormatAmount(maxLimit);
        }

        internal void SetLimits(long minLimit, long maxLimit, long otherMin, long otherMax)
        {
            m_MinLimitH.text = BetUiHelper.FormatAmount(minLimit);
            m_MaxLimitH.text = BetUiHelper.FormatAmount(maxLimit);
        }

        internal void HideAndUnbind()
        {
            // Removing the listeners here matches the AddListener calls in the open methods, so
            // the next open starts with a single listener per button.
            this.m_HorizontalCloseButton.onClick.RemoveAllListeners();
            this.m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();
            base.gameObject.SetActive(false);
        }

        internal void HidePanel()
        {
            this.m_HorizontalCloseButton.onClick.RemoveAllListeners();
            this.m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();
            base.gameObject.SetActive(false);
        }

        private void DestoryData()
        {
            // GameObject.Destroy takes effect at the end of the frame, so childCount stays the
            // same during the loop and each index still points to a live child.
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                GameObject.Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < mContentV.transform.childCount; i++)
            {
                GameObject.Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }
    }
}
