using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>
    /// The card games' tables as the program reaches them: the lobby's handlers registered, the player logged in
    /// through the server's login reply, the room-enter body the lobby keeps, the game's scene (named by its game
    /// id) with the root on an object. Server messages go through the real dispatch (NativeSocket.Receive).
    /// </summary>
    public abstract class CardGameTest : EngineTest
    {
        protected const string Me = "p1";
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        static Dictionary<string, UnityEngine.Object> BundleAssets => (Dictionary<string, UnityEngine.Object>)typeof(u.AssetBundleManager).GetField("loadedAssets", Any).GetValue(null);
        readonly List<string> bundled = new List<string>();

        protected CardGameTest()
        {
            LoginManager.IsVerticalMode = false;
            SocketManager.Init();
            LMMonoSingleton<LoginManager>.GetInstance().InitMsgHandle();
            LMMonoSingleton<LobbyManager>.GetInstance().Init();
            foreach (var page in new[] { PageManager.NetTipsPagePrefab, PageManager.WaitTipsPagePrefab }) EngineLoop.Prefabs[page] = new Type[0];
            EngineLoop.Prefabs["Prefabs/UI/TipsPage"] = new[] { typeof(UITipsPage) };
            EngineLoop.Prefabs["Prefabs/UI/MessageBoxPage"] = new[] { typeof(UIMessageBoxPage) };
            EngineLoop.Assets["SpriteAtlas/headAtlas"] = typeof(UnityEngine.U2D.SpriteAtlas);
        }

        public override void Dispose()
        {
            foreach (var name in bundled) BundleAssets.Remove(name);
            base.Dispose();
            SocketManager.ResetHeartBeatTime(); // no heartbeat clock left running into the next test
        }

        protected static void Receive(string json) { NativeSocket.Receive(json); NativeSocket.Update(); Frames(1); }

        /// <summary>A game message: cmd 113 with the game's own JSON as body.privatedata.</summary>
        protected static void GameMessage(string gameId, int subcmd, string privateJson) =>
            Receive("{\"cmd\":113,\"gameid\":\"" + gameId + "\",\"subcmd\":" + subcmd + ",\"body\":{\"privatedata\":" + JsonConvert.ToString(privateJson) + "}}");

        protected static void LogIn(long coin) =>
            Receive("{\"cmd\":1,\"body\":{\"result\":true,\"data\":{\"id\":\"" + Me + "\",\"name\":\"me\",\"icon\":\"1\",\"coin\":" + coin + "}}}");

        /// <summary>The room-enter body the lobby keeps from the server's reply (four seats).</summary>
        protected static void EnterRoom(string gameId, string roomId, string fixRoomPrivate, string members = "[]") =>
            LMMonoSingleton<LobbyManager>.GetInstance().RoomEnterBody = JsonUtility.FromJson<ClientProto.SC_CMD_ROOM_ENTER_body>(
                "{\"result\":true,\"gameid\":\"" + gameId + "\",\"roomid\":\"" + roomId + "\",\"roomInfo\":{\"roomId\":\"" + roomId +
                "\",\"maxmember\":4,\"fixRoomPrivate\":" + JsonConvert.ToString(fixRoomPrivate) + "},\"memberlist\":" + members + "}");

        /// <summary>The game's scene, named by its game id: the camera and the UI root the pages open under.</summary>
        protected static void Scene(string gameId)
        {
            EngineLoop.Scenes[gameId] = new List<(string, Type[])> { ("Camera", new[] { typeof(Camera) }), ("DyUIRoot", new[] { typeof(Canvas) }) };
            SceneManager.LoadScene(gameId);
            Frames(1);
        }

        /// <summary>
        /// An object of the scene carrying T, built as the scene holds it (serialized fields filled); wire adds what
        /// the stand-in's blank objects lack (icons, arrays, named children) before it wakes up.
        /// </summary>
        protected static T Place<T>(Action<T> wire = null) where T : Component
        {
            var shelf = new GameObject("shelf");
            shelf.SetActive(false);
            var placed = Filled<T>(shelf.transform);
            placed.name = typeof(T).Name;
            wire?.Invoke(placed);
            placed.transform.SetParent(null);
            UnityEngine.Object.Destroy(shelf);
            Frames(1);
            return placed;
        }

        protected static T Filled<T>(Transform parent) where T : Component
        {
            EngineLoop.Prefabs["Tests/" + typeof(T).FullName] = new[] { typeof(T) };
            return UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Tests/" + typeof(T).FullName), parent).GetComponent<T>();
        }

        /// <summary>A prefab that ships in a downloaded bundle, as the bundle manager holds it once loaded.</summary>
        protected void Bundled(string name, params Type[] components)
        {
            EngineLoop.Prefabs["Tests/Bundle/" + name] = components;
            var prefab = Resources.Load<GameObject>("Tests/Bundle/" + name);
            prefab.name = name;
            BundleAssets[name.ToLower()] = prefab;
            bundled.Add(name.ToLower());
        }

        /// <summary>A part of a prefab (a child carrying T), as the prefab holds it; the same part on every call.</summary>
        protected static T Part<T>(GameObject prefab, string name) where T : Component
        {
            EngineLoop.Prefabs["Tests/Parts/" + prefab.name + "/" + name] = new[] { typeof(T) };
            var part = Resources.Load<GameObject>("Tests/Parts/" + prefab.name + "/" + name);
            part.name = name;
            part.transform.SetParent(prefab.transform);
            return part.GetComponent<T>();
        }

        protected static GameObject Child(Component parent, string name, params Type[] components)
        {
            var child = new GameObject(name, components);
            child.transform.SetParent(parent.transform);
            return child;
        }

        protected static T[] Many<T>(Component parent, int n) where T : Component =>
            Enumerable.Range(0, n).Select(i => Child(parent, typeof(T).Name + i, typeof(T)).GetComponent<T>()).ToArray();

        protected static Sprite[] Sprites(string folder, int n) => Enumerable.Range(0, n).Select(i => Resources.Load<Sprite>(folder + "/" + i)).ToArray();

        protected static T Field<T>(object owner, string name) => (T)Member(owner, name).GetValue(owner);
        protected static void Wire(object owner, string name, object value) => Member(owner, name).SetValue(owner, value);

        static FieldInfo Member(object owner, string name)
        {
            for (var t = owner.GetType(); t != null; t = t.BaseType)
                if (t.GetField(name, Any | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
            throw new ArgumentException(name);
        }

        /// <summary>The game messages sent with this game id and sub-command, as their private JSON.</summary>
        protected static string[] SentGame(string gameId, int subcmd)
        {
            lock (NativeSocket.Sent)
                return NativeSocket.Sent.Select(s => JsonUtility.FromJson<ClientProto.CS_CMD_GAME_MESSAGE>(s))
                    .Where(m => m.cmd == 113 && m.gameid == gameId && m.subcmd == subcmd).Select(m => m.body.privatedata).ToArray();
        }

        protected static string[] SentCmd(int cmd) { lock (NativeSocket.Sent) return NativeSocket.Sent.Where(s => JsonUtility.FromJson<ClientProto.CS_CMD_GAME_MESSAGE>(s).cmd == cmd).ToArray(); }

        protected static T Top<T>() => PageManager.GetTopPage().GetComponent<T>();
        protected static string Tip() => Text(Top<UITipsPage>(), "mTipsText");
        protected static string Text(object owner, string field) => Field<Text>(owner, field).text;
        protected static bool Shown(object owner, string field) => Field<object>(owner, field) is GameObject g ? g.activeSelf : Field<Component>(owner, field).gameObject.activeSelf;
        protected static void Press(object owner, string button) => Field<Button>(owner, button).onClick.Invoke();
        protected static LocManager L => LMMonoSingleton<LocManager>.GetInstance();
    }
}
