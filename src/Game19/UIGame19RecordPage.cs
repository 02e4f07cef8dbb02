/*
 * Shows the detail of one past round in a popup whose horizontal and vertical layouts mirror each
 * other. RequestRecordDetail wires the close buttons, hides the reel images, subscribes to game
 * status events and sends a history-detail query over the socket. The reply arrives later through
 * onEvendMsg as a SuperDragonEvent2. processRecord then fills the texts of both layouts and passes
 * the record's reel lines to Draw, which parses them and sets one image per cell. OnDestroy
 * removes the listeners that RequestRecordDetail added.
 */
using ClientProto;
using Game19;
using SuperDragonProto;
using System.Text;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    sealed class UIGame19RecordPage : MonoBehaviour
    {
        [SerializeField] private UIWhirlScp m_WhirlScp;

        [Header("Horizontal")]
        [SerializeField] private Button m_CloseButton;
        [SerializeField] private Text m_UniqueIdText;
        [SerializeField] private Text m_GameIdText;
        [SerializeField] private Text m_PlayerNameText;
        [SerializeField] private Text m_EndBalanceText;
        [SerializeField] private Text m_TotalBetText;
        [SerializeField] private Text m_WinScoreText;
        [SerializeField] private Text m_TimeText;
        /// <summary>
        /// Reel cell images in column-major order, three per column, so the cell at column c and
        /// row r is element r + c * 3.
        /// </summary>
        [SerializeField] private Image[] m_ScrollImg;
        [SerializeField] private Text m_GameWinText;

        [Header("Vertical")]
        [SerializeField] private Button m_CloseButtonV;
        [SerializeField] private Text m_UniqueIdTextV;
        [SerializeField] private Text m_GameIdTextV;
        [SerializeField] private Text m_PlayerNameTextV;
        [SerializeField] private Text m_EndBalanceTextV;
        [SerializeField] private Text m_TotalBetTextV;
        [SerializeField] private Text m_WinScoreTextV;
        [SerializeField] private Text m_TimeTextV;
        [SerializeField] private Image[] m_ScrollImgV;
        [SerializeField] private Text m_GameWinTextV;

        /// <summary>
        /// Each sprite array is indexed by row, so it needs three entries; reel colour codes 1, 2
        /// and 3 pick blue, gray and red.
        /// </summary>
        [Header("Resource")]
        [Tooltip("0-up 1-mid 2-bot")]
        [SerializeField]
        private Sprite[] m_DragonSptBlue;
        [SerializeField]
        private Sprite[] m_DragonSptGray;
        [SerializeField]
        private Sprite[] m_DragonSptRed;

        /// <summary>
        /// Must be called before the reply comes back, since the event listener that receives it is
        /// added here. roomId and uniqueId go through TryParse, so text that is not a number sends
        /// 0 in that field instead of failing.
        /// </summary>
        internal void RequestRecordDetail(string roomId, string uniqueId)
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.AddListener(onClickCloseButton);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.AddListener(onClickCloseButton);
            }

            clearUI();

            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener((int)GameEventType.GameStatusChange, onEvendMsg);

            // The query is serialized to JSON and carried as the subMsg string of a global
            // single-game message with game id "19", so the request is JSON nested as a string
            // inside JSON.
            CS_SUBS_QUERY_ROOM_HISTROY_DETAIL cs = new CS_SUBS_QUERY_ROOM_HISTROY_DETAIL();
            cs.cmd = (short)ESuperDragonCMD.CMD_SUPERDRAGON_QUERY_ROOM_HISTORY_DETAIL;
            cs.body = new CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body();
            int.TryParse(roomId, out cs.body.roomId);
            long.TryParse(uniqueId, out cs.body.periode);

            var strJson = JsonUtility.ToJson(cs);

            CS_CMD_SINGLG_GAME_GLOBAL_MSG msg = new CS_CMD_SINGLG_GAME_GLOBAL_MSG();
            msg.cmd = (short)CommandCodes.CMD_SINGLG_GAME_GLOBAL_MSG;
            msg.body = new CS_CMD_SINGLG_GAME_GLOBAL_MSG_body();
            msg.body.gameId = "19";
            msg.body.subMsgId = (short)ESuperDragonCMD.CMD_SUPERDRAGON_QUERY_ROOM_HISTORY_DETAIL;
            msg.body.subMsg = strJson;

            var strMessage = JsonUtility.ToJson(msg);
            SocketManager.SendRaw(strMessage, false);
        }

        private void onClickCloseButton()
        {
            PageManager.ClosePopupByKey(PageManager.Game19RecordPagePrefab);
        }

        /// <summary>
        /// Rejects payloads whose runtime type is not exactly SuperDragonEvent2, derived types
        /// included, and any sub-message other than the history-detail reply.
        /// </summary>
        private void onEvendMsg(int eventId, object eventParms)
        {
            if (eventParms.GetType() != typeof(SuperDragonEvent2)) return;

            var res = (SuperDragonEvent2)eventParms;
            if (res.m_iGame_MSG_ID == (short)ESuperDragonCMD.CMD_SUPERDRAGON_QUERY_ROOM_HISTORY_DETAIL)
            {
                processRecord(res.detailhistory.body.roomId, res.detailhistory.body.periode, res.detailhistory.body.recode);
            }
        }

        /// <summary>
        /// A null record leaves every text unchanged. Each value is formatted once and written to
        /// both layouts, skipping any Text field that is unassigned.
        /// </summary>
        private void processRecord(int roomId, long period, SuperDragonProto.GameRecord gameRecord)
        {
            if (gameRecord == null) return;

            if (m_UniqueIdText != null)
                m_UniqueIdText.text = period.ToString();
            if (m_UniqueIdTextV != null)
                m_UniqueIdTextV.text = period.ToString();

            var strID = PlayerPrefKeys.GetLocalizedGameName(gameRecord.gi);
            if (m_GameIdText != null)
                m_GameIdText.text = strID;
            if (m_GameIdTextV != null)
                m_GameIdTextV.text = strID;

            if (m_PlayerNameText != null)
                m_PlayerNameText.text = gameRecord.pe;
            if (m_PlayerNameTextV != null)
                m_PlayerNameTextV.text = gameRecord.pe;

            if (m_EndBalanceText != null)
                m_EndBalanceText.text = roomId.ToString();
            if (m_EndBalanceTextV != null)
                m_EndBalanceTextV.text = roomId.ToString();

            var strValue = CoinFormatter.MoneyMinus(gameRecord.we) + " coin";
            if (m_WinScoreText != null)
                m_WinScoreText.text = strValue;
            if (m_WinScoreTextV != null)
                m_WinScoreTextV.text = strValue;

            // tp is read as seconds since the Unix epoch in UTC, then shown in the device's local
            // time zone; tp 86400 is 1970/01/02 00:00:00 UTC before conversion.
            strValue = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(gameRecord.tp).ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
            if (m_TimeText != null)
                m_TimeText.text = strValue;
            if (m_TimeTextV != null)
                m_TimeTextV.text = strValue;

            // be holds a JSON BaseGameRecord; the bet, the win text and the reel grid change only
            // when it yields a non-null object, otherwise the images stay hidden from clearUI.
            var redBody = JsonUtility.FromJson<BaseGameRecord>(gameRecord.be);
            if (redBody != null)
            {
                //参考积分转换1：10
                Int32 iGold = redBody.bet / 10;

                // Integer division drops the remainder, so a stored bet of 255 shows as 25 coin.
                strValue = iGold.ToString() + " coin";
                if (m_TotalBetText != null)
                    m_TotalBetText.text = strValue;
                if (m_TotalBetTextV != null)
                    m_TotalBetTextV.text = strValue;

                Draw(redBody.lb);

                StringBuilder sb = new StringBuilder();
                // A te above zero picks the win text; zero or a negative te picks the loss text
                // with 0 as its only argument.
                if (redBody.te > 0)
                {
                    // Gives the win as a multiple of the bet, from the stored bet (ten per coin)
                    // so that a bet under 10 does not divide by 0: te 500 with bet 250 gives 20.
                    int iCar = redBody.bet > 0 ? (int)(redBody.te * 10L / redBody.bet) : 0;
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysGame19.KEY_GAME19_RECORDS_BASEGAME_WIN), iGold, iCar, redBody.te));
                }
                else
                {
                    sb.Append(string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_RECORDS_BASEGAME_LOSS), 0));
                }
                strValue = sb.ToString();

                if (m_GameWinText != null)
                    m_GameWinText.text = strValue;
                if (m_GameWinTextV != null)
                    m_GameWinTextV.text = strValue;
            }
        }

        void Update()
        {
        }

        /// <summary>
        /// Unlike FlushDragon, this leaves vertical images past the length of m_ScrollImg
        /// untouched.
        /// </summary>
        void clearUI()
        {
            if (m_ScrollImg != null)
            {
                for (int i = 0; i < m_ScrollImg.Length; i++)
                {
                    // The vertical images are hidden as far as that layout has them.
                    m_ScrollImg[i].enabled = false;

                    if (m_ScrollImgV != null && i < m_ScrollImgV.Length)
                        m_ScrollImgV[i].enabled = false;
                }
            }
        }

        /// <summary>
        /// Expects exactly three lines, for the top, middle and bottom rows, each a '-'-separated
        /// list of colour codes. The grid is cleared first, so any other count leaves it empty. Any
        /// exception while parsing or drawing clears it again, for instance a top or bottom row
        /// shorter than the middle one, or a sprite array with fewer than three entries.
        /// </summary>
        void Draw(string[] lines)
        {
            FlushDragon();
            if (lines == null || lines.Length != 3)
                return;

            try
            {
                string[][] cells = parseLines(lines);
                for (int row = 0; row < cells.Length; row++)
                {
                    for (int colum = 0; colum < cells[row].Length; colum++)
                    {
                        FlushColum(colum, row, cells[row][colum]);
                    }
                }
            }
            catch (Exception)
            {
                FlushDragon();
            }
        }

        /// <summary>
        /// Splits each row on '-'. Then, in every column whose middle cell is not the string "0",
        /// it sets the top and bottom cells to "0". For example, rows "1-2", "0-3", "2-1" become
        /// [1,0], [0,3], [2,0]. The test is an exact string match, so "00" counts as non-zero.
        /// </summary>
        string[][] parseLines(string[] lines)
        {
            string[][] cells = new string[3][];
            for (int i = 0; i < lines.Length; i++)
            {
                cells[i] = lines[i].Split('-');
            }
            for (int colum = 0; colum < cells[1].Length; colum++)
            {
                if (cells[1][colum] != "0")
                {
                    cells[0][colum] = "0";
                    cells[2][colum] = "0";
                }
            }
            return cells;
        }

        /// <summary>
        /// Hides every image in both layouts; their sprites stay assigned until FlushColum
        /// overwrites them.
        /// </summary>
        void FlushDragon()
        {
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

        /// <summary>
        /// Sets one cell in both layouts. For example, column 2, row 1 gives index 7.
        /// </summary>
        void FlushColum(int colum, int row, string strColor)
        {
            int index = row + colum * 3;
            // The bound is checked against m_ScrollImg here; the vertical image is set only where
            // that layout has one.
            if (index < 0 || index >= m_ScrollImg.Length)
                return;

            Sprite sprite = null;
            int iColor = -1;
            // TryParse writes 0 on failure, so a non-numeric code hides the cell just as "0" does.
            // Only 1, 2 and 3 pick a sprite, taken from that colour's array at the row index.
            int.TryParse(strColor, out iColor);
            switch (iColor)
            {
                case 0:
                    break;
                case 1:
                    sprite = m_DragonSptBlue[row];
                    break;
                case 2:
                    sprite = m_DragonSptGray[row];
                    break;
                case 3:
                    sprite = m_DragonSptRed[row];
                    break;
                default:
                    break;
            }

            bool hasVertical = m_ScrollImgV != null && index < m_ScrollImgV.Length;
            if (sprite == null)
            {
                m_ScrollImg[index].enabled = false;
                if (hasVertical)
                    m_ScrollImgV[index].enabled = false;
            }
            else
            {
                m_ScrollImg[index].sprite = sprite;
                m_ScrollImg[index].enabled = true;
                if (hasVertical)
                {
                    m_ScrollImgV[index].sprite = sprite;
                    m_ScrollImgV[index].enabled = true;
                }
            }
        }

        private void OnDestroy()
        {
            if (m_CloseButton != null)
            {
                m_CloseButton.onClick.RemoveListener(onClickCloseButton);
            }
            if (m_CloseButtonV != null)
            {
                m_CloseButtonV.onClick.RemoveListener(onClickCloseButton);
            }
            // Removes the event listener only when GetInstanceWithoutCreate returns an instance.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener((int)GameEventType.GameStatusChange, onEvendMsg);
            }
        }
    }
}
