/*
 * Shows a record of past spins as two grids of markers, odd/even and small/big, each in a vertical
 * and a horizontal layout. Each row of the incoming SlotBetState matrix is summed across its first
 * three columns. That sum picks a sprite in each grid and is printed on the marker. Opening hides
 * the history, rule and payment panels and hooks the close button to a root call with
 * MenuTab.CloseAll, and the close methods unhook it and hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game13
{
    public class UIGame13Record : MonoBehaviour
    {
        [SerializeField]
        private Sprite m_ODD;

        [SerializeField]
        private Sprite m_EVEN;

        [SerializeField]
        private Sprite m_SMALL;

        [SerializeField]
        private Sprite m_BIG;

        [SerializeField]
        private GameObject m_ODDandEVEN_v;

        [SerializeField]
        private GameObject m_SMALLandBIG_v;

        [SerializeField]
        private GameObject m_ODDandEVEN_h;

        [SerializeField]
        private GameObject m_SMALLandBIG_h;

        [SerializeField]
        private Button m_close;

        [SerializeField]
        private GameObject m_history;

        [SerializeField]
        private GameObject m_rule;

        [SerializeField]
        private GameObject m_payment;

        [SerializeField]
        private GameObject m_Oneturn;

        /// <summary>
        /// Clears the listener that the show methods add on every open, then hides the panel.
        /// </summary>
        internal void CloseRecordPanel()
        {
            m_close.onClick.RemoveAllListeners();
            base.gameObject.SetActive(value: false);
        }

        /// <summary>
        /// Same steps as CloseRecordPanel.
        /// </summary>
        internal void DismissRecordPanel()
        {
            m_close.onClick.RemoveAllListeners();
            base.gameObject.SetActive(value: false);
        }

        internal void ApplyRecordData(object data)
        {
            // A direct cast, so a payload of another type throws instead of becoming null. Old
            // markers are cleared first, then the same state fills the vertical and horizontal
            // grids, both from the m_Oneturn prefab.
            SlotBetState state = (SlotBetState)data;
            ClearRecordRows();
            FillRecords(m_ODDandEVEN_v, m_SMALLandBIG_v, m_Oneturn, state);
            FillRecords(m_ODDandEVEN_h, m_SMALLandBIG_h, m_Oneturn, state);
        }

        internal void ClearRecordData()
        {
            ClearRecordRows();
        }

        private void ClearRecordRows()
        {
            // Destroy is deferred until the end of the frame, so each childCount stays fixed
            // during its loop and all four grids are emptied.
            for (int i = 0; i < m_ODDandEVEN_v.transform.childCount; i++)
            {
                UnityEngine.Object.Destroy(m_ODDandEVEN_v.transform.GetChild(i).gameObject);
            }
            for (int j = 0; j < m_ODDandEVEN_h.transform.childCount; j++)
            {
                UnityEngine.Object.Destroy(m_ODDandEVEN_h.transform.GetChild(j).gameObject);
            }
            for (int k = 0; k < m_SMALLandBIG_v.transform.childCount; k++)
            {
                UnityEngine.Object.Destroy(m_SMALLandBIG_v.transform.GetChild(k).gameObject);
            }
            for (int l = 0; l < m_SMALLandBIG_h.transform.childCount; l++)
            {
                UnityEngine.Object.Destroy(m_SMALLandBIG_h.transform.GetChild(l).gameObject);
            }
        }

        internal bool ShowRecordPanel(bool toggle)
        {
            // Unlike the payment panel, a toggled open of a panel that is already visible only
            // returns false and leaves it shown.
            if (toggle && base.gameObject.activeSelf)
            {
                return false;
            }
            m_history.SetActive(value: false);
            m_rule.SetActive(value: false);
            m_payment.SetActive(value: false);
            base.gameObject.SetActive(value: true);
            m_close.onClick.AddListener(OnCloseClick);
            return true;
        }

        private void FillRecords(GameObject oddEvenContent, GameObject smallBigContent, GameObject prefab, SlotBetState state)
        {
            // A null matrix adds no markers. Otherwise the matrix needs at least count rows and
            // three columns.
            if (state.SlotMatrix != null)
            {
                for (int i = 0; i < state.count; i++)
                {
                    GameObject gameObject = UnityEngine.Object.Instantiate(prefab, oddEvenContent.transform);
                    GameObject gameObject2 = UnityEngine.Object.Instantiate(prefab, smallBigContent.transform);
                    gameObject.SetActive(value: true);
                    gameObject2.SetActive(value: true);
                    // Sums the three values of row i. With 2, 3 and 4 the sum is 9, which is odd
                    // and below 11, so small. With 3, 4 and 5 it is 12, which is even and big.
                    int num = state.SlotMatrix[i, 0] + state.SlotMatrix[i, 1] + state.SlotMatrix[i, 2];
                    if (num % 2 != 0)
                    {
                        gameObject.GetComponent<Image>().sprite = m_ODD;
                    }
                    else
                    {
                        gameObject.GetComponent<Image>().sprite = m_EVEN;
                    }
                    if (num < 11)
                    {
                        gameObject2.GetComponent<Image>().sprite = m_SMALL;
                    }
                    else
                    {
                        gameObject2.GetComponent<Image>().sprite = m_BIG;
                    }
                    // Both markers show the sum itself as text.
                    gameObject2.GetComponentInChildren<Text>().text = num.ToString();
                    gameObject.GetComponentInChildren<Text>().text = num.ToString();
                }
            }
        }

        /// <summary>
        /// Same steps as ApplyRecordData.
        /// </summary>
        internal void ApplyRecordState(object data)
        {
            SlotBetState state = (SlotBetState)data;
            ClearRecordRows();
            FillRecords(m_ODDandEVEN_v, m_SMALLandBIG_v, m_Oneturn, state);
            FillRecords(m_ODDandEVEN_h, m_SMALLandBIG_h, m_Oneturn, state);
        }

        /// <summary>
        /// The listener the show methods attach to the close button. It only forwards to the root
        /// singleton.
        /// </summary>
        private static void OnCloseClick()
        {
            UIGame13Root.Instance().CanOpenPanel(MenuTab.CloseAll);
        }

        internal void ResetRecordGrids()
        {
            ClearRecordRows();
        }

        /// <summary>
        /// Same steps as ShowRecordPanel.
        /// </summary>
        internal bool ShowRecordPanelOnce(bool toggle)
        {
            if (toggle && base.gameObject.activeSelf)
            {
                return false;
            }
            m_history.SetActive(value: false);
            m_rule.SetActive(value: false);
            m_payment.SetActive(value: false);
            base.gameObject.SetActive(value: true);
            m_close.onClick.AddListener(OnCloseClick);
            return true;
        }
    }
}
