using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The lobby as its pages see it: the UI root, the pages' prefabs, the managers started as Boot starts them, a
    /// logged-in account, and the server's messages handed on by the socket stand-in.
    /// </summary>
    public abstract class LobbyUITest : EngineTest
    {
        readonly List<string> builtPaths = new List<string>();
        readonly bool vertical = LoginManager.IsVerticalMode;

        protected LobbyUITest()
        {
            new GameObject("DyUIRoot");
            new GameObject("Camera").AddComponent<Camera>();
            EngineLoop.Prefabs[PageManager.WaitTipsPagePrefab] = EngineLoop.Prefabs[PageManager.NetTipsPagePrefab] = new Type[0];
            EngineLoop.Prefabs["Prefabs/UI/MessageBoxPage"] = new[] { typeof(UIMessageBoxPage) };
            EngineLoop.Prefabs["Prefabs/UI/TipsPage"] = new[] { typeof(UITipsPage) };
            EngineLoop.Prefabs["Prefabs/UI/SendMailPage"] = new[] { typeof(UISendMailPage) };
            EngineLoop.Assets["SpriteAtlas/headAtlas"] = typeof(UnityEngine.U2D.SpriteAtlas);
            SocketManager.Init();
            LoginManager.GetInstance().Init();
            LobbyManager.GetInstance().Init();
            LoginManager.IsVerticalMode = false; // the landscape pages (LoginManager.Init picks the vertical ones)
            Receive("{'cmd':1,'body':{'result':true,'data':{'id':'1001','name':'player','icon':'1','coin':500000}}}");
            lock (NativeSocket.Sent) NativeSocket.Sent.Clear();
        }

        public override void Dispose()
        {
            foreach (var path in builtPaths) Object.DestroyImmediate(Resources.Load<GameObject>(path), true);
            PageManager.HeadAtlas = null;
            LoginManager.IsVerticalMode = vertical;
            // No heartbeat clock or pending state switch of this test reaches the next one.
            SetStatic(typeof(SocketManager), "lastGetHeartBeatTime", -1f);
            SetStatic(typeof(StateManager), "pendingStateName", null);
            base.Dispose();
        }

        /// <summary>The server's message (single quotes for double), handled as the socket hands it on.</summary>
        protected static void Receive(string json)
        {
            NativeSocket.Receive(json.Replace('\'', '"'));
            NativeSocket.Update();
        }

        /// <summary>A game's message (cmd 113) whose JSON travels as the text of body.privatedata.</summary>
        protected static void ReceiveGame(string gameId, int subcmd, string data)
            => Receive("{'cmd':113,'gameid':'" + gameId + "','subcmd':" + subcmd + ",'body':{'privatedata':" + Quoted(data) + "}}");

        protected static string Quoted(string json) => Newtonsoft.Json.JsonConvert.ToString(json.Replace('\'', '"'));

        protected static string[] Sent(int cmd)
        {
            lock (NativeSocket.Sent) return NativeSocket.Sent.Where(m => m.Contains("\"cmd\":" + cmd + ",") || m.EndsWith("\"cmd\":" + cmd + "}")).ToArray();
        }

        protected static string Loc(LocKeys key) => LocManager.GetInstance().GetText(key);

        /// <summary>The page's part of that name (the stand-in names a prefab's parts after their fields).</summary>
        protected static T Find<T>(Component page, string path) => page.transform.Find(path).GetComponent<T>();
        protected static T Find<T>(GameObject page, string path) => page.transform.Find(path).GetComponent<T>();
        protected static bool Active(Component page, string path) => page.transform.Find(path).gameObject.activeSelf;

        /// <summary>The UI prefab at this path, built anew from its components (their serialized parts filled).</summary>
        protected GameObject Prefab(string path, params Type[] components)
        {
            EngineLoop.Prefabs[path] = new[] { typeof(RectTransform) }.Concat(components).ToArray();
            Object.DestroyImmediate(Resources.Load<GameObject>(path), true);
            builtPaths.Add(path);
            return Resources.Load<GameObject>(path);
        }

        /// <summary>A part the layout puts under parent (a prefab of its own when parent is null).</summary>
        protected T Part<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = Prefab("Test/" + Guid.NewGuid().ToString("N"), typeof(T));
            go.name = name;
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go.GetComponent<T>();
        }

        protected T[] Parts<T>(GameObject parent, int count) where T : Component
            => Enumerable.Range(0, count).Select(i => Part<T>(parent, i.ToString())).ToArray();

        /// <summary>The page opened by its path as the code opens it, its prefab laid out by layout.</summary>
        protected GameObject Open(string path, Type page, Action<GameObject> layout = null)
        {
            GameObject prefab = Prefab(path, page);
            layout?.Invoke(prefab);
            return PageManager.OpenPage(path, false);
        }

        /// <summary>A click as the event system hands it to the object (Buttons and click listeners alike).</summary>
        protected static void Tap(Component c)
        {
            foreach (var h in c.gameObject.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData(null));
        }

        // The layout's serialized fields (art, pooled rows) and the statics a test must not leave behind.
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        protected static void Set(object target, string field, object value) => target.GetType().GetField(field, Any).SetValue(target, value);
        protected static T GetStatic<T>(Type type, string field) => (T)type.GetField(field, Any).GetValue(null);
        protected static void SetStatic(Type type, string field, object value) => type.GetField(field, Any).SetValue(null, value);
    }
}
