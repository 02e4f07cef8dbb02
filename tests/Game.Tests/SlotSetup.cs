using System;
using System.Linq;
using System.Reflection;
using u;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>
    /// A slot table as the host holds it: the game's scene (camera, UI root, the game's root) and the pages it opens, the
    /// player "1001" logged in, the room-enter reply stored and the game state entered, which loads the scene. Server game
    /// messages go through SocketManager's dispatch to LobbyManager, which fires them on channel 9.
    /// </summary>
    public abstract class SlotTest : EngineTest
    {
        protected const string Me = "1001";
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        protected GameObject Root;

        protected SlotTest()
        {
            EngineLoop.Prefabs[PageManager.NetTipsPagePrefab] = EngineLoop.Prefabs[PageManager.WaitTipsPagePrefab] = new Type[0];
            EngineLoop.Prefabs["Prefabs/UI/MessageBoxPage"] = EngineLoop.Prefabs["Prefabs/Special/MessageBoxPageVertical"] = new[] { typeof(UIMessageBoxPage) };
            EngineLoop.Prefabs["Prefabs/UI/TipsPage"] = EngineLoop.Prefabs["Prefabs/Special/TipsPageVertical"] = new[] { typeof(UITipsPage) };
            EngineLoop.Assets["SpriteAtlas/headAtlas"] = typeof(UnityEngine.U2D.SpriteAtlas);
            LoginManager.IsVerticalMode = false;
            SocketManager.Init();
            LMMonoSingleton<LobbyManager>.GetInstance().Init();
            LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo = new ClientProto.AccountBaseInfo { id = Me, name = "me", coin = 100000 };
        }

        protected static Type GameType(string name) => typeof(LobbyManager).Assembly.GetType(name, true);

        /// <summary>Stores the room-enter reply and enters the game state; dress sets up what the scene's editor would have.</summary>
        protected void Enter(string gameId, string rootType, object table, string player = Me, long jetton = 5000, Action<GameObject> dress = null)
        {
            if (!EngineLoop.Scenes.ContainsKey(gameId))
            {
                EngineLoop.AddScene(gameId, "Camera", typeof(Camera));
                EngineLoop.AddScene(gameId, "DyUIRoot", typeof(Canvas));
                EngineLoop.AddScene(gameId, rootType, GameType(rootType));
            }
            LMMonoSingleton<LobbyManager>.GetInstance().RoomEnterBody = new ClientProto.SC_CMD_ROOM_ENTER_body
            {
                result = true, gameid = gameId, roomid = "7",
                roomInfo = new ClientProto.FixRoomInfo { roomId = "7", fixRoomPrivate = JsonUtility.ToJson(table) },
                memberlist = new[] { new ClientProto.RoomMember { id = player, name = "me", icon = "1", jetton = jetton } },
            };
            UnityEngine.Events.UnityAction<Scene, LoadSceneMode> loaded = null;
            loaded = (scene, mode) => { SceneManager.sceneLoaded -= loaded; dress?.Invoke(GameObject.Find(rootType)); };
            SceneManager.sceneLoaded += loaded;
            StateManager.ExitAllStates();
            StateManager.RegisterState(CStateGame.StateName, new CStateGame());
            StateManager.SwitchState(CStateGame.StateName, true);
            Frames(2);
            Root = GameObject.Find(rootType);
            lock (NativeSocket.Sent) NativeSocket.Sent.Clear();
        }

        /// <summary>A game message from the server (cmd 113), through the socket's dispatch.</summary>
        protected static void Server(string gameId, int sub, object body, int frames = 1)
        {
            NativeSocket.Receive("{\"cmd\":113,\"gameid\":\"" + gameId + "\",\"subcmd\":" + sub + ",\"body\":{\"privatedata\":" + Quote(body) + "}}");
            NativeSocket.Update();
            Frames(frames);
        }

        /// <summary>The server's single-game global message (cmd 302), the record pages' reply.</summary>
        protected static void Global(string gameId, int sub, object body)
        {
            NativeSocket.Receive("{\"cmd\":302,\"body\":{\"gameId\":\"" + gameId + "\",\"subMsgId\":" + sub + ",\"subMsg\":" + Quote(body) + "}}");
            NativeSocket.Update();
            Frames(1);
        }

        static string Quote(object body) => System.Text.Json.JsonSerializer.Serialize(JsonUtility.ToJson(body));

        protected static string[] SentSub(int sub) => SentCmd(113).Where(m => m.Contains("\"subcmd\":" + sub + ",")).ToArray();
        protected static string[] SentCmd(int cmd)
        {
            lock (NativeSocket.Sent) return NativeSocket.Sent.Where(m => m.StartsWith("{\"cmd\":" + cmd + ",") || m.StartsWith("{\"cmd\":" + cmd + "}")).ToArray();
        }

        protected GameObject Find(string path) => Root.transform.Find(path)?.gameObject ?? throw new Exception("no " + path);
        protected T Get<T>(string path) where T : Component => Find(path).GetComponent<T>();
        protected void Click(string path) => Get<Button>(path).onClick.Invoke();
        protected string Text(string path) => Get<Text>("m_GameTextScp/" + path).text;
        protected string Chips => Get<Text>("m_PlayerInfoScp/m_PlayerChipsText").text;
        protected static string TopPage() => PageManager.GetTopPageName();
        protected static void ConfirmTopBox() => PageManager.GetTopPage().transform.Find("mOkButton").GetComponent<Button>().onClick.Invoke();
        protected static Component Part(GameObject go, string type) => go.GetComponents<MonoBehaviour>().First(c => c.GetType().Name == type);

        /// <summary>Presses a spin button: a short press, or held for the given seconds.</summary>
        protected static void Press(GameObject button, float held = 0f)
        {
            var ev = new PointerEventData(null);
            foreach (var h in button.GetComponents<IPointerDownHandler>()) h.OnPointerDown(ev);
            if (held > 0) Frames((int)Math.Ceiling(held / 0.1f) + 1, 0.1f);
            foreach (var h in button.GetComponents<IPointerUpHandler>()) h.OnPointerUp(ev);
        }

        /// <summary>What the scene's editor puts in an array field: children carrying T, or sprites, by name.</summary>
        protected static T[] Array<T>(Component owner, string field, int n) where T : UnityEngine.Object
            => Array<T>(owner, field, Enumerable.Range(0, n).Select(i => field + i).ToArray());

        protected static T[] Array<T>(Component owner, string field, params string[] names) where T : UnityEngine.Object
        {
            var items = names.Select(name =>
            {
                var item = typeof(T) == typeof(Sprite) ? (T)(object)Resources.Load<Sprite>(name) : new GameObject().AddComponent(typeof(T)) as T;
                if (item is Component c) c.transform.SetParent(owner.transform, false);
                item.name = name;
                return item;
            }).ToArray();
            owner.GetType().GetField(field, Any).SetValue(owner, items);
            return items;
        }

        /// <summary>The dragon reels (UIGame20ScrollReal) as the scene holds them: 3 frames per colour, 3 images per reel.</summary>
        protected static Image[] DressReels(GameObject reels)
        {
            var reel = Part(reels, "UIGame20ScrollReal");
            foreach (var c in new[] { "Blue", "Gray", "Red", "Gold" }) Array<Sprite>(reel, "m_DragonSpt" + c, c + "0", c + "1", c + "2");
            Array<Image>(reel, "m_ScrollImgV", 9);
            return Array<Image>(reel, "m_ScrollImg", 9);
        }

        /// <summary>Each reel's images, bottom to top, by sprite name.</summary>
        protected static string[] Shown(Image[] images)
            => Enumerable.Range(0, 3).Select(r => string.Join(" ", Enumerable.Range(0, 3).Select(j => images[r * 3 + j].sprite?.name))).ToArray();

        /// <summary>A record page as the lobby's history would open it (that opener is not in the tree), its query sent.</summary>
        protected static Component RecordPage(string type, string query, params object[] args)
        {
            var t = GameType(type);
            EngineLoop.Prefabs[t.Name] = new[] { t };
            new GameObject("DyUIRoot").AddComponent<Canvas>();
            var page = PageManager.OpenPage(t.Name).GetComponent(t);
            t.GetMethod(query, Any).Invoke(page, args);
            return page;
        }
    }
}
