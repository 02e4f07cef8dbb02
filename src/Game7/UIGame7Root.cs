using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// The roulette table (game "7") of 24, 36 or 50 numbers: the state the rest of the program
    /// reads from it (the logic sequence for a revert, the table kind for the broadcasts, the
    /// road-map lists and the number colours for the statistic page, the dealer's scene status for
    /// the data pages), its tips, and its data pages: their buttons open and close them, and the
    /// room's road map (sub 13) and the player's past rounds (sub 14), asked for on entry, fill
    /// them. Instance is null while no roulette table is on the scene.
    /// </summary>
    public class UIGame7Root : MonoBehaviour
    {
        public static UIGame7Root Instance { get; private set; }

        [SerializeField]
        private UIGame7Prompt mTableTipsScp;
        [SerializeField]
        private UIGame7DataBase mDataPages;
        /// <summary>
        /// The data pages' buttons, in the order of UIGame7DataBase.enDataPageType.
        /// </summary>
        [SerializeField]
        private Button[] mDataPageButtons;

        /// <summary>
        /// The logic sequence of the last game start (sub 8), the one roulette message that carries it.
        /// </summary>
        public int LogicSeq { get; set; }

        /// <summary>
        /// The kind of table entered, from the room's type on entry.
        /// </summary>
        public enTableType CurTableType { get; set; }

        /// <summary>
        /// The road-map lists of the room (last numbers, odd/even and big/small grids), as the last
        /// road map (sub 13) gave them; readers lock on it while they copy it.
        /// </summary>
        public SICBOProto.BigBallList BigballList;

        private UIGame7Role.enStatus mCurScenceStatus = UIGame7Role.enStatus.free_pois;

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            // The room's type names the table: 2 the 24-number table, 3 the 36, 4 the 50.
            ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (body != null)
            {
                CurTableType = body.roomInfo.roomtype == 4 ? enTableType.T50 : body.roomInfo.roomtype == 3 ? enTableType.T36 : enTableType.T24;
            }
            mDataPages.MyStart();
            for (int i = 0; i < mDataPageButtons.Length; i++)
            {
                UIGame7DataBase.enDataPageType page = (UIGame7DataBase.enDataPageType)i;
                mDataPageButtons[i].onClick.AddListener(() => mDataPages.ShowDataPage(page, true));
            }
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, OnGameMessage);
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "7", 13, "{}");
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, "7", 14, "{}");
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(9, OnGameMessage);
            }
        }

        /// <summary>
        /// A roulette message: the game start (8) gives the logic sequence, the road map (13) is kept
        /// for the statistic page, which draws it as it opens or at once when open, and the player's
        /// past rounds (14) go to the history page.
        /// </summary>
        private void OnGameMessage(int eventId, object data)
        {
            RouletteEvent message = data as RouletteEvent;
            if (message == null)
            {
                return;
            }
            if (message.Id == 8)
            {
                LogicSeq = message.gameStart.logicSeq;
            }
            else if (message.Id == 13)
            {
                BigballList = message.QueryHistory.bigBallList;
                if (mDataPages.CurIsStatisticPageOpen())
                {
                    mDataPages.SetData(UIGame7DataBase.enDataPageType.Statistic, null);
                }
            }
            else if (message.Id == 14)
            {
                mDataPages.SetData(UIGame7DataBase.enDataPageType.History, message.rowHistoryMsg.his);
            }
        }

        /// <summary>
        /// What the dealer figure is doing now.
        /// </summary>
        public UIGame7Role.enStatus GetCurScenceStatus()
        {
            return mCurScenceStatus;
        }

        /// <summary>
        /// The colour of a number on the current table: red or black as the table's halves give it
        /// (the red half of 1-36 is the usual roulette red), blue for a number in neither half (the
        /// zero of the 24 and 36 tables).
        /// </summary>
        public Color GetNumberColor(int number)
        {
            int[] red;
            int[] black;
            switch (CurTableType)
            {
                case enTableType.T24:
                    red = GameTables.OddSlotsA;
                    black = GameTables.EvenSlotsA;
                    break;
                case enTableType.T36:
                    red = GameTables.OddSlotsB;
                    black = GameTables.EvenSlotsB;
                    break;
                default:
                    red = GameTables.OddSlotsC;
                    black = GameTables.EvenSlotsC;
                    break;
            }
            if (System.Array.IndexOf(red, number) >= 0)
            {
                return Color.red;
            }
            if (System.Array.IndexOf(black, number) >= 0)
            {
                return Color.black;
            }
            return Color.blue;
        }

        /// <summary>
        /// Shows a text tip on the table for the given seconds.
        /// </summary>
        public void ShowTips(string text, float time)
        {
            if (mTableTipsScp != null)
            {
                mTableTipsScp.Show(text, time);
            }
        }
    }
}
