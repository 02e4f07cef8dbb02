/*
 * Builds a record-detail popup that asks the server for one room history entry and fills a
 * horizontal and a vertical layout with the same reply. SendDetailQuery must run first: it builds
 * the symbol-to-sprite dictionary, hides the template items, registers the close, orientation and
 * event listeners, and sends the query. The reply comes back through MessageUpdateHandle, which
 * passes it to MakeDetail for the header texts and then to MakeRecordForTelriVex, which fills the
 * base-game item and clones one row per free game through MakeOneFreeGame. MakeDetail and
 * OnWhirlChanged both set _updateContentSizeDetalFrame, which Update reads a few frames later to
 * resize the scroll content of whichever layout is showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Lorvivio
{
    /// <summary>
    /// RecordPage
    /// </summary>
    public class UIGame18RecordPage : MonoBehaviour
    {
        /// <summary>
        /// Id of the global event this page listens to for the server reply; MessageUpdateHandle
        /// handles only events that arrive under it.
        /// </summary>
        private const int TelriVexEventId = 9;
        /// <summary>
        /// Sub-command id, used both as the cmd of the inner query packet and as the subMsgId of
        /// the outer packet, and matched against the reply event's Id.
        /// </summary>
        private const int SubCmdQueryRoomHistoryDetail = 19;
        private const int ClientCmdSingleGameGlobalMsg = 302;

        /// <summary>
        /// Reports the current orientation; Update uses it to choose which of the two scroll
        /// contents to resize.
        /// </summary>
        [SerializeField] UIWhirlScp m_WhirlScp;
        [Header("Horizontal")]
        [SerializeField] Button m_CloseButton;
        [SerializeField] Text m_UniqueIdText;
        [SerializeField] Text m_GameIdText;
        [SerializeField] Text m_PlayerNameText;
        [SerializeField] Text m_EndBalanceText;
        [SerializeField] Text m_BetText;
        [SerializeField] Text m_WinScoreText;
        [SerializeField] Text m_TimeText;
        [SerializeField] UIGame18RecordPageItem m_BaseGameItem;
        [SerializeField] UIGame18RecordPageItem m_FreeGamePrefab;
        [SerializeField] UIGame18RecordPageItem m_JackpotItem;
        [SerializeField] UIGame18RecordPageItem m_GamblePrefab;
        [SerializeField] RectTransform m_ScrollContent;

        [Header("Vertical")]
        [SerializeField] Button m_CloseButtonV;
        [SerializeField] Text m_UniqueIdTextV;
        [SerializeField] Text m_GameIdTextV;
        [SerializeField] Text m_PlayerNameTextV;
        [SerializeField] Text m_EndBalanceTextV;
        [SerializeField] Text m_BetTextV;
        [SerializeField] Text m_WinScoreTextV;
        [SerializeField] Text m_TimeTextV;
        [SerializeField] UIGame18RecordPageItem m_BaseGameItemV;
        [SerializeField] UIGame18RecordPageItem m_FreeGamePrefabV;
        [SerializeField] UIGame18RecordPageItem m_JackpotItemV;
        [SerializeField] UIGame18RecordPageItem m_GamblePrefabV;
        [SerializeField] RectTransform m_ScrollContentV;

        [Header("Resource")]
        [Tooltip("It's index must be same with symbol key value")]
        [SerializeField] Sprite[] m_ScorllIconSprites;
        [Tooltip("It's index must be same with jackpot enum")]
        [SerializeField] Sprite[] m_JakpotSprites;
        [SerializeField] Sprite[] m_CardSprites;

        /// <summary>
        /// Maps each slot symbol key to its sprite and is handed to every record item. It stays
        /// null when the sprite array or the key list is null.
        /// </summary>
        private Dictionary<string, Sprite> _scrollIconDic;
        private int[] _carValue =
        {
            33,
            34,
            35,
            36,
            37,
            38,
            39,
            40,
            41,
            42,
            43,
            44,
            45,
            1,
            2,
            3,
            4,
            5,
            6,
            7,
            8,
            9,
            10,
            11,
            12,
            13,
            17,
            18,
            19,
            20,
            21,
            22,
            23,
            24,
            25,
            26,
            27,
            28,
            29,
            49,
            50,
            51,
            52,
            53,
            54,
            55,
            56,
            57,
            58,
            59,
            60,
            61,
        };

        /// <summary>
        /// Frame after which Update recomputes the scroll content height; -1 means no resize is
        /// pending.
        /// </summary>
        int _updateContentSizeDetalFrame = -1;

        #region MonoBehaviour
        /// <summary>
        /// Must be called once after the page is created, because it is the only place that builds
        /// the icon dictionary and registers the listeners that OnDestroy removes.
        /// </summary>
        internal void SendDetailQuery(string _roomId, string _logId)
        {
            if (m_ScorllIconSprites != null)
            {
                // Keys and sprites are paired by position, so the sprite array must be at least as
                // long as the key list and the keys must be unique, or the loop below throws.
                string[] symbolKeys = LMMonoSingleton<LocManager>.GetInstance().GetSlotSymbolKeys();
                if (symbolKeys != null)
                {
                    _scrollIconDic = new Dictionary<string, Sprite>();
                    for (int i = 0; i < symbolKeys.Length; ++i)
                    {
                        _scrollIconDic.Add(symbolKeys[i], m_ScorllIconSprites[i]);
                    }
                }
            }

            // The templates are hidden so that only the items filled from the reply, or the clones
            // made from them, are visible.
            if (m_BaseGameItem != null)
            {
                m_BaseGameItem.HidePage();
            }
            if (m_BaseGameItemV != null)
            {
                m_BaseGameItemV.HidePage();
            }

            if (m_FreeGamePrefab != null)
            {
                m_FreeGamePrefab.HidePage();
            }
            if (m_FreeGamePrefabV != null)
            {
                m_FreeGamePrefabV.HidePage();
            }

            if (m_JackpotItem != null)
            {
                m_JackpotItem.HidePage();
            }
            if (m_JackpotItemV != null)
            {
                m_JackpotItemV.HidePage();
            }

            if (m_GamblePrefab != null)
            {
                m_GamblePrefab.HidePage();
            }
            if (m_GamblePrefabV != null)
            {
                m_GamblePrefabV.HidePage();
            }

            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.AddListener(OnClickClose);
            }

            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.AddListener(OnClickClose);
            }

            if (m_WhirlScp != null)
            {
                m_WhirlScp.AddDirectionListener(OnWhirlChanged);
            }

            // The listener is registered before the request is sent, so that the reply event can
            // reach MessageUpdateHandle.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(TelriVexEventId, MessageUpdateHandle);
            TelriVexProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL roomHistroyDetailPkt = new TelriVexProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL();
            roomHistroyDetailPkt.cmd = SubCmdQueryRoomHistoryDetail;
            roomHistroyDetailPkt.body = new TelriVexProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body();
            // TryParse sets the out field to 0 when the text does not parse, so a bad room id or
            // log id sends 0 rather than failing.
            int.TryParse(_roomId, out roomHistroyDetailPkt.body.roomId);
            long.TryParse(_logId, out roomHistroyDetailPkt.body.periode);
            // The inner query is serialized to JSON and carried as a string inside the outer
            // packet, which names the game and the sub-command.
            string subMsg = JsonUtility.ToJson(roomHistroyDetailPkt);

            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG gameGlobalMsgPkt = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG();
            gameGlobalMsgPkt.cmd = ClientCmdSingleGameGlobalMsg;
            gameGlobalMsgPkt.body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body();
            gameGlobalMsgPkt.body.gameId = UIRoomSlotMachine.GameTelriVexId;
            gameGlobalMsgPkt.body.subMsgId = SubCmdQueryRoomHistoryDetail;
            gameGlobalMsgPkt.body.subMsg = subMsg;
            string json = JsonUtility.ToJson(gameGlobalMsgPkt);
            SocketManager.SendRaw(json, false);
        }

        /// <summary>
        /// ws state被改變時調用
        /// </summary>
        /// <param name="_obj"></param>
        private void OnWhirlChanged(UIWhirlScp.WhirlDirection _obj)
        {
            //這邊不能直接調用因為Unity本身會在調用回呼之前更新WhirlScp中Child的大小
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        /// <summary>
        /// Removes the same listeners that SendDetailQuery added, so no callback reaches a
        /// destroyed page.
        /// </summary>
        void OnDestroy()
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.RemoveListener(OnClickClose);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.RemoveListener(OnClickClose);
            }

            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(TelriVexEventId, MessageUpdateHandle);
            }
        }

        private void OnClickClose()
        {
            PageManager.ClosePopupByKey(PageManager.Game18RecordPagePrefab);
        }
        #endregion MonoBehaviour

        #region Update
        /// <summary>
        /// Runs only once the pending frame has passed. For example, a request made at frame 100
        /// sets 102, and the resize runs at frame 103.
        /// </summary>
        void Update()
        {
            //更新Scroll View Content height
            if (_updateContentSizeDetalFrame != -1 && _updateContentSizeDetalFrame < Time.frameCount)
            {
                if (m_WhirlScp.GetWhirl() == UIWhirlScp.WhirlDirection.Horizontal)
                {
                    if (m_ScrollContent != null)
                    {
                        // The width is kept and the height becomes the sum of the children's
                        // heights; children of 120, 300 and 80 give a content height of 500.
                        Vector2 temp = m_ScrollContent.sizeDelta;
                        temp.y = 0;
                        for (int i = 0; i < m_ScrollContent.childCount; ++i)
                        {
                            temp.y += (m_ScrollContent.GetChild(i).transform as RectTransform).sizeDelta.y;
                        }
                        m_ScrollContent.sizeDelta = temp;
                    }
                }
                else
                {
                    if (m_ScrollContentV != null)
                    {
                        Vector2 temp = m_ScrollContentV.sizeDelta;
                        temp.y = 0;
                        for (int i = 0; i < m_ScrollContentV.childCount; ++i)
                        {
                            temp.y += (m_ScrollContentV.GetChild(i).transform as RectTransform).sizeDelta.y;
                        }
                        m_ScrollContentV.sizeDelta = temp;
                    }
                }

                // Clearing the marker makes this a one-time resize until MakeDetail or
                // OnWhirlChanged sets it again.
                _updateContentSizeDetalFrame = -1;
            }
        }
        #endregion Update

        #region UI
        private Sprite GetCarSpriteByIndex(int _index)
        {
            int logIndex = 0;
            for (int i = 0; i < _carValue.Length; ++i)
            {
                if (_carValue[i] == _index)
                {
                    logIndex = i;
                    break;
                }
            }

            //取小數之後無條件捨棄
            int cardColorIndex = ((int)(logIndex / 13));
            //取餘數
            int cardSerialnumberIndex = logIndex % 13;
            //十字卡片排序法
            int realCardIndex = cardSerialnumberIndex * 4 + cardColorIndex;
            //避免越界
            realCardIndex = Mathf.Clamp(realCardIndex, 0, m_CardSprites.Length - 1);

            return m_CardSprites[realCardIndex];
        }
        #endregion UI

        #region Event Functions
        private void MessageUpdateHandle(int eventId, object objData)
        {
            // Only objects of exactly this type are handled; anything else sent on the same event
            // id is ignored.
            if (objData.GetType() != typeof(TelriVexEvent))
            {
                return;
            }

            TelriVexEvent eventData = (TelriVexEvent)objData;
            // Other sub-commands on the same event id are ignored; the reply's room id, period and
            // record are passed on.
            if (eventData.Id == SubCmdQueryRoomHistoryDetail)
            {
                MakeDetail(eventData.detailhistory.body.roomId, eventData.detailhistory.body.periode, eventData.detailhistory.body.recode);
            }
        }

        /// <summary>
        /// RecordPage一開始會先取得Detail初始化ui
        /// </summary>
        /// <param name="_endBalance"></param>
        /// <param name="_uniqueId"></param>
        /// <param name="_logData"></param>
        private void MakeDetail(int _endBalance, long _uniqueId, TelriVexProto.GameRecord _logData)
        {
            // With no record the method leaves every text unchanged and schedules no resize.
            if (_logData == null)
            {
                return;
            }

            // Every value is written to both layouts, each one only if its reference is set, so
            // either layout can be switched to without refilling.
            if (m_UniqueIdText != null)
            {
                m_UniqueIdText.text = _uniqueId.ToString();
            }
            if (m_UniqueIdTextV != null)
            {
                m_UniqueIdTextV.text = _uniqueId.ToString();
            }

            // The game id is shown by its localized name rather than as a number.
            string gameid = PlayerPrefKeys.GetLocalizedGameName(_logData.gi);
            if (m_GameIdText != null)
            {
                m_GameIdText.text = gameid;
            }
            if (m_GameIdTextV != null)
            {
                m_GameIdTextV.text = gameid;
            }

            if (m_PlayerNameText != null)
            {
                m_PlayerNameText.text = _logData.pe;
            }
            if (m_PlayerNameTextV != null)
            {
                m_PlayerNameTextV.text = _logData.pe;
            }

            if (m_EndBalanceText != null)
            {
                m_EndBalanceText.text = _endBalance.ToString();
            }
            if (m_EndBalanceTextV != null)
            {
                m_EndBalanceTextV.text = _endBalance.ToString();
            }

            string winScore = CoinFormatter.MoneyMinus(_logData.we) + " coin";
            if (m_WinScoreText != null)
            {
                m_WinScoreText.text = winScore;
            }
            if (m_WinScoreTextV != null)
            {
                m_WinScoreTextV.text = winScore;
            }

            // tp is in seconds from 1970-01-01. The seconds are added to the UTC epoch first, and
            // the result is then moved into local time.
            string time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(_logData.tp).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
            if (m_TimeText != null)
            {
                m_TimeText.text = time;
            }
            if (m_TimeTextV != null)
            {
                m_TimeTextV.text = time;
            }

            // Scheduling the resize two frames ahead lets the items and clones made by the call
            // above settle their sizes before Update sums them.
            MakeRecordForTelriVex(_logData.be, _logData.ft, _logData.go, _logData.jn);
            //這邊不能直接調用因為Unity本身會在調用回呼之前更新Child的大小
            _updateContentSizeDetalFrame = Time.frameCount + 2;
        }

        /// <summary>
        /// Fills the bet text and the base-game items, and then, when the base record says so, the
        /// free-game rows and the bonus summary.
        /// </summary>
        private void MakeRecordForTelriVex(string _baseGame, string[] _freeGames, string[] _gambles, string _jackpot)
        {
            // An empty base record hides both base items and returns, so no bet text, free-game
            // rows or bonus summary are produced either.
            if (string.IsNullOrEmpty(_baseGame))
            {
                if (m_BaseGameItem != null)
                {
                    m_BaseGameItem.HidePage();
                }
                if (m_BaseGameItemV != null)
                {
                    m_BaseGameItemV.HidePage();
                }
                return;
            }

            // Win texts are cleared first so that values from earlier content do not remain beside
            // the new record.
            if (m_BaseGameItem != null)
            {
                m_BaseGameItem.ResetWinInfoTexts();
            }
            if (m_BaseGameItemV != null)
            {
                m_BaseGameItemV.ResetWinInfoTexts();
            }

            TelriVexProto.BaseGameRecord baseRecord = JsonUtility.FromJson<TelriVexProto.BaseGameRecord>(_baseGame);
            // The stored bet is divided by 10 for display; a stored bet of 25 shows as 2.5 coin,
            // and the same value is passed to each item.
            float bet = baseRecord.bet / 10f;
            if (m_BetText != null)
            {
                m_BetText.text = bet.ToString() + " coin";
            }
            if (m_BetTextV != null)
            {
                m_BetTextV.text = bet.ToString() + " coin";
            }

            if (m_BaseGameItem != null)
            {
                m_BaseGameItem.ShowBaseGameRecord(bet, baseRecord, _scrollIconDic);
            }
            if (m_BaseGameItemV != null)
            {
                m_BaseGameItemV.ShowBaseGameRecord(bet, baseRecord, _scrollIconDic);
            }

            // Free-game rows are built only when the base record's hsg flag is set and the
            // free-game array is not null.
            if (baseRecord.hsg && _freeGames != null)
            {
                long freeGameWin = 0L;
                long bonusWin = 0L;
                int maxFreeTimes = 0;
                for (int i = 0; i < _freeGames.Length; ++i)
                {
                    // Empty entries are skipped, but the loop index still serves as the row order,
                    // so rows keep the positions of their array entries.
                    if (string.IsNullOrEmpty(_freeGames[i]))
                    {
                        continue;
                    }

                    TelriVexProto.FreeGameRecord freeRecord = JsonUtility.FromJson<TelriVexProto.FreeGameRecord>(_freeGames[i]);
                    if (m_FreeGamePrefab != null)
                    {
                        // Only the horizontal clones' returned wins are added up; the vertical
                        // clones are built for display alone, so each free game's win is counted
                        // once.
                        freeGameWin += MakeOneFreeGame(bet, m_FreeGamePrefab, freeRecord, i);
                    }
                    if (m_FreeGamePrefabV != null)
                    {
                        MakeOneFreeGame(bet, m_FreeGamePrefabV, freeRecord, i);
                    }

                    // A record adds its tcfs only when its cft exceeds every earlier one. For cft
                    // 3, 3, 5 with tcfs 100, 100, 200, the first and third add, giving 300.
                    if (maxFreeTimes < freeRecord.cft)
                    {
                        maxFreeTimes = freeRecord.cft;
                        bonusWin += freeRecord.tcfs;
                    }
                }

                // The summary goes to both base items with the horizontal totals, even when the
                // array held only empty entries and both totals are 0.
                if (m_BaseGameItem != null)
                {
                    m_BaseGameItem.ShowBonusSummary(freeGameWin, bonusWin);
                }
                if (m_BaseGameItemV != null)
                {
                    m_BaseGameItemV.ShowBonusSummary(freeGameWin, bonusWin);
                }
            }
        }

        /// <summary>
        /// Clones a free-game template, places the clone among the template's siblings and fills
        /// it, returning the win that the item's refresh reports.
        /// </summary>
        private long MakeOneFreeGame(float _bet, UIGame18RecordPageItem _item, TelriVexProto.FreeGameRecord _log, int _order)
        {
            try
            {
                // The clone is made under the template's parent; the template stays hidden and is
                // reused for every row.
                Transform newGo = GameObject.Instantiate(_item.gameObject, _item.gameObject.transform.parent).transform;
                // The clone goes to sibling position order + 2, so entry 0 sits at index 2 and
                // entry 3 at index 5.
                newGo.SetSiblingIndex(_order + 2);
                newGo.gameObject.SetActive(true);
                return newGo.GetComponent<UIGame18RecordPageItem>().RefreshFreeGameRecord(_bet, _log, _scrollIconDic);
            }
            catch (Exception)
            {
                // Any exception while cloning or refreshing gives a win of 0, so the loop carries
                // on with the remaining free games.
                return 0l;
            }
        }
        #endregion Event Functions
    }
}
