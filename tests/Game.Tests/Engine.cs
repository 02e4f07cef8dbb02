using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>A new engine stand-in state for each test: no objects, time zero, prefs in a new temp folder.</summary>
    public abstract class EngineTest : IDisposable
    {
        protected EngineTest()
        {
            EngineLoop.Reset();
            EngineLoop.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
            NativeSocket.Close();
            lock (NativeSocket.Sent) NativeSocket.Sent.Clear();
            Debug.Quiet = true;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        }

        protected static void Frames(int n, float seconds = 0.1f) => EngineLoop.Step(seconds, n);

        /// <summary>The host's tables, with the bundle groups put where the bundle manager reads them.</summary>
        protected static void HostTables() => Program.LoadTables((string)typeof(u.AssetBundleManager)
            .GetField("persistentPath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));

        /// <summary>The program's managers started as Boot starts them, on the host's tables, with the bundle groups on the
        /// device indexed as the start's download state indexes them.</summary>
        protected static void StartOnHostTables()
        {
            HostTables();
            u.AssetBundleManager.ScanBundleDirectories();
            SocketManager.Init();
            LMMonoSingleton<LoginManager>.GetInstance().InitMsgHandle();
            LMMonoSingleton<LobbyManager>.GetInstance().Init();
        }

        /// <summary>In the lobby (the game state registered as Boot registers it), the room-enter reply switches to the
        /// game state, which loads the game's scene.</summary>
        protected static void EnterFromLobby(string roomEnterReply)
        {
            StateManager.ExitAllStates();
            StateManager.ClearRegisteredStates();
            StateManager.RegisterState(u.CStateGame.StateName, new u.CStateGame());
            StateManager.SwitchState("CStateHome", true);
            Receive(roomEnterReply);
            StateManager.Update();
            Frames(2);
        }

        /// <summary>A server message (single quotes stand for double ones), handed on as the socket hands it, then a frame.</summary>
        protected static void Receive(string json) { NativeSocket.Receive(json.Replace('\'', '"')); NativeSocket.Update(); Frames(1); }

        /// <summary>A game's message (cmd 113) whose own JSON travels as the text of body.privatedata.</summary>
        protected static void ReceiveGame(string gameId, int subcmd, string data) =>
            Receive("{'cmd':113,'gameid':'" + gameId + "','subcmd':" + subcmd + ",'body':{'privatedata':" + Quoted(data) + "}}");

        /// <summary>JSON (single quotes for double) as the text of a JSON string.</summary>
        protected static string Quoted(string json) => Newtonsoft.Json.JsonConvert.ToString(json.Replace('\'', '"'));

        /// <summary>What the program logs to the console while it does this.</summary>
        protected static string LogOf(Action act)
        {
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Debug.Quiet = false;
            Console.SetOut(log);
            try { act(); }
            finally { Console.SetOut(console); Debug.Quiet = true; }
            return log.ToString();
        }

        /// <summary>A heartbeat sent now, as the program sends it.</summary>
        protected static string HeartBeat()
        {
            SocketManager.SendHeartBeat();
            lock (NativeSocket.Sent) return NativeSocket.Sent.Last();
        }

        protected static string[] Sent(int cmd)
        {
            lock (NativeSocket.Sent) return NativeSocket.Sent.Where(m => JsonUtility.FromJson<ClientProto.CS_CMD_GAME_MESSAGE>(m).cmd == cmd).ToArray();
        }

        /// <summary>The private JSON of each game message (cmd 113) sent for this game with this sub-command.</summary>
        protected static string[] SentGame(string gameId, int subcmd) => Sent(113).Select(JsonUtility.FromJson<ClientProto.CS_CMD_GAME_MESSAGE>)
            .Where(m => m.gameid == gameId && m.subcmd == subcmd).Select(m => m.body.privatedata).ToArray();

        /// <summary>A player's press: the button must be shown and interactable, and the click goes to it as the UI hands it on.</summary>
        protected static void Press(UnityEngine.UI.Button button)
        {
            Xunit.Assert.True(button.IsActive() && button.interactable, button.name + " can be pressed");
            button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
        }

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>A field of the object (or a static one of the type), any visibility, declared on it or a base.</summary>
        protected static T Field<T>(object owner, string name) => (T)FieldOf(owner, name).GetValue(owner as Type == null ? owner : null);
        protected static void Set(object owner, string name, object value) => FieldOf(owner, name).SetValue(owner as Type == null ? owner : null, value);

        static FieldInfo FieldOf(object owner, string name)
        {
            for (var t = owner as Type ?? owner.GetType(); t != null; t = t.BaseType)
                if (t.GetField(name, Any | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
            throw new ArgumentException(name);
        }

        public virtual void Dispose() => EngineLoop.Reset();
    }
}
