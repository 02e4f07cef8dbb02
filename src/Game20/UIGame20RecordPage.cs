/*
 * Shows the detail of one past round of game 20 in a popup where each text, close button and reel
 * image array has a landscape and a portrait copy. A caller invokes RequestRoomDetail or
 * RequestRecordDetail, which wires the close buttons, hides the reel images, subscribes to
 * notification code 9 and sends a 0x11 sub-message over the socket. The reply comes back through
 * OnHistoryDetailEvent, which passes the record to UpdateUICanvas. UpdateUICanvas fills the texts
 * in both layouts and hands the reel strings to HelpUpdate, which normalises them in
 * ResultToString and sets each cell through SetSpriteToImageVer. OnDestroy undoes the button and
 * event subscriptions.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    /// <summary>
    /// Each text write goes to the landscape field and then to its portrait twin, each behind its
    /// own null check, so a prefab may leave text fields of either layout unassigned.
    /// </summary>
    sealed class UIGame20RecordPage : MonoBehaviour
    {
        [SerializeField]
        UIWhirlScp m_WhirlScp;

        //横屏
        [Header("Horizontal")]
        [SerializeField]
        private Button m_CloseButton;
        [SerializeField]
        private Text m_UniqueIdText;
        [SerializeField]
        private Text m_GameIdText;
        [SerializeField]
        private Text m_PlayerNameText;
        [SerializeField]
        private Text m_EndBalanceText;
        [SerializeField]
        private Text m_TotalBetText;
        [SerializeField]
        private Text m_WinScoreText;
        [SerializeField]
        private Text m_TimeText;
        /// <summary>
        /// Reel cells are stored column by column, three per column, so a cell's index is row + col
        /// * 3. For example, row 1 of column 2 is element 7.
        /// </summary>
        [SerializeField]
        Image[] m_ScrollImg;
        [SerializeField]
        Text m_GameWinText;
        //竖屏
        [Header("Vertical")]
        [SerializeField]
        private Button m_CloseButtonV;
        [SerializeField]
        private Text m_UniqueIdTextV;
        [SerializeField]
        private Text m_GameIdTextV;
        [SerializeField]
        private Text m_PlayerNameTextV;
        [SerializeField]
        private Text m_EndBalanceTextV;
        [SerializeField]
        private Text m_TotalBetTextV;
        [SerializeField]
        private Text m_WinScoreTextV;
        [SerializeField]
        private Text m_TimeTextV;
        [SerializeField]
        Image[] m_ScrollImgV;
        [SerializeField]
        Text m_GameWinTextV;


        //资源
        [Header("Resource")]
        [Tooltip("0-up 1-mid 2-bot")]
        [SerializeField]
        Sprite[] m_DragonSptGold;
        /// <summary>
        /// Like the gold array above, each colour array is indexed by reel row (0 to 2), not by
        /// cell, so one sprite per colour and row serves every column.
        /// </summary>
        [SerializeField]
        Sprite[] m_DragonSptBlue;
        [SerializeField]
        Sprite[] m_DragonSptGray;
        [SerializeField]
        Sprite[] m_DragonSptRed;

       

        /// <summary>
        /// Nothing is shown until the server answers. The reply arrives as notification 9 and is
        /// handled by OnHistoryDetailEvent, whose listener is registered here, before the send.
        /// </summary>
        internal void RequestRoomDetail(string roomid,string periode) {
            if (m_CloseButton!=null)
            {
                m_CloseButton.onClick.AddListener(CloseButton_clicked);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.AddListener(CloseButton_clicked);
            }
            HideRoll();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnHistoryDetailEvent);

            // The inner query is serialised to JSON on its own and then carried as a string in
            // subMsg of the outer envelope, so game id "20" and sub-message 0x11 sit at the top
            // level and the query travels as nested text.
            SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL setVal = new SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL()
            {
                cmd = 0x11,
                body = new SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body()
            };
            // TryParse leaves 0 in the field when the text is not a number, so a bad room id or
            // period still sends a query, with 0 in its place.
            int.TryParse(roomid, out setVal.body.roomId);
            long.TryParse(periode, out setVal.body.periode);
            string json = JsonUtility.ToJson(setVal);
            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG sendJson = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG
            {
                cmd = (int)CommandCodes.CMD_SINGLG_GAME_GLOBAL_MSG,
                body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body
                {
                    gameId = "20",
                    subMsgId = 0x11,
                    subMsg = json
                }
            };
            string jsonsend = JsonUtility.ToJson(sendJson);
            SocketManager.SendRaw(jsonsend, false);
        }

        /// <summary>
        /// Splits each of the three row strings on '-'. Then, for each column where the middle row
        /// is not "0", it sets the top and bottom cells of that column to "0". For example,
        /// ["1-2-0", "3-0-4", "0-1-1"] becomes top 0,2,0, middle 3,0,4 and bottom 0,1,0. A non-zero
        /// middle entry past the end of the top or bottom row throws, and HelpUpdate catches that.
        /// </summary>
        string[][] ResultToString(string[] res)
        {
            string[][] resStr = new string[3][];
            for (int i = 0; i < res.Length; i++)
            {
                resStr[i] = res[i].Split('-');
            }
            for (int i = 0; i < resStr[1].Length; i++)
            {
                if (resStr[1][i] != "0")
                {
                    resStr[0][i] = "0";
                    resStr[2][i] = "0";
                }
            }
            return resStr;
        }

        /// <summary>
        /// Removes the same listeners the request methods add. The notifier is looked up through
        /// GetInstanceWithoutCreate and skipped when that returns null.
        /// </summary>
        private void OnDestroy()
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.RemoveListener(CloseButton_clicked);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.RemoveListener(CloseButton_clicked);
            }
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, OnHistoryDetailEvent);
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        void CloseButton_clicked() {
            PageManager.ClosePopupByKey(PageManager.Game20RecordPagePrefab);
        }

        /// <summary>
        /// Performs the same steps and sends the same 0x11 query as RequestRoomDetail, so both lead
        /// to the same reply handling.
        /// </summary>
        internal void RequestRecordDetail(string roomid, string periode) {
            if (m_CloseButton != null) {
                m_CloseButton.onClick.AddListener(CloseButton_clicked);
            }
            if (m_CloseButtonV != null) {
                m_CloseButtonV.onClick.AddListener(CloseButton_clicked);
            }
            HideRoll();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnHistoryDetailEvent);

            SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL setVal = new SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL()
            {
                cmd = 0x11,
                body = new SuperDragonDeluxeProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body()
            };
            int.TryParse(roomid, out setVal.body.roomId);
            long.TryParse(periode, out setVal.body.periode);
            string json = JsonUtility.ToJson(setVal);
            ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG sendJson = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG
            {
                cmd = (int)CommandCodes.CMD_SINGLG_GAME_GLOBAL_MSG,
                body = new ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG_body
                {
                    gameId = "20",
                    subMsgId = 0x11,
                    subMsg = json
                }
            };
            string jsonsend = JsonUtility.ToJson(sendJson);
            SocketManager.SendRaw(jsonsend, false);
        }

        /// <summary>
        /// The exact-type check drops other payloads sent under code 9. Id 0x11 matches the
        /// sub-message id used by the request methods.
        /// </summary>
        private void OnHistoryDetailEvent(int notifyCode, object notify) {
            if (notify.GetType() != typeof(SuperDragonDeluxeEvent))
            {
                return;
            }
            SuperDragonDeluxeEvent data = (SuperDragonDeluxeEvent)notify;
            if (data.Id == 0x11)
            {
                UpdateUICanvas(data.detailhistory.body.roomId, data.detailhistory.body.periode, data.detailhistory.body.recode);
            }
        }

        /// <summary>
        /// Returns early on a null record and leaves earlier text in place.
        /// </summary>
        private void UpdateUICanvas(int balance, long periode, SuperDragonDeluxeProto.GameRecord record) {
            if (record == null)
            {
                return;
            }

            if (m_UniqueIdText != null)
            {
                m_UniqueIdText.text = periode.ToString();
                
            }
            if (m_UniqueIdTextV != null)
            {
                m_UniqueIdTextV.text = periode.ToString();
            }

            string text = PlayerPrefKeys.GetLocalizedGameName(record.gi);
            if (m_GameIdText!=null)
            {
                m_GameIdText.text = text;
            }
            if (m_GameIdTextV != null)
            {
                m_GameIdTextV.text = text;
            }

            if (m_PlayerNameText!=null)
            {
                m_PlayerNameText.text = record.pe;
            }
            if (m_PlayerNameTextV != null)
            {
                m_PlayerNameTextV.text = record.pe;
            }

            if (m_EndBalanceText != null)
            {
                m_EndBalanceText.text = balance.ToString();
            }
            if (m_EndBalanceTextV != null)
            {
                m_EndBalanceTextV.text = balance.ToString();
            }

            text = CoinFormatter.MoneyMinus(record.we) + " coin";
            
            if (m_WinScoreText!=null)
            {
                m_WinScoreText.text = text;
            }
            if (m_WinScoreTextV != null)
            {
                m_WinScoreTextV.text = text;
            }

            // record.tp is read as seconds since the Unix epoch in UTC and shown in the device's
            // local time zone.
            text = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(record.tp).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
            if (m_TimeText!=null)
            {
                m_TimeText.text = text;
            }
            if (m_TimeTextV != null)
            {
                m_TimeTextV.text = text;
            }

            // The bet, the reel result and the total win come from a second JSON string,
            // record.be. When this yields null, the bet, the reels and the win text are not
            // updated.
            var rec = JsonUtility.FromJson<SuperDragonDeluxeProto.BaseGameRecord>(record.be);
            if (rec !=null)
            {
                // A stored 500 is shown as 50 coin. Integer division drops any remainder, so 505
                // also shows 50.
                int perBet = rec.bet / 10;
                text = perBet.ToString() + " coin";
                if (m_TotalBetText != null)
                {
                    m_TotalBetText.text = text;
                }
                if (m_TotalBetTextV != null)
                {
                    m_TotalBetTextV.text = text;
                }
                // HelpUpdate hides every reel image before drawing rec.lb, so a result that is not
                // valid leaves the reels blank rather than showing an earlier round.
                HelpUpdate(rec.lb);
                StringBuilder sb = new StringBuilder();
                if (rec.te>0)
                {
                    // Win multiple of the bet, from the stored bet (ten per coin) so that a bet
                    // under 10 does not divide by 0. For example, te 250 with bet 500 gives 5.
                    int mult = rec.bet > 0 ? (int)(rec.te * 10L / rec.bet) : 0;
                    // The format string receives, in order, the per-coin bet, the win multiple and
                    // the raw total win.
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game20TextKey.KEY_GAME20_RECORDS_BASEGAME_WIN), perBet, mult, rec.te));
                }
                else
                {
                    // A round with no win uses the Lorvivio loss text with 0 filled in.
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_RECORDS_BASEGAME_LOSS),0));
                }
                text = sb.ToString();
                if (m_GameWinText != null)
                {
                    m_GameWinText.text = text;
                }
                if (m_GameWinTextV != null)
                {
                    m_GameWinTextV.text = text;
                }
            }
        }

        /// <summary>
        /// The portrait images are hidden as far as that layout has them.
        /// </summary>
        void HideRoll() {
            // Unlike HideAllRoll, this leaves alone any portrait images beyond the landscape
            // count. A null landscape array also skips the portrait array.
            if (m_ScrollImg!=null)
            {
                for (int i = 0; i < m_ScrollImg.Length; i++)
                {
                    m_ScrollImg[i].enabled = false;
                    if (m_ScrollImgV != null && i < m_ScrollImgV.Length)
                    {
                        m_ScrollImgV[i].enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Hides every image in both arrays independently, so either array may be longer than the
        /// other or null.
        /// </summary>
        void HideAllRoll() {
            if (m_ScrollImg != null)
            {
                for (int i = 0; i < m_ScrollImg.Length; i++)
                {
                    m_ScrollImg[i].enabled = false;
                }
            }
            if (m_ScrollImgV != null)
            {
                for (int i = 0; i < m_ScrollImgV.Length; i++)
                {
                    m_ScrollImgV[i].enabled = false;
                }
            }
        }

        void HelpUpdate(string[] results)
        {
            HideAllRoll();
            // Anything other than exactly three rows clears the reels and stops. ResultToString
            // also relies on this, since it allocates exactly three rows.
            if (results == null || results.Length != 3)
            {
                return;
            }
            // Any exception while drawing, such as a row past a sprite array or a null image
            // entry, hides all reels. Cells already drawn are hidden too, so the reels are never
            // left half drawn.
            try
            {
                string[][] rsts = ResultToString(results);
                for (int row = 0; row < rsts.Length; row++)
                {
                    for (int col = 0; col < rsts[row].Length; col++)
                    {
                        SetSpriteToImageVer(col, row, rsts[row][col]);
                    }
                }
            }
            catch (Exception)
            {
                HideAllRoll();
                return;
            }
        }

        void SetSpriteToImageVer(int col, int row, string state)
        {
            // Cells past the landscape array are skipped, so a result wider than the prefab draws
            // only the columns that fit.
            int id = row + col * 3;
            // The landscape array is bounds-checked here; the portrait image is set only where
            // that layout has one.
            if (id < 0 || id >= m_ScrollImg.Length)
            {
                return;
            }
            Sprite sp = null;
            int c = -1;
            // On a parse failure TryParse sets c to 0, not to the -1 above, so a non-numeric state
            // is treated like "0" and hides the cell.
            int.TryParse(state, out c);
            // States 1 to 4 pick blue, gray, red and gold for the cell's row. A state of 0 or any
            // other number gives no sprite, which disables the cell in both layouts.
            switch (c)
            {
                case 0:
                    break;
                case 1:
                    sp = m_DragonSptBlue[row];
                    break;
                case 2:
                    sp = m_DragonSptGray[row];
                    break;
                case 3:
                    sp = m_DragonSptRed[row];
                    break;
                case 4:
                    sp = m_DragonSptGold[row];
                    break;
                default:
                    break;
            }
            bool hasVertical = m_ScrollImgV != null && id < m_ScrollImgV.Length;
            if (sp == null)
            {
                m_ScrollImg[id].enabled = false;
                if (hasVertical)
                {
                    m_ScrollImgV[id].enabled = false;
                }
            }
            else
            {
                m_ScrollImg[id].sprite = sp;
                m_ScrollImg[id].enabled = true;
                if (hasVertical)
                {
                    m_ScrollImgV[id].sprite = sp;
                    m_ScrollImgV[id].enabled = true;
                }
            }
        }
    }
}
