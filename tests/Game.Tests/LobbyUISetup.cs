using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Game.Tests
{
    /// <summary>The lobby scene with a logged-in account.</summary>
    public abstract class LobbyUITest : EngineTest
    {
        readonly bool vertical = LoginManager.IsVerticalMode;

        protected LobbyUITest()
        {
            HostTables();
            SocketManager.Init();
            LoginManager.GetInstance().Init();
            LobbyManager.GetInstance().Init();
            Receive("{'cmd':1,'body':{'result':true,'data':{'id':'1001','name':'player','icon':'1','coin':500000},'isShowCashier':true}}");
            SceneManager.LoadScene("Lobby");
            Frames(1);
            lock (NativeSocket.Sent) NativeSocket.Sent.Clear();
        }

        public override void Dispose()
        {
            PageManager.HeadAtlas = null;
            LoginManager.IsVerticalMode = vertical;
            // No heartbeat clock or pending state switch of this test reaches the next one.
            Set(typeof(SocketManager), "lastGetHeartBeatTime", -1f);
            Set(typeof(StateManager), "pendingStateName", null);
            base.Dispose();
        }

        protected static string Loc(LocKeys key) => LocManager.GetInstance().GetText(key);

        /// <summary>The page's part of that name (the stand-in names a prefab's parts after their fields).</summary>
        protected static T Find<T>(Component page, string path) => page.transform.Find(path).GetComponent<T>();
        protected static T Find<T>(GameObject page, string path) => page.transform.Find(path).GetComponent<T>();
        protected static bool Active(Component page, string path) => page.transform.Find(path).gameObject.activeSelf;

        protected static void Press(string button)
        {
            Tap(GameObject.Find("DyUIRoot/Lobby/Buttons/" + button).transform);
            Frames(1);
        }

        protected static T Page<T>(string name) => GameObject.Find("DyUIRoot/Lobby").transform.Find("Pages/" + name).GetComponent<T>();

        /// <summary>A click as the event system hands it to the object (Buttons and click listeners alike).</summary>
        protected static void Tap(Component c)
        {
            foreach (var h in c.gameObject.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData(null));
        }
    }
}
