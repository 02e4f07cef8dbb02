using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The Domino table (game "5") as the game holds it: the logged-in account, the room of the
    /// room-enter reply, scene "5" with the skin's root prefab, and the table's pages. Prefabs are
    /// the stand-in's blank objects, with what the real ones hold that the code relies on: their
    /// lists filled (seats, pots, labels, art), the parts found by name, and no copy of a twin (the
    /// other orientation's table or jackpot panel). Game messages come in as the server sends them.
    /// </summary>
    public abstract class DominoTest : EngineTest
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        protected GameObject Table;

        protected DominoTest()
        {
            LoginManager.IsVerticalMode = false;
            SocketManager.Init();
            LMMonoSingleton<LoginManager>.GetInstance().InitMsgHandle();
            LMMonoSingleton<LobbyManager>.GetInstance().Init();
            EngineLoop.Prefabs[PageManager.MessageBoxPageAltPath()] = new[] { typeof(UIMessageBoxPage) };
            EngineLoop.Prefabs[PageManager.TipsPagePath()] = new[] { typeof(UITipsPage) };
            Prefab(PageManager.Game5ConfirmPagePrefab, typeof(Game5.UIGame5ConfirmPage), ConfirmParts);
            Prefab(PageManager.Game5JackpotPagePrefab, typeof(Game5.UIGame5JackpotPage));
            Prefab(PageManager.Game5BackPageAltPath(), typeof(Game5.UIGame5BackPage));
            Prefab(PageManager.TakeCoinPageAltPath(), typeof(UITakeCoinPage));
            Prefab(PageManager.Game5HistoryPagePrefab, typeof(Game5.UIGame5HistoryPage), "mHistoryPageItemArray*+Button", "mTable", "mTable/TableImage5");
            LogIn(50000);
        }

        /// <summary>The login reply (cmd 1): account 1001 "me" with these coins.</summary>
        protected static void LogIn(long coin) =>
            Receive("{\"cmd\":1,\"body\":{\"result\":true,\"gameId\":[5],\"data\":{\"id\":\"1001\",\"name\":\"me\",\"icon\":\"1\",\"coin\":" + coin + "}}}");

        public override void Dispose()
        {
            LoginManager.IsSkin11 = false;
            if (Table != null) StateManager.SwitchState("CStateHome", true);
            base.Dispose();
        }

        /// <summary>Lists whose items the code tells apart by name (the turn bar's actions, by index).</summary>
        static readonly Dictionary<string, string[]> ItemNames = new Dictionary<string, string[]>
        {
            ["mTurnOperTapArray"] = new[] { "BetButton", "CheckButton", "CallButton", "FoldButton", "AllInButton", "RaiseButton" },
            ["mGame4PlayerArray"] = Enumerable.Range(0, 7).Select(i => "Player (" + i + ")").ToArray(),
            ["mEmojAllSpriteLists"] = new[] { "wink_01", "wink_02", "cry_01" },
        };

        static readonly string[] ConfirmParts = new[] { "mAllInButton/Text+UGUIGame5LocText", "mBarObj" }
            .Concat(new[] { "mOnePotButton", "mThreePotButton", "mFivePotButton" }.SelectMany(b => new[] { b, b + "/Label+Text" })).ToArray();

        static readonly string[] TableParts = Enumerable.Range(0, 8).Select(i => "mGame5AllinChipsRoot*/" + (i == 0 ? "Chips" : "Chips (" + i + ")"))
            .Concat(new[] { "mGame5AllinChipsRoot*/ChipsCount", "mUserBar/mItems*/mAnimator/Glow", "Player*/mTalk/mContentEmotion+UISpriteAnimation", "Player*/mSitdownRootObj/jiantou" }).ToArray();

        static readonly string[] Game5Parts = TableParts.Concat(new[] { "mTable", "mTable/TableImage5" })
            .Concat(ItemNames["mTurnOperTapArray"].Select(b => "mTurnBar/" + b + "+Button")).ToArray();

        static readonly string[] PointParts = TableParts.Concat(Controller3D("m_3DController")).ToArray();

        /// <summary>The 3D table's chip stacks (copied from a mesh prefab) and cards.</summary>
        static string[] Controller3D(string at) => new[]
        {
            "/m_PlayerChipsItems*/m_ChipsPrefab+MeshFilter", "/m_SendChipsItems*/m_ChipsPrefab+MeshFilter", "/m_PoolChipsItems*/m_ChipsPrefab+MeshFilter",
            "/m_CardItems*/m_Cards*+MeshFilter", "/m_CardItems*+MeshRenderer",
        }.Select(p => at + p).ToArray();

        /// <summary>
        /// The room entered and the game state on (no state machine runs here: the switch only
        /// records its name), then scene "5" holding the table of the skin (the 3D one when
        /// LoginManager.IsSkin11).
        /// </summary>
        protected void Open(bool skin11, bool seated = true)
        {
            LoginManager.IsSkin11 = skin11;
            EnterRoom(seated);
            StateManager.ClearRegisteredStates();
            StateManager.SwitchState("CStateGame", true);
            EngineLoop.AddScene("5", "Camera", typeof(Camera));
            EngineLoop.AddScene("5", "DyUIRoot", typeof(Canvas));
            EngineLoop.AddScene("5", "Canvas", typeof(Canvas));
            EngineLoop.AddScene("5", "UGUIHelper", typeof(PointGame.UGUIHelper));
            SceneManager.LoadScene("5");
            Frames(1);
            if (skin11) PointPages();
            var prefab = skin11 ? Prefab("DominoStage/RootForPointGame", typeof(RootForPointGame), PointParts)
                                : Prefab("DominoStage/UIGame5Root", typeof(UIGame5Root), Game5Parts);
            Table = UnityEngine.Object.Instantiate(prefab, GameObject.Find("Canvas").transform);
            Frames(2);
        }

        /// <summary>The 3D skin's page prefabs, as the scene's UGUIHelper holds them.</summary>
        static void PointPages()
        {
            var helper = UnityEngine.Object.FindObjectOfType<PointGame.UGUIHelper>();
            foreach (var (field, type) in new[] { ("Confirm", typeof(PointGame.UIPointConfirmPage)), ("History", typeof(PointGame.UIPointHistoryPage)),
                ("Jackpot", typeof(PointGame.UIPointJackpotPage)), ("", typeof(PointGame.UIPointBackPage)) })
            {
                var prefab = Prefab("Prefabs/PointGame/PointGame" + (field == "" ? "Back" : field) + "Page", type,
                    field == "Confirm" ? ConfirmParts : field == "History" ? Controller3D("m_3DCtr").Append("mHistoryPageItemArray*+Button").ToArray() : new string[0]);
                typeof(PointGame.UGUIHelper).GetField("m_PointGame" + field + "PagePrefab", All).SetValue(helper, prefab);
            }
        }

        /// <summary>The room-enter (31) reply's room: five seats, me on chair 0 (or watching), bob on chair 1; Domino's room data.</summary>
        protected static void EnterRoom(bool seated = true) =>
            LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnterInfo(JsonUtility.FromJson<ClientProto.SC_CMD_ROOM_ENTER>(RoomEnter(seated ? 0 : -1)).body);

        /// <summary>The room-enter (31) reply, with me on this chair (none when negative).</summary>
        protected static string RoomEnter(int myChair)
        {
            string fix = "{\"minGold\":1000,\"maxGold\":40000,\"smallStake\":100,\"buyjackpot1\":500,\"buyjackpot2\":1000,\"buyjackpot3\":2000,\"royalFlushTimes\":100," +
                         "\"gameStatus\":{\"gameStatus\":0,\"logicSeq\":10,\"chairStatusList\":[],\"potShow\":[]}}";
            string me = myChair < 0 ? "" : "{\"id\":\"1001\",\"name\":\"me\",\"icon\":\"1\",\"chair\":" + myChair + ",\"jetton\":20000},";
            return "{\"cmd\":31,\"body\":{\"result\":true,\"gameid\":\"5\",\"roomid\":\"7\",\"roomInfo\":{\"roomId\":\"7\",\"roomtype\":1,\"maxmember\":5,\"fixRoomPrivate\":" + Quote(fix) + "}," +
                   "\"memberlist\":[" + me + "{\"id\":\"2002\",\"name\":\"bob\",\"icon\":\"2\",\"chair\":1,\"jetton\":15000}]}}";
        }

        /// <summary>A hand starts (sub 7): me and bob play, bob deals, both posted the 100 blind.</summary>
        protected static void StartHand()
        {
            string seat = "{\"charId\":C,\"playerNickName\":\"N\",\"bIsSet\":true,\"totalJetton\":100,\"allPacketJetton\":J,\"betType\":7,\"iTurnJetton\":100,\"isPlaying\":true}";
            Game(7, "{\"button\":1,\"gameUniqueId\":77,\"logicSeq\":12,\"playerIdList\":[" + seat.Replace("C", "0").Replace("N", "me").Replace("J", "19900") + "," +
                    seat.Replace("C", "1").Replace("N", "bob").Replace("J", "14900") + "]}");
            Frames(20);
        }

        /// <summary>A message from the server, dispatched at once.</summary>
        protected static void Receive(string json) { NativeSocket.Receive(json); NativeSocket.Update(); }

        /// <summary>A Domino game message (cmd 113, game "5") with its sub-command and private data.</summary>
        protected static void Game(int subcmd, string privatedata) =>
            Receive("{\"cmd\":113,\"gameid\":\"5\",\"subcmd\":" + subcmd + ",\"body\":{\"privatedata\":" + Quote(privatedata) + "}}");

        protected static string Quote(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

        protected GameObject Part(string path) => Table.transform.Find(path)?.gameObject ?? throw new Exception("no part " + path);

        /// <summary>The page opened from this prefab name (the newest one).</summary>
        protected static Transform Page(string name) =>
            UnityEngine.Object.FindObjectsOfType<Transform>().LastOrDefault(t => t.name.StartsWith(name)) ?? throw new Exception("no page " + name);

        protected string TextOf(string path) => Label(Part(path).transform);

        /// <summary>What a label shows: a UI Text's or a 3D TextMesh's text.</summary>
        protected static string Label(Transform t) => t.GetComponent<Text>() != null ? t.GetComponent<Text>().text : t.GetComponent<TextMesh>().text;

        /// <summary>A click as the UI delivers it: a Button's, or the event system's on a click relay.</summary>
        protected static void Tap(GameObject target)
        {
            if (target.GetComponent<Button>() != null) target.GetComponent<Button>().onClick.Invoke();
            else target.GetComponent<EventTriggerListener>().OnPointerClick(null);
        }

        protected static void Tap(Transform page, string button) => Tap(page.Find(button).gameObject);

        /// <summary>The private data of each game message (cmd 113) sent with this sub-command.</summary>
        protected static string[] SentGame(int subcmd)
        {
            lock (NativeSocket.Sent)
                return NativeSocket.Sent.Select(m => JsonUtility.FromJson<ClientProto.CS_CMD_GAME_MESSAGE>(m))
                    .Where(m => m.cmd == 113 && m.subcmd == subcmd).Select(m => m.body.privatedata).ToArray();
        }

        /// <summary>The bets sent (sub 4) as "type:amount".</summary>
        protected static string[] Bets() => SentGame(4).Select(b => JsonUtility.FromJson<DominoProto.CS_SUBS_SEND_BET>(b))
            .Select(b => b.betType + ":" + b.betCount).ToArray();

        // ---- prefabs

        static int assets;

        /// <summary>The prefab at a path as the stand-in builds it, with its lists filled and its named parts.</summary>
        protected static GameObject Prefab(string path, Type type, params string[] parts)
        {
            EngineLoop.Prefabs[path] = new[] { type };
            var prefab = Resources.Load<GameObject>(path);
            if (prefab.GetComponent<RectTransform>() == null) prefab.AddComponent<RectTransform>();
            DropTwins(prefab);
            Wire(prefab, 2);
            foreach (var part in parts)
            {
                int plus = part.IndexOf('+');
                Type extra = plus < 0 ? typeof(Image) : new[] { typeof(GameObject), typeof(Button), typeof(UIGame5Root) }
                    .Select(a => a.Assembly.GetTypes().FirstOrDefault(t => t.Name == part.Substring(plus + 1))).First(t => t != null);
                Child(prefab, plus < 0 ? part : part.Substring(0, plus), extra);
            }
            return prefab;
        }

        /// <summary>A new blank prefab object carrying these components (a UI object).</summary>
        static GameObject Asset(string name, params Type[] types)
        {
            string path = "DominoStage/" + (++assets) + "/" + name;
            EngineLoop.Prefabs[path] = new[] { typeof(RectTransform) }.Concat(types).ToArray();
            return Resources.Load<GameObject>(path);
        }

        /// <summary>Children by path, made when missing, the last carrying `extra`; a part ending in '*' stands for each child whose name starts so.</summary>
        static void Child(GameObject parent, string path, Type extra)
        {
            int slash = path.IndexOf('/');
            string part = slash < 0 ? path : path.Substring(0, slash);
            var targets = new List<Transform>();
            if (part.EndsWith("*"))
                targets.AddRange(parent.transform.Cast<Transform>().Where(c => c.name.StartsWith(part.TrimEnd('*'))));
            else
            {
                var next = parent.transform.Find(part);
                if (next == null) (next = Asset(part).transform).SetParent(parent.transform, false);
                targets.Add(next);
            }
            foreach (var t in targets)
            {
                if (slash >= 0) Child(t.gameObject, path.Substring(slash + 1), extra);
                else if (t.gameObject.GetComponent(extra) == null) t.gameObject.AddComponent(extra);
            }
        }

        static void DropTwins(GameObject root)
        {
            foreach (var c in root.GetComponentsInChildren<Component>(true))
            {
                if (c == null || c is Transform) continue;
                for (var t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
                    foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                        if (f.FieldType == c.GetType() && f.GetValue(c) is Component twin && twin != c)
                        {
                            f.SetValue(c, null);
                            UnityEngine.Object.DestroyImmediate(twin.gameObject);
                        }
            }
        }

        /// <summary>Fills each empty serialized list of objects in the tree with blank filled children (art with placeholders), and empty material and mesh fields.</summary>
        static void Wire(GameObject root, int depth)
        {
            foreach (var c in root.GetComponentsInChildren<Component>(true).ToArray())
            {
                if (c == null || c is Transform) continue;
                for (var t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
                    foreach (var f in t.GetFields(All | BindingFlags.DeclaredOnly))
                    {
                        if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.IsInitOnly) continue;
                        if (f.GetValue(c) == null && (f.FieldType == typeof(Material) || f.FieldType == typeof(Mesh)))
                            f.SetValue(c, Resources.Load("DominoStage/" + f.Name, f.FieldType));
                        Type element = f.FieldType.IsArray ? f.FieldType.GetElementType()
                            : f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : null;
                        if (element == null || !typeof(UnityEngine.Object).IsAssignableFrom(element)) continue;
                        if (f.GetValue(c) is IList old && old.Cast<object>().Any(x => x != null)) continue;
                        string[] names = ItemNames.TryGetValue(f.Name, out var given) ? given : null;
                        bool objects = element == typeof(GameObject) || typeof(Component).IsAssignableFrom(element);
                        int n = names?.Length ?? (f.Name == "m_FakeCardInMid" || f.Name == "m_CardMesh" || f.Name == "cardForntTexture" ? 28 : f.Name == "m_Cards" ? 4 : objects ? 7 : 60);
                        var list = f.FieldType.IsArray ? (IList)Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(f.FieldType);
                        for (int i = 0; i < n; i++)
                        {
                            string name = names != null ? names[i] : f.Name + i;
                            UnityEngine.Object item;
                            if (!objects) item = Resources.Load("DominoStage/" + name, element);
                            else
                            {
                                var go = Asset(name, element == typeof(GameObject) || element == typeof(Transform) ? new Type[0] : new[] { element });
                                go.transform.SetParent(c.transform, false);
                                if (depth > 0) Wire(go, depth - 1);
                                item = element == typeof(GameObject) ? go : (UnityEngine.Object)go.GetComponent(element) ?? go.transform;
                            }
                            if (f.FieldType.IsArray) list[i] = item; else list.Add(item);
                        }
                        f.SetValue(c, list);
                    }
            }
        }
    }
}
