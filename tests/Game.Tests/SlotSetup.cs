using System;
using System.Linq;
using u;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>A slot table entered from the lobby by the room-enter reply, the player "1001" logged in.</summary>
    public abstract class SlotTest : EngineTest
    {
        protected const string Me = "1001";
        protected GameObject Root;

        protected SlotTest()
        {
            LoginManager.IsVerticalMode = false;
            StartOnHostTables();
            Receive("{'cmd':1,'body':{'result':true,'gameId':[17,18,19,20],'data':{'id':'1001','name':'me','icon':'1','coin':100000}}}");
        }

        public override void Dispose()
        {
            StateManager.ExitAllStates();
            StateManager.SwitchState("CStateHome", true);
            AssetBundleManager.UnloadAllBundles();
            base.Dispose();
        }

        /// <summary>The room-enter reply of room 7 with this table and the one player.</summary>
        protected void Enter(string gameId, object table, string player = Me, long jetton = 5000)
        {
            EnterFromLobby("{'cmd':31,'body':{'result':true,'gameid':'" + gameId + "','roomid':'7','roomInfo':{'roomId':'7','fixRoomPrivate':" + Quoted(JsonUtility.ToJson(table)) + "}," +
                    "'memberlist':[{'id':'" + player + "','name':'me','icon':'1','jetton':" + jetton + "}]}}");
            Root = GameObject.Find("UIGame" + gameId + "Root");
            lock (NativeSocket.Sent) NativeSocket.Sent.Clear();
        }

        protected static void Server(string gameId, int sub, object body, int frames = 1)
        {
            ReceiveGame(gameId, sub, JsonUtility.ToJson(body));
            Frames(frames - 1);
        }

        /// <summary>The server's single-game global message (cmd 302), the record pages' reply.</summary>
        protected static void Global(string gameId, int sub, object body) =>
            Receive("{'cmd':302,'body':{'gameId':'" + gameId + "','subMsgId':" + sub + ",'subMsg':" + Quoted(JsonUtility.ToJson(body)) + "}}");

        protected GameObject Find(string path) => Root.transform.Find(path)?.gameObject ?? throw new Exception("no " + path);
        protected T Get<T>(string path) where T : Component => Find(path).GetComponent<T>();
        protected void Click(string path) => Press(Get<Button>(path));
        protected string Text(string path) => Get<Text>("m_GameTextScp/" + path).text;
        protected string Chips => Get<Text>("m_PlayerInfoScp/m_PlayerChipsText").text;
        protected static string TopPage() => PageManager.GetTopPageName();
        protected static void ConfirmTopBox() => Press(PageManager.GetTopPage().transform.Find("mOkButton").GetComponent<Button>());

        /// <summary>Presses a spin button: a short press, or held for the given seconds.</summary>
        protected static void Press(GameObject button, float held = 0f)
        {
            var ev = new PointerEventData(null);
            foreach (var h in button.GetComponents<IPointerDownHandler>()) h.OnPointerDown(ev);
            if (held > 0) Frames((int)Math.Ceiling(held / 0.1f) + 1, 0.1f);
            foreach (var h in button.GetComponents<IPointerUpHandler>()) h.OnPointerUp(ev);
        }

        /// <summary>Each reel's images (m_ScrollImg0 to 8 under the reels at this path), bottom to top, by sprite name.</summary>
        protected string[] Shown(string reels) => Enumerable.Range(0, 3)
            .Select(r => string.Join(" ", Enumerable.Range(0, 3).Select(j => Get<Image>(reels + "/m_ScrollImg" + (r * 3 + j)).sprite?.name))).ToArray();

        /// <summary>The round id shown pressed: the record page of that round, its query sent.</summary>
        protected GameObject RecordPage()
        {
            Click("m_GameTextScp/m_GameUniqueIdText");
            return PageManager.GetTopPage();
        }
    }
}
