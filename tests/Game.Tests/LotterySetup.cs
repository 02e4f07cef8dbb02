using System;
using System.Linq;
using System.Reflection;
using LotteryProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>
    /// The lottery scene as its prefabs hold it: the root with the country's lobby, the game panel (click
    /// mask, keypad, two slips) and the number-game pages; the room as the room-enter reply left it; the
    /// lobby's handlers registered; a logged-in player. Parts are cloned from one-component prefabs (the
    /// stand-in fills their fields with blank children), then given their arrays and the named children
    /// the code looks up.
    /// </summary>
    public abstract class LotteryTest : EngineTest
    {
        protected static readonly string[] Field = { "ImageBg", "Texth", "TextS", "TextNum" };
        protected GameObject Scene;
        protected UIGame40Root Root;
        protected UILotteryGamePage Lobby;
        protected Transform Panel;
        protected UIGame40Keys Keys;
        protected readonly GameIDManager[] Pages = new GameIDManager[15];

        protected LotteryTest()
        {
            EngineLoop.Prefabs[PageManager.NetTipsPagePrefab] = new Type[0];
            foreach (var path in new[] { "Prefabs/UI/MessageBoxPage", "Prefabs/Special/MessageBoxPageVertical" })
                EngineLoop.Prefabs[path] = new[] { typeof(UIMessageBoxPage) };
            foreach (var path in new[] { "Prefabs/UI/TipsPage", "Prefabs/Special/TipsPageVertical" })
                EngineLoop.Prefabs[path] = new[] { typeof(UITipsPage) };
            new GameObject("DyUIRoot");
            new GameObject("Camera").AddComponent<Camera>();
            PlayerPrefs.SetInt("Screen", 1);
            SocketManager.Init();
            LMMonoSingleton<LobbyManager>.GetInstance().Init();
            LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo = new ClientProto.AccountBaseInfo { id = "1001", coin = 500000 };
        }

        protected static T Part<T>(Transform parent, string name) where T : Component
        {
            string path = "LotteryTests/" + typeof(T).FullName;
            EngineLoop.Prefabs[path] = new[] { typeof(T) };
            var go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path), parent);
            go.name = name;
            return go.GetComponent<T>();
        }

        /// <summary>Text children at the given paths ("TextDis/Texth"), made where missing.</summary>
        protected static T Kids<T>(T c, params string[] paths) where T : Component
        {
            foreach (var path in paths)
            {
                Transform t = c.transform;
                foreach (var part in path.Split('/')) t = t.Find(part) ?? Part<Text>(t, part).transform;
            }
            return c;
        }

        static FieldInfo FieldOf(Type t, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (; t != null; t = t.BaseType) if (t.GetField(name, all) is FieldInfo f) return f;
            throw new ArgumentException(name);
        }

        /// <summary>A serialized field, as the scene sets it or as the test reads it.</summary>
        protected static void Set(object o, string field, object value) => FieldOf(o.GetType(), field).SetValue(o, value);
        protected static T Get<T>(object o, string field) => (T)FieldOf(o.GetType(), field).GetValue(o);
        protected static Button Btn(object o, string field) => Get<Button>(o, field);
        protected static T[] Many<T>(int n, Func<int, T> make) => Enumerable.Range(0, n).Select(make).ToArray();
        protected static string Txt(Component c, string path) => c.transform.Find(path).GetComponent<Text>().text;

        /// <summary>A number field of a row: hint, blink and digit texts and its flip animation.</summary>
        protected static Button Slot(Transform parent, string name)
        {
            var b = Kids(Part<Button>(parent, name), Field);
            Get<UISpriteAnimation>(Part<CalendarAni>(b.transform, "GameObject"), "calendarAni").SpriteFrames.AddRange(new Sprite[6]);
            return b;
        }

        /// <summary>A row with its total texts, stake field and number fields.</summary>
        protected static T Row<T>(Transform parent, string name, int slots) where T : Component
        {
            var row = Kids(Part<T>(parent, name), "TextTitle", "TextDis/Texth", "TextSubtotal/Texth");
            Set(row, "txtDiscount", row.transform.Find("TextDis").GetComponent<Text>());
            Set(row, "txtSubtotal", row.transform.Find("TextSubtotal").GetComponent<Text>());
            Kids(Btn(row, "payBet"), Field).name = "ButtonBet";
            if (slots > 0) Set(row, "numsBtn", Many(slots, n => Slot(row.transform, "Num" + n)));
            return row;
        }

        /// <summary>The root, its lobby and the game panel of the layout "Screen" asks for, inactive until Open.</summary>
        protected void Build()
        {
            Scene = new GameObject("Scene");
            Scene.SetActive(false);
            Root = Part<UIGame40Root>(Scene.transform, "Lottery");
            Root.betNums = new Sprite[10];
            Lobby = Part<UILotteryGamePage>(Root.transform, "Lobby");
            Set(Lobby, "gameBtn", Many(15, i => { var b = Part<Button>(Lobby.transform, "Game" + i); b.gameObject.AddComponent<Image>(); return b; }));
            Set(Lobby, "gameSprite", new Sprite[15]);
            bool landscape = PlayerPrefs.GetInt("Screen") == 1;
            Panel = new GameObject(landscape ? "Game" : "GamePage").transform;
            Panel.SetParent(new GameObject(landscape ? "RootH" : "RootV").transform);
            Panel.parent.SetParent(Root.transform);
            Part<Button>(Panel, "ImageMask");
            Keys = Kids(Part<UIGame40Keys>(Panel, "KeyS"), "GameObjectPay/ButtonBet/TextNum", "GameObjectPay/ButtonBet/TextS", "GameObjectPay/TextPay", "GameObjectPay/TextPayOut");
            Set(Keys, "numItems", Many(10, d => Part<ButtonPointerDown>(Keys.transform, d.ToString()).gameObject));
            foreach (var name in new[] { "luckly", "AddSlip", "LastAmount" }) Kids(Btn(Keys, name), "Text").gameObject.AddComponent<Image>();
            Kids(Btn(Keys, "payBet"), "TextS");
            for (int i = 0; i < 2; i++)
            {
                var slip = Part<GameSlipItem>(Panel, "Slip" + i);
                slip.gameObject.AddComponent<Image>();
                Set(slip, "itemNum", Many(4, n => Kids(Part<Text>(slip.transform, "Num" + n), "TextNum").gameObject));
                Set(slip, "oddsText", Many(3, n => Part<Text>(slip.transform, "Odds" + n)));
            }
            Set(Root, "returnButtons", new[] { Part<Button>(Panel, "Return") });
        }

        /// <summary>The room-enter reply's lottery state (country 1, its rooms); the scene shown and started.</summary>
        protected void Open(params oneRoom[] rooms)
        {
            Set(Root, PlayerPrefs.GetInt("Screen") == 1 ? "gamePagesH" : "gamePagesV", Pages);
            var status = new SC_SUBS_GAME_STATUS
            {
                countryType = 1, gameUniqueId = "P-100", dateStr = "20180816", roomLists = rooms,
                countryList = new[] { new oneCountry { countryType = 1, roomTypeList = rooms.Select(r => r.roomType).ToArray() } },
            };
            var body = new ClientProto.SC_CMD_ROOM_ENTER_body { result = true, gameid = "40" };
            body.roomInfo.fixRoomPrivate = JsonUtility.ToJson(status);
            LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnterInfo(body);
            Scene.SetActive(true);
            Frames(1);
        }

        /// <summary>The lobby's button of a game (quick bet on button 0), then a frame.</summary>
        protected void Enter(int gameId)
        {
            Get<Button[]>(Lobby, "gameBtn")[gameId == 14 ? 0 : gameId].onClick.Invoke();
            Frames(1);
        }

        /// <summary>Room 1 or 2: stake x1000, 1,000 to 500,000; 10% off 4D, 5% 3D, 2% 2D; odds 3000x .. 70x; 1234 blocked.</summary>
        protected static oneRoom Room4D() => new oneRoom
        {
            roomType = 1, multiple = 1000, minBet = 1000, maxBet = 500000,
            disc = new roomDisc { disc_4d = 1000, disc_3d = 500, disc_2d = 200 },
            odds = Many(5, i => new roomOdds { betType = i + 1, odds = i == 0 ? 30000000 : i == 1 ? 4000000 : 700000 }),
            blockNum = new[] { new specalNumRoomOdds { betType = 1, detail = new[] { new specalNumRoomOddsDetail { specalNum = "1234" } } } },
            specailOdds = new specalNumRoomOdds[0],
        };

        protected static void Click(Button b) => b.onClick.Invoke();

        /// <summary>Keypad digits, each key pressed and released.</summary>
        protected void Type(string digits)
        {
            foreach (char d in digits)
            {
                var key = Get<GameObject[]>(Keys, "numItems")[d - '0'];
                key.GetComponent<ButtonPointerDown>().OnPointerUp(new PointerEventData(null) { pointerPress = key });
            }
        }

        /// <summary>A lottery game message (game "40") or a lobby message from the server, through the socket's dispatch.</summary>
        protected static void Reply(int subcmd, object data)
        {
            var msg = new ClientProto.SC_CMD_GAME_MESSAGE { gameid = "40", subcmd = subcmd };
            msg.body.privatedata = JsonUtility.ToJson(data);
            Receive(113, msg);
        }

        protected static void Receive(int cmd, object data)
        {
            NativeSocket.Receive("{\"cmd\":" + cmd + "," + JsonUtility.ToJson(data).Substring(1));
            NativeSocket.Update();
        }

        protected static string[] SentCmd(int cmd)
        {
            lock (NativeSocket.Sent) return NativeSocket.Sent.Where(m => m.StartsWith("{\"cmd\":" + cmd + ",")).ToArray();
        }

        /// <summary>The bets of each bet request sent (game "40", sub 1).</summary>
        protected static oneBet[][] SentBets() => SentCmd(113).Select(JsonUtility.FromJson<ClientProto.CS_CMD_GAME_MESSAGE>)
            .Where(m => m.gameid == "40" && m.subcmd == 1).Select(m => JsonUtility.FromJson<CS_SUBS_SEND_BET>(m.body.privatedata).betLists).ToArray();

        protected static void Ok() => PageManager.GetTopPageObject().transform.Find("mOkButton").GetComponent<Button>().onClick.Invoke();

        /// <summary>The text of the tips page or message box on top.</summary>
        protected static string TopText()
        {
            var top = PageManager.GetTopPageObject();
            return Txt(top.transform, top.GetComponent<UITipsPage>() != null ? "mTipsText" : "mMessageText");
        }
    }
}
