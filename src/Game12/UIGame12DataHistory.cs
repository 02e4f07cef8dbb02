/*
 * Builds two scrolling lists, one per layout, of past game rounds from a server array and turns a
 * tap on a row into a round-detail request. ShowHistoryData clears both containers and then runs
 * FillHistory once per layout on the same data. Each row stores its history id as the GameObject
 * name and its period in a Text. OnItemTouched later reads both back to call
 * UIGame12Root.RequestRoundDetail. OpenPanel and ClearCloseListeners are meant to be paired,
 * because each open adds close listeners that only ClearCloseListeners removes.
 */
namespace Game12
{
    using UnityEngine;
    using UnityEngine.UI;
    using System;

    public class UIGame12DataHistory : MonoBehaviour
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

        private readonly string STR_FORMAT_WIN = "{WIN}";

        private readonly string STR_FORMAT_NUM = "{NUM}";
        /// <summary>
        /// Removes the close handlers added by OpenPanel and hides the panel. Each OpenPanel adds
        /// one more listener per button, so without this call between opens a single click would
        /// run the close handler several times.
        /// </summary>
        internal void ClearCloseListeners()
        {
            this.m_HorizontalCloseButton.onClick.RemoveAllListeners();
            this.m_HorizontalCloseBkgBtn.onClick.RemoveAllListeners();

            gameObject.SetActive(false);
        }
        private void OnDestroy()
        {

            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }
        /// <summary>
        /// When a is true and the panel is already showing, this acts as a toggle: it hides the
        /// panel and returns false. In every other case it shows the panel, adds the close
        /// listeners and returns true.
        /// </summary>
        internal bool OpenPanel(bool a)
        {
            if (a && gameObject.activeSelf)
            {
                gameObject.SetActive(false);
                return false;
            }
            gameObject.SetActive(true);
            m_HorizontalCloseButton.onClick.AddListener(OnCloseHorizontalButtonClick);
            m_HorizontalCloseBkgBtn.onClick.AddListener(OnCloseHorizontalBkgButtonClick);
            return true;
        }

        private static void OnCloseHorizontalButtonClick()
        {
            UIGame12Root.GetInstance().OpenPanel(MenuTab.CloseAll);
        }

        private static void OnCloseHorizontalBkgButtonClick()
        {
            UIGame12Root.GetInstance().OpenPanel(MenuTab.CloseAll);
        }

        /// <summary>
        /// Adds one row per entry of c under container a, cloned from template b, walking the array
        /// from its last element to its first. A null entry stops the walk, so later rows are not
        /// added. Any exception is logged and ends the fill, leaving the rows added so far in
        /// place.
        /// </summary>
        private void FillHistory(UnityEngine.GameObject a, UnityEngine.GameObject b, RouletteProto.GameHistory[] c)
        {
            if (c != null)
            {
                try
                {
                    for (int i = c.Length - 1; i > -1; i--)
                    {
                        var obj = c[i];
                        if (obj == null) { break; }
                        GameObject itemGo = Instantiate(b, a.transform);
                        itemGo.SetActive(true);

                        // Child Text order in the prefab matters: 0 period, 1 type, 2 amount, 3
                        // final balance, 4 room title. OnItemTouched relies on the period and type
                        // texts too.
                        itemGo.GetComponentsInChildren<Text>(true)[0].text = obj.periode.ToString();
                        itemGo.GetComponentsInChildren<Text>(true)[1].text = obj.type;
                        itemGo.GetComponentsInChildren<Text>(true)[2].text = CoinFormatter.MoneyMinus(obj.amount);
                        itemGo.GetComponentsInChildren<Text>(true)[3].text = CoinFormatter.MoneyMinus(obj.finalJetton);
                        // Only game ids "7", "12" and "13" set the title text. For any other id,
                        // Text 4 keeps whatever the prefab holds.
                        if (obj.gameId.Equals("7"))
                        {
                            switch (obj.roomType)
                            {
                                case 2:
                                    itemGo.GetComponentsInChildren<Text>(true)[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                                    break;
                                case 3:
                                    itemGo.GetComponentsInChildren<Text>(true)[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                                    break;
                                case 4:
                                    itemGo.GetComponentsInChildren<Text>(true)[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                                    break;
                                default:
                                    itemGo.GetComponentsInChildren<Text>(true)[4].text = string.Empty;
                                    break;
                            }
                        }
                        else if (obj.gameId.Equals("12"))
                        {
                            itemGo.GetComponentsInChildren<Text>(true)[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game12TextKey.KEY_GAME12_TITLE);
                        }
                        else if (obj.gameId.Equals("13"))
                        {
                            itemGo.GetComponentsInChildren<Text>(true)[4].text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game13LocKeys.KEY_GAME13_TITLE);
                        }
                        // OnItemTouched parses this name back into the id it sends with the detail
                        // request.
                        itemGo.name = obj.historyUniqueId.ToString();
                        // Assumes the container sits two levels under a ScrollRect. A normalized
                        // position of 1 scrolls the list back to the top.
                        a.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1.0f;

                        // The two layouts differ in their tap target: the horizontal row is itself
                        // a Button, while the vertical row only reacts through its nested type
                        // button.
                        if (a == mContentH)
                        {
                            itemGo.transform.GetComponent<Button>().onClick.AddListener(delegate ()
                            {
                                OnItemTouched(itemGo.gameObject);
                            });
                        }
                        else if (a == mContentV)
                        {
                            itemGo.transform.Find("text_type/button_type").GetComponent<Button>().onClick.AddListener(delegate ()
                            {
                                OnItemTouched(itemGo.gameObject);
                            });
                        }

                        UIGame12Root.GetInstance().FitUnderline(itemGo.GetComponentsInChildren<Text>(true)[1]);
                    }
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError("history write data error" + e.Message);
                }
            }
        }

        internal void ShowHistoryData(object a)
        {
            // Anything that is not a GameHistory array becomes null here. FillHistory then adds
            // nothing, and both lists stay empty after the clear.
            RouletteProto.GameHistory[] p = a as RouletteProto.GameHistory[];
            ClearContents();
            FillHistory(mContentH, mItemPrefabH, p);
            FillHistory(mContentV, mItemPrefabV, p);
        }

        internal void ResetHistoryView()
        {
            ClearContents();
        }

        /// <summary>
        /// Unity's Destroy is deferred to the end of the frame, so childCount stays fixed during
        /// these loops and indexing by i still reaches every child.
        /// </summary>
        private void ClearContents()
        {
            for (int i = 0; i < mContentH.transform.childCount; i++)
            {
                Destroy(mContentH.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < mContentV.transform.childCount; i++)
            {
                Destroy(mContentV.transform.GetChild(i).gameObject);
            }
        }

        #region Other OnTouch

        private void OnItemTouched(GameObject itemGo)
        {
            try
            {
                int p = 0;
                // No request is sent unless both the period text and the row name parse as ints.
                if (int.TryParse(itemGo.transform.Find("text_periode").GetComponent<Text>().text, out p))
                {
                    var gametype = itemGo.transform.Find("text_type").GetComponent<Text>().text;
                    int gameTypeId = 0;
                    if (int.TryParse(itemGo.transform.name, out gameTypeId))
                    {
                        UIGame12Root.GetInstance().RequestRoundDetail(p, gametype, gameTypeId);
                    }
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("win lose click error " + e.Message);
            }
        }
        private void OnEnable()
        {
        }
        #endregion
    }
}
