using System.Linq;
using LotteryProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>The lottery (game "40") entered from the lobby; the game panel is the one of the layout "Screen" asks for.</summary>
    public abstract class LotteryTest : EngineTest
    {
        protected UIGame40Root Root;
        protected UILotteryGamePage Lobby;
        protected Transform Panel;
        protected UIGame40Keys Keys;

        protected LotteryTest()
        {
            StartOnHostTables();
            u.AssetBundleManager.UnloadAllBundles();
            LoginManager.IsVerticalMode = false;
            PlayerPrefs.SetInt("Screen", 1);
            Receive("{'cmd':1,'body':{'result':true,'gameId':[40],'data':{'id':'1001','name':'me','icon':'1','coin':500000}}}");
        }

        public override void Dispose()
        {
            StateManager.ExitAllStates();
            StateManager.SwitchState("CStateHome", true);
            base.Dispose();
        }

        protected void Open(params oneRoom[] rooms)
        {
            EnterFromLobby(RoomEnter(rooms));
            Root = Object.FindObjectOfType<UIGame40Root>();
            Lobby = Root.GetComponentInChildren<UILotteryGamePage>(true);
            Panel = Root.transform.Find(PlayerPrefs.GetInt("Screen") == 1 ? "RootH/Game" : "RootV/GamePage");
            Keys = Panel.Find("KeyS").GetComponent<UIGame40Keys>();
        }

        /// <summary>The room-enter (31) reply of the lottery: country 1, draw P-100 of 20180816, these rooms.</summary>
        protected static string RoomEnter(params oneRoom[] rooms)
        {
            var status = new SC_SUBS_GAME_STATUS
            {
                countryType = 1, gameUniqueId = "P-100", dateStr = "20180816", roomLists = rooms,
                countryList = new[] { new oneCountry { countryType = 1, roomTypeList = rooms.Select(r => r.roomType).ToArray() } },
            };
            return "{'cmd':31,'body':{'result':true,'gameid':'40','roomid':'1','roomInfo':{'roomId':'1','fixRoomPrivate':" +
                   Quoted(JsonUtility.ToJson(status)) + "},'memberlist':[]}}";
        }

        /// <summary>The page of a game in the layout shown (games 1 and 2 share the 4D page).</summary>
        protected T Page<T>(int gameId) where T : GameIDManager =>
            (T)Field<GameIDManager[]>(Root, PlayerPrefs.GetInt("Screen") == 1 ? "gamePagesH" : "gamePagesV")[gameId];

        protected static T[] Rows<T>(GameIDManager page) where T : Component =>
            Field<GameObject[]>(page, "objItem").Select(o => o.GetComponent<T>()).ToArray();

        /// <summary>The lobby's button of a game (quick bet on button 0), then a frame.</summary>
        protected void Enter(int gameId)
        {
            Press(Field<Button[]>(Lobby, "gameBtn")[gameId == 14 ? 0 : gameId]);
            Frames(1);
        }

        /// <summary>Room 1 or 2: stake x1000, 1,000 to 500,000; 10% off 4D, 5% 3D, 2% 2D; odds 3000x .. 70x; 1234 blocked.</summary>
        protected static oneRoom Room4D() => new oneRoom
        {
            roomType = 1, multiple = 1000, minBet = 1000, maxBet = 500000,
            disc = new roomDisc { disc_4d = 1000, disc_3d = 500, disc_2d = 200 },
            odds = Enumerable.Range(0, 5).Select(i => new roomOdds { betType = i + 1, odds = i == 0 ? 30000000 : i == 1 ? 4000000 : 700000 }).ToArray(),
            blockNum = new[] { new specalNumRoomOdds { betType = 1, detail = new[] { new specalNumRoomOddsDetail { specalNum = "1234" } } } },
            specailOdds = new specalNumRoomOdds[0],
        };

        /// <summary>A number game's room: stake x multiple, minBet to 100,000, the discount in hundredths of a percent, these odds.</summary>
        protected static oneRoom Room(int type, int multiple, int minBet, int disc, params (int betType, int odds)[] odds) => new oneRoom
        {
            roomType = type, multiple = multiple, minBet = minBet, maxBet = 100000, disc = new roomDisc { disc_normal = disc },
            odds = odds.Select(o => new roomOdds { betType = o.betType, odds = o.odds }).ToArray(),
            blockNum = new specalNumRoomOdds[0], specailOdds = new specalNumRoomOdds[0],
        };

        protected static Button Btn(object o, string field) => Field<Button>(o, field);
        protected static string Txt(Component c, string path) => c.transform.Find(path).GetComponent<Text>().text;

        /// <summary>Each digit's key pressed and released, the press landing on the key.</summary>
        protected void Type(string digits)
        {
            foreach (char d in digits)
            {
                var key = KeyDown(d - '0');
                key.GetComponent<ButtonPointerDown>().OnPointerUp(new PointerEventData(null) { pointerPress = key.gameObject });
            }
        }

        protected ButtonPointerDown KeyDown(int digit)
        {
            var key = Field<GameObject[]>(Keys, "numItems")[digit].GetComponent<ButtonPointerDown>();
            key.OnPointerDown(new PointerEventData(null) { pointerCurrentRaycast = new RaycastResult { gameObject = key.gameObject } });
            return key;
        }

        protected static void Receive(int cmd, object data) => Receive("{\"cmd\":" + cmd + "," + JsonUtility.ToJson(data).Substring(1));

        protected static void Reply(int subcmd, object data) => ReceiveGame("40", subcmd, JsonUtility.ToJson(data));

        /// <summary>The bets of each bet request sent (game "40", sub 1).</summary>
        protected static oneBet[][] SentBets() => SentGame("40", 1).Select(b => JsonUtility.FromJson<CS_SUBS_SEND_BET>(b).betLists).ToArray();

        protected static void Ok() => Press(PageManager.GetTopPageObject().transform.Find("mOkButton").GetComponent<Button>());

        /// <summary>The text of the tips page or message box on top.</summary>
        protected static string TopText()
        {
            var top = PageManager.GetTopPageObject();
            return Txt(top.transform, top.GetComponent<UITipsPage>() != null ? "mTipsText" : "mMessageText");
        }
    }
}
