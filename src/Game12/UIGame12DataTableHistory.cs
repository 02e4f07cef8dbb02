/*
 * Rebuilds a round-history list in two parallel layouts, H and V. Each layout has a content
 * container filled with instances of its own prefab, plus its own percentage labels and limit
 * labels. SetHistoryData destroys the children of both containers and refills each layout from the
 * same RoomBetState through ShowHistory. It then sets the scroll value of the slide found two
 * levels above each container to 1. OpenHistoryPanel shows the panel and wires two close buttons
 * to UIGame12Root's CloseAll tab, and HideHistoryPanel removes those listeners and hides the
 * panel. ClearHistory only empties the lists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game12
{
    public class UIGame12DataTableHistory : MonoBehaviour
    {
        [SerializeField] private GameObject mContentH;
        [SerializeField] private GameObject mContentV;
        [SerializeField] private GameObject mItemPrefabH;
        [SerializeField] private GameObject mItemPrefabV;
        [SerializeField] private Text m_MinLimitH;
        [SerializeField] private Text m_MaxLimitH;
        [SerializeField] private Text m_MinLimitV;
        [SerializeField] private Text m_MaxLimitV;
        [SerializeField] private Text[] m_PercentageTextH;
        [SerializeField] private Text[] m_PercentageTextV;
        [SerializeField] private Button m_HorizontalCloseButton;
        [SerializeField] private Button m_HorizontalCloseBkgBtn;
        
        private readonly string STR_FORMAT_WIN = "{WIN}";
        private readonly string STR_FORMAT_NUM = "{NUM}";

        private void OnEnable()
        {
        }

        /// <summary>
        /// Unity's Destroy is deferred to the end of the frame, so childCount does not shrink
        /// during the loop and indexing by i reaches every child. Old rows stay in the hierarchy
        /// next to any rows ShowHistory adds in the same frame until the frame ends.
        /// </summary>
        private void DestroyHistoryItems()
        {
            for (int i = 0; i < mContentH.transform.childCount; i++)
                Destroy(mContentH.transform.GetChild(i).gameObject);
            for (int i = 0; i < mContentV.transform.childCount; i++)
                Destroy(mContentV.transform.GetChild(i).gameObject);
        }

        /// <summary>
        /// Rows are built newest-first by walking BetMatrix from row count-1 down to 0, so with
        /// count 3 the children are rows 2, 1, 0 in that order. Each row's three card ids, from
        /// columns 0 to 2, are turned into sprites by GetCardSprite. They go onto the first three
        /// Images found in the instance, inactive ones included.
        /// </summary>
        private void ShowHistory(RoomBetState data, GameObject content, GameObject tmp, Text[] percentageText)
        {
            if (data.BetMatrix != null)
            {
                try
                {
                    // A count of 0 creates no rows, but the percentage labels are still written
                    // below.
                    for (int i = data.count - 1; i >= 0; i--)
                    {
                        // SetActive(true) makes the row show even if the prefab asset itself is
                        // saved inactive.
                        GameObject item = Instantiate(tmp, content.transform);
                        item.SetActive(true);
                        item.GetComponentsInChildren<Image>(true)[0].sprite = UIGame12Root.GetInstance().GetCardSprite(data.BetMatrix[i, 0]);
                        item.GetComponentsInChildren<Image>(true)[1].sprite = UIGame12Root.GetInstance().GetCardSprite(data.BetMatrix[i, 1]);
                        item.GetComponentsInChildren<Image>(true)[2].sprite = UIGame12Root.GetInstance().GetCardSprite(data.BetMatrix[i, 2]);
                    }
                    // Label i shows BetList[i] with a percent sign, so a value of 45 becomes
                    // "45%". The label array length drives the loop, so BetList needs at least as
                    // many entries.
                    for (int i = 0; i < percentageText.Length; i ++)
                    {
                        percentageText[i].text = data.BetList[i].ToString() + "%";
                    }
                }
                catch (Exception ex)
                {
                    // Any exception (a BetMatrix shorter than count, a row with fewer than three
                    // Images, or a short BetList) stops the remaining writes for this layout only.
                    // Rows created before the failure stay, and the other layout is filled by its
                    // own call.
                    Debug.LogError("history write data error" + ex.Message);
                }
            }
        }

        /// <summary>
        /// The argument must be a RoomBetState; any other type throws on the cast before either
        /// list is cleared.
        /// </summary>
        internal void SetHistoryData(object o)
        {
            RoomBetState data = (RoomBetState)o;
            DestroyHistoryItems();
            ShowHistory(data, mContentH, mItemPrefabH, m_PercentageTextH);
            ShowHistory(data, mContentV, mItemPrefabV, m_PercentageTextV);
            //重置transform
            mContentH.transform.parent.parent.GetComponent<UIGame12CustomizeSlide>().SetScrollValue(1);
            mContentV.transform.parent.parent.GetComponent<UIGame12CustomizeSlide>().SetScrollValue(1);

        }

        internal void HideHistoryPanel()
        {
            m_HorizontalCloseButton.onClick.RemoveAllListeners();
            m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();
            gameObject.SetActive(false);
        }
        
        /// <summary>
        /// If isFirstShow is true and the panel is already active, it returns false without adding
        /// listeners. In every other case it activates the panel, sets both scroll values to 1 and
        /// adds one listener to each close button. Repeated calls with false while open therefore
        /// add extra copies of those listeners until HideHistoryPanel clears them.
        /// </summary>
        internal bool OpenHistoryPanel(bool isFirstShow)
        {
            if (isFirstShow && gameObject.activeSelf)
            {
                return false;
            }
            gameObject.SetActive(true);
            mContentH.transform.parent.parent.GetComponent<UIGame12CustomizeSlide>().SetScrollValue(1);
            mContentV.transform.parent.parent.GetComponent<UIGame12CustomizeSlide>().SetScrollValue(1);
            m_HorizontalCloseButton.onClick.AddListener(() =>
            {
                UIGame12Root.GetInstance().OpenPanel(MenuTab.CloseAll);
            });
            m_HorizontalCloseBkgBtn.onClick.AddListener(() =>
            {
                UIGame12Root.GetInstance().OpenPanel(MenuTab.CloseAll);
            });
            return true; 
        }
        
        /// <summary>
        /// Only the two chip limits are displayed. Each is formatted once by
        /// GameTables.FormatCompactCount, and chained assignment puts the same string on the H and
        /// V labels.
        /// </summary>
        internal void RefreshLimitLabels(long minChip, long maxChip, long longestContinuousWinning, long longestContinuousLosing)
        {
            m_MinLimitH.text = m_MinLimitV.text = GameTables.FormatCompactCount(minChip);
            m_MaxLimitH.text = m_MaxLimitV.text = GameTables.FormatCompactCount(maxChip);
        }

        internal void ClearHistory()
        {
            DestroyHistoryItems();
        }

        /// <summary>
        /// Only the containers and prefabs are cleared; the labels and buttons are left as they
        /// are.
        /// </summary>
        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }
    }
}
