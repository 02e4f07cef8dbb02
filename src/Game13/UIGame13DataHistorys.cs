/*
 * Shows the game history as rows in a horizontal and a vertical content, each built from its own
 * prefab. The show calls cast the data to a GameHistory array, clear both contents and fill them
 * from the last element backwards. Each row gets the period, a fixed type label, the amount,
 * finalJetton and a localized title, and its name is set to its history id. Clicking a row, or its
 * type button in the vertical layout, reads the period and type back from the row texts and the id
 * from the row name, then asks the root to query that entry's detail. Opening with toggle set
 * closes the panel if it is already open.
 */
using SICBOProto;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>
    /// UIGame13DataHistorys Class subclass from Monobehaviour...
    /// </summary>
    public class UIGame13DataHistorys : MonoBehaviour
    {
        /// <summary>
        /// ClearItems destroys every child of these parents. FillHistory looks for a ScrollRect on
        /// content.parent.parent, so each content must sit two levels below one.
        /// </summary>
        [SerializeField] private GameObject mContentH;
        [SerializeField] private GameObject mContentV;
        [SerializeField] private GameObject mItemPrefabH;
        [SerializeField] private GameObject mItemPrefabV;
        [SerializeField] private Button m_HorizontalCloseButton;
        [SerializeField] private Button m_HorizontalCloseBkgBtn;
        [SerializeField] private GameObject m_record;
        [SerializeField] private GameObject m_rule;
        [SerializeField] private GameObject m_history;

        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        private void RequestHistoryDetail(GameObject item)
        {
            try
            {
                int periode = 0;

                // The period text must parse as an int and the row name must parse as an int id.
                // If either parse fails, no query is sent.
                if (int.TryParse(item.transform.Find("text_periode").GetComponent<Text>().text, out periode))
                {
                    string type = item.transform.Find("text_type").GetComponent<Text>().text;
                    int historyUniqueId = 0;
                    if (int.TryParse(item.transform.name, out historyUniqueId))
                    {
                        UIGame13Root.Instance().QueryHistoryDetailAlt(periode, type, historyUniqueId);
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as a missing child named text_periode or text_type, is
                // logged here rather than passed on.
                Debug.LogError("win lose click error " + ex.Message);
            }
        }

        private void ClearItems()
        {
            // Destroy is deferred to the end of the frame, so childCount doesn't shrink while this
            // loop runs.
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                GameObject.Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < mContentV.transform.childCount; i++)
            {
                GameObject.Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }

        private void FillHistory(GameObject content, GameObject prefab, GameHistory[] histories)
        {
            if (histories != null)
            {
                try
                {
                    // Rows are built from the last element backwards, and the loop stops at the
                    // first null it meets. For [a, null, c], only c is shown.
                    for (int i = histories.Length - 1; i > -1 && histories[i] != null; i--)
                    {
                        GameObject go = GameObject.Instantiate(prefab, content.transform);
                        go.SetActive(true);
                        // Indexes 0 to 4 follow the order in which GetComponentsInChildren returns
                        // the row's active Text components, so the prefab needs at least five of
                        // them.
                        go.GetComponentsInChildren<Text>()[0].text = histories[i].periode.ToString();
                        go.GetComponentsInChildren<Text>()[1].text = "6ball";
                        go.GetComponentsInChildren<Text>()[2].text = CoinFormatter.MoneyMinus(histories[i].amount);
                        go.GetComponentsInChildren<Text>()[3].text = CoinFormatter.MoneyMinus(histories[i].finalJetton);
                        go.GetComponentsInChildren<Text>()[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_TITLE);
                        // RequestHistoryDetail parses this name back as historyUniqueId.
                        go.name = histories[i].historyUniqueId.ToString();
                        // This scrolls the list back to the top and is repeated for every row
                        // added.
                        content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                        // The click target depends on the layout: the whole row in the horizontal
                        // content, and the button under text_type in the vertical one.
                        if (content == mContentH)
                        {
                            // The lambda captures the go from this iteration, so each listener
                            // queries its own row.
                            go.transform.GetComponent<Button>().onClick.AddListener(() => RequestHistoryDetail(go.gameObject));

                        }
                        else if (content == mContentV)
                        {
                            go.transform.Find("text_type/button_type").GetComponent<Button>().onClick.AddListener(() => RequestHistoryDetail(go.gameObject));

                        }
                        // The text at index 1, which shows the type label, is passed to the root
                        // to be underlined.
                        UIGame13Root.Instance().AddUnderline(go.GetComponentsInChildren<Text>()[1]);
                    }
                }
                catch (Exception ex)
                {
                    // If an exception stops the loop part way, the rows already built stay in the
                    // content.
                    Debug.LogError("history write data error" + ex.Message);
                }
            }
        }

        internal void ShowHistoryData(object data)
        {
            // The as cast gives null for anything other than a GameHistory array. FillHistory then
            // builds nothing, so both contents stay empty.
            GameHistory[] dataHistory = data as GameHistory[];
            ClearItems();
            FillHistory(mContentH, mItemPrefabH, dataHistory);
            FillHistory(mContentV, mItemPrefabV, dataHistory);
        }

        internal bool OpenHistoryPanel(bool toggle)
        {
            // When toggle is set and the panel is open, this call closes it and returns false, so
            // the open methods also work as a close switch.
            if (toggle && base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(false);
                return false;
            }
            m_record.SetActive(false);
            m_rule.SetActive(false);
            m_history.SetActive(false);
            base.gameObject.SetActive(true);
            // Both close buttons send CloseAll to the root. HideHistoryPanel and HideHistory
            // remove these listeners again.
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

        internal void RefreshHistory()
        {
            ClearItems();
        }

        internal void ShowHistoryEntries(object data)
        {
            GameHistory[] dataHistory = data as GameHistory[];
            ClearItems();
            FillHistory(mContentH, mItemPrefabH, dataHistory);
            FillHistory(mContentV, mItemPrefabV, dataHistory);
        }

        private void OnEnable()
        {

        }

        internal bool OpenHistoryView(bool toggle)
        {
            if (toggle && base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(false);
                return false;
            }
            m_record.SetActive(false);
            m_rule.SetActive(false);
            m_history.SetActive(false);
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

        internal void RefreshHistoryItems()
        {
            ClearItems();
        }

        internal void HideHistoryPanel()
        {
            // Clearing the listeners before deactivating means the next open doesn't run an
            // earlier CloseAll listener again.
            this.m_HorizontalCloseButton.onClick.RemoveAllListeners();
            this.m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();
            base.gameObject.SetActive(false);
        }

        internal void HideHistory()
        {
            this.m_HorizontalCloseButton.onClick.RemoveAllListeners();
            this.m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();
            base.gameObject.SetActive(false);
        }

        private readonly String STR_FORMAT_WIN = "{WIN}";

        private readonly String STR_FORMAT_NUM = "{NUM}";
    }
}
