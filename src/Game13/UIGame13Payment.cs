/*
 * Builds and shows a scrollable list of game history rows in two layouts, a horizontal one and a
 * vertical one, and fills both from the same GameHistory array. An open call hides the sibling
 * record, rule and history panels, then shows this one. It also hooks both close buttons to a root
 * call with MenuTab.CloseAll, and the hide calls unhook them again. Refresh calls destroy the old
 * rows, then instantiate one prefab copy per entry into each layout. Clicking a row reads its
 * periode, type and object name back out and passes them to the root for a detail query.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace Game13
{
    public class UIGame13Payment : MonoBehaviour
    {
        [SerializeField]
        private GameObject mContentH;

        [SerializeField]
        private GameObject mContentV;

        [SerializeField]
        private GameObject mItemPrefabH;

        [SerializeField]
        private GameObject mItemPrefabV;

        [SerializeField]
        private Button m_HorizontalCloseButton;

        [SerializeField]
        private Button m_HorizontalCloseBkgBtn;

        [SerializeField]
        private GameObject m_record;

        [SerializeField]
        private GameObject m_rule;

        [SerializeField]
        private GameObject m_history;

        /// <summary>
        /// The open methods add a listener to each close button every time they show the panel, so
        /// the listeners are removed here before hiding.
        /// </summary>
        internal void HideAndUnbindButtons()
        {
            m_HorizontalCloseButton.onClick.RemoveAllListeners();
            m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();
            base.gameObject.SetActive(value: false);
        }

        /// <summary>
        /// Same steps as HideAndUnbindButtons.
        /// </summary>
        internal void HidePanelUnbind()
        {
            m_HorizontalCloseButton.onClick.RemoveAllListeners();
            m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();
            base.gameObject.SetActive(value: false);
        }
        /// <summary>
        /// The as-cast gives null for any other payload type. The old rows are still cleared, and
        /// FillHistoryRows then returns at once, so both lists end up empty.
        /// </summary>
        internal void RefreshHistoryData(object data)
        {
            RouletteProto.GameHistory[] array = data as RouletteProto.GameHistory[];
            ClearHistoryContents();
            FillHistoryRows(mContentH, mItemPrefabH, array);
            FillHistoryRows(mContentV, mItemPrefabV, array);
        }

        /// <summary>
        /// Static because it only forwards to the root singleton. It is the listener the open
        /// methods attach to the main close button.
        /// </summary>
        private static void OnCloseButtonClick()
        {
            UIGame13Root.Instance().CanOpenPanel(MenuTab.CloseAll);
        }

        /// <summary>
        /// Same steps as RefreshHistoryData.
        /// </summary>
        internal void RefreshHistoryItems(object data)
        {
            RouletteProto.GameHistory[] array = data as RouletteProto.GameHistory[];
            ClearHistoryContents();
            FillHistoryRows(mContentH, mItemPrefabH, array);
            FillHistoryRows(mContentV, mItemPrefabV, array);
        }

        private readonly string STR_FORMAT_WIN = "{WIN}";

        private readonly string STR_FORMAT_NUM = "{NUM}";

        internal void ClearHistoryRows()
        {
            ClearHistoryContents();
        }

        private void OnDestroy()
        {
            // Drops the references to the containers and prefabs when the object is destroyed.
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        internal bool OpenPaymentPanel(bool toggle)
        {
            // With toggle set, opening a panel that is already visible hides it instead and
            // returns false. This branch leaves the close-button listeners in place.
            if (toggle && base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(value: false);
                return false;
            }
            // The sibling menu panels are hidden before this one is shown, so only this panel
            // stays visible.
            m_history.SetActive(value: false);
            m_record.SetActive(value: false);
            m_rule.SetActive(value: false);
            base.gameObject.SetActive(value: true);
            m_HorizontalCloseButton.onClick.AddListener(OnCloseButtonClick);
            m_HorizontalCloseBkgBtn.onClick.AddListener(OnCloseBackgroundClick);
            return true;
        }

        private void ClearHistoryContents()
        {
            // Object.Destroy is deferred to the end of the frame. childCount therefore does not
            // shrink inside the loop, and every index up to the original count stays valid. The
            // rows are still present until the frame ends.
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int j = 0; j < mContentV.transform.childCount; j++)
            {
                UnityEngine.Object.Destroy(mContentV.transform.GetChild(j).gameObject);
            }
        }

        private void OnHistoryRowClick(GameObject row)
        {
            try
            {
                // The detail query needs the periode from the text_periode child, the text from
                // text_type and the unique id that FillHistoryRows stored as the row's name. If
                // either number fails to parse, nothing is sent.
                if (int.TryParse(row.transform.Find("text_periode").GetComponent<Text>().text, out int result))
                {
                    string text = row.transform.Find("text_type").GetComponent<Text>().text;
                    int result2 = 0;
                    if (int.TryParse(row.transform.name, out result2))
                    {
                        UIGame13Root.Instance().QueryHistoryDetailAlt(result, text, result2);
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing child or Text component throws here and is only logged, so clicking a
                // malformed row does nothing.
                Debug.LogError("win lose click error " + ex.Message);
            }
        }

        private void FillHistoryRows(GameObject content, GameObject prefab, RouletteProto.GameHistory[] histories)
        {
            if (histories == null)
            {
                return;
            }
            // Walks the array from its last entry to its first, so the last entry becomes the
            // first child. Scanning stops at the first null found from the end: with entries [A,
            // null, B], only B is shown.
            for (int num = histories.Length - 1; num > -1; num--)
            {
                if (histories[num] == null)
                {
                    break;
                }
                GameObject gameObject = UnityEngine.Object.Instantiate(prefab, content.transform);
                gameObject.SetActive(value: true);
                // Text slots are picked by their order under the prefab, inactive ones included: 0
                // periode, 1 type, 2 amount, 3 finalJetton, 4 game label. The prefab must hold at
                // least five Text components.
                gameObject.GetComponentsInChildren<Text>(true)[0].text = histories[num].periode.ToString();
                gameObject.GetComponentsInChildren<Text>(true)[1].text = histories[num].type;
                gameObject.GetComponentsInChildren<Text>(true)[2].text = CoinFormatter.MoneyMinus(histories[num].amount);
                gameObject.GetComponentsInChildren<Text>(true)[3].text = CoinFormatter.MoneyMinus(histories[num].finalJetton);
                // For gameId "7" the label depends on roomType: 2, 3 and 4 each pick a lobby table
                // title, and any other value blanks it. Ids "12" and "13" get their game title,
                // and any other id keeps the text the prefab holds.
                if (histories[num].gameId.Equals("7"))
                {
                    switch (histories[num].roomType)
                    {
                        case 2:
                            gameObject.GetComponentsInChildren<Text>(true)[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                            break;
                        case 3:
                            gameObject.GetComponentsInChildren<Text>(true)[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                            break;
                        case 4:
                            gameObject.GetComponentsInChildren<Text>(true)[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                            break;
                        default:
                            gameObject.GetComponentsInChildren<Text>(true)[4].text = string.Empty;
                            break;
                    }
                }
                else if (histories[num].gameId.Equals("12"))
                {
                    gameObject.GetComponentsInChildren<Text>(true)[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_TITLE);
                }
                else if (histories[num].gameId.Equals("13"))
                {
                    gameObject.GetComponentsInChildren<Text>(true)[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_TITLE);
                }
                // Storing the unique id as the object name lets OnHistoryRowClick parse it back.
                gameObject.name = histories[num].historyUniqueId.ToString();
                // Scrolls the scroll view, found two levels above the content, back to the top
                // after each row.
                content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                // Horizontal rows are clickable as a whole, while vertical rows respond only
                // through the button nested under text_type. The closure captures the new row, so
                // each listener reports its own row.
                if (content == mContentH)
                {
                    gameObject.transform.GetComponent<Button>().onClick.AddListener(delegate
                    {
                        OnHistoryRowClick(gameObject.gameObject);
                    });
                }
                else if (content == mContentV)
                {
                    gameObject.transform.Find("text_type/button_type").GetComponent<Button>().onClick.AddListener(delegate
                    {
                        OnHistoryRowClick(gameObject.gameObject);
                    });
                }
                // Underlines the type text in slot 1.
                UIGame13Root.Instance().AddUnderline(gameObject.GetComponentsInChildren<Text>(true)[1]);
            }
        }

        private static void OnCloseBackgroundClick()
        {
            UIGame13Root.Instance().CanOpenPanel(MenuTab.CloseAll);
        }

        internal void ResetHistoryContents()
        {
            ClearHistoryContents();
        }

        /// <summary>
        /// Same steps as OpenPaymentPanel.
        /// </summary>
        internal bool OpenPaymentPanelChecked(bool toggle)
        {
            if (toggle && base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(value: false);
                return false;
            }
            m_history.SetActive(value: false);
            m_record.SetActive(value: false);
            m_rule.SetActive(value: false);
            base.gameObject.SetActive(value: true);
            m_HorizontalCloseButton.onClick.AddListener(OnCloseButtonClick);
            m_HorizontalCloseBkgBtn.onClick.AddListener(OnCloseBackgroundClick);
            return true;
        }
    }
}
