/*
 * Drives the whole program through start-up, login, registration and the lobby against a scripted
 * server, checking what the player sees and which commands go out. Each test loads a reply script
 * keyed by command number, starts the program, then advances frames with RunUntil until a
 * condition holds. Sent messages are looked up by their command number. Several tests point the
 * static SocketManager host or port at a listener of their own and restore them in a finally
 * block, because those fields outlive the test. Small helpers read the texts of the top message
 * box and tips page by their child names.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class StartTests : ProgramTest
    {
        /// <summary>
        /// Game-list reply (command 109). It is queued after a successful login reply so the
        /// program moves on to the lobby.
        /// </summary>
        const string GameList = @"{ ""cmd"": 109, ""body"": {} }";

        public StartTests(ServerFixture fixture) : base(fixture)
        {
            // The socket's clock is static and the engine's restarts at zero for each test.
            SocketManager.SetHeartBeatTime(-1f);
        }

        /// <summary>
        /// Compares against the name of the last state StateManager entered, such as "CStateHome"
        /// for the lobby or "CStateLogin".
        /// </summary>
        static bool InState(string name) => StateManager.GetLastStateName() == name;
        static LoginManager Login => LMMonoSingleton<LoginManager>.GetInstance();
        static LocManager Loc => LMMonoSingleton<LocManager>.GetInstance();

        /// <summary>The program started with the server replying from the given script entries, on the login screen and connected.</summary>
        void AtLogin(string replies)
        {
            // The script maps each sent command number, as a string key, to its list of replies.
            // Callers pass entries such as "1": [...], and an empty string leaves the map empty.
            Server.Load(@"{ ""replies"": { " + replies + " } }");
            Start();
            // Waits for both the page and the connection, so a later Login call does not run
            // before the socket is up.
            Assert.True(RunUntil(() => UILoginPage.GetInstance() != null && SocketManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected));
        }

        void InLobby(string moreReplies = "")
        {
            // Command 1 gets the login success and then the game list, which together lead to
            // CStateHome. When moreReplies is given it must start with a comma, as the callers'
            // strings do.
            AtLogin(@"""1"": [ " + LoginOk + ", " + GameList + " ]" + moreReplies);
            UILoginPage.GetInstance().Login();
            Assert.True(RunUntil(() => InState("CStateHome")));
        }

        static string BoxText()
        {
            var box = Top<UIMessageBoxPage>();
            // Returns null while no message box is on top, so callers can poll until one appears.
            return box == null ? null : box.transform.Find("mMessageText").GetComponent<Text>().text;
        }

        /// <summary>
        /// Expects a message box on top. With none, Top returns null and this line throws.
        /// </summary>
        static void Ok() => Press(Top<UIMessageBoxPage>().transform.Find("mOkButton").GetComponent<Button>());

        static string Tip()
        {
            var tips = Top<UITipsPage>();
            return tips == null ? null : tips.transform.Find("mTipsText").GetComponent<Text>().text;
        }

        /// <summary>
        /// Heartbeats are sent as command 50.
        /// </summary>
        static string[] Heartbeats() => Sent(50);

        [Fact]
        public void ARefusedLoginShowsTheServersErrorAndAnOldVersionOpensTheUpdateLink()
        {
            // The first refusal carries only an errmsg, and the box shows that text unchanged.
            AtLogin(@"""1"": [ { ""cmd"": 1, ""body"": { ""result"": false, ""errmsg"": ""Wrong password"" } } ]");
            UILoginPage.GetInstance().Login();
            Assert.True(RunUntil(() => BoxText() != null));
            Assert.Equal("Wrong password", BoxText());
            Ok();

            // This refusal has errmsg "329" and an updateUrl. The box is expected to show the
            // localized old-version text rather than the errmsg.
            Server.Load(@"{ ""replies"": { ""1"": [ { ""cmd"": 1, ""body"": { ""result"": false, ""errmsg"": ""329"", ""updateUrl"": ""https://example.com/update"" } } ] } }");
            UILoginPage.GetInstance().Login();
            Assert.True(RunUntil(() => BoxText() != null));
            Assert.Equal(Loc.GetText(LocKeys.KEY_VERSION_IS_OLD), BoxText());
            // Cleared just before OK, so the assertion sees only the URL opened by that press.
            Application.OpenedUrls.Clear();
            Ok();
            Assert.Equal(new[] { "https://example.com/update" }, Application.OpenedUrls);
            // Opening the update link leaves the program on the login state.
            Assert.True(InState("CStateLogin"));
        }

        /// <summary>The register page opened from the login page, with its check code shown.</summary>
        static UIRegisterPage OpenRegister()
        {
            Press(UILoginPage.GetInstance().transform.Find("mRegisterButton").GetComponent<Button>());
            return Top<UIRegisterPage>();
        }

        /// <summary>Fills the form (code null: the shown code) and presses create.</summary>
        static void Create(UIRegisterPage page, string name, string password, string confirm, string code = null)
        {
            InputField Field(string field) => page.transform.Find(field).GetComponent<InputField>();
            Field("mUserNameInputField").text = name;
            Field("mPasswordInputField").text = password;
            Field("mConfirmPasswordInputField").text = confirm;
            Field("mEmailInputField").text = "a@example.com";
            Field("mPhoneInputField").text = "0812345";
            // With code null, copies the check code shown on the page, so only the other fields
            // decide whether the form is accepted.
            Field("mEnterTheCodeShowInputField").text = code ?? page.transform.Find("mCodeText").GetComponent<Text>().text;
            Press(page.transform.Find("mCreateButton").GetComponent<Button>());
        }

        [Fact]
        public void RegisterRefusesMissingMismatchedWrongAndShortInputsWithoutSending()
        {
            AtLogin("");
            var page = OpenRegister();
            // Each row holds name, password, confirm, code and the expected message. The rows
            // cover an empty name, a mismatched confirmation, a wrong code and a four-letter name.
            var refused = new[]
            {
                ("", "pw123", "pw123", (string)null, "Please enter a user name."),
                ("newplayer", "pw123", "pw124", null, "The passwords do not match."),
                ("newplayer", "pw123", "pw123", "0000", "Wrong check code."),
                ("abcd", "pw123", "pw123", null, "The user name needs at least 5 characters."),
            };
            foreach (var (name, password, confirm, code, tip) in refused)
            {
                Create(page, name, password, confirm, code);
                Assert.Equal(tip, BoxText());
                // Closing each box before the next try keeps BoxText reading that try's message.
                Ok();
            }
            // Two frames give any queued send time to reach the socket before the check.
            Frames(2);
            // Searches the raw sent text for "\"cmd\":2,", so no register request went out for any
            // of the rows.
            Assert.DoesNotContain(NativeSocket.Sent, m => m.Contains("\"cmd\":2,"));
        }

        [Fact]
        public void RegisterSendsTheLowerCasedAccountSavesItAndLogsIn()
        {
            // Command 2 is answered with success, and command 1 with the login sequence. The
            // program logs in on its own after registering.
            AtLogin(@"""2"": [ { ""cmd"": 2, ""body"": { ""result"": true } } ], ""1"": [ " + LoginOk + ", " + GameList + " ]");
            Create(OpenRegister(), "NewPlayer", "pw123", "pw123");
            Assert.True(RunUntil(() => InState("CStateHome")));

            // "NewPlayer" as typed is sent as "newplayer". The same lower-cased account and
            // password are saved in PlayerPrefs and reused in the login request that follows.
            Assert.Contains("\"account\":\"newplayer\",\"password\":\"pw123\"", Sent("2").Single());
            Assert.Equal("newplayer", PlayerPrefs.GetString(PlayerPrefKeys.LoginUsernameKey, ""));
            Assert.Equal("pw123", PlayerPrefs.GetString(PlayerPrefKeys.LoginPasswordKey, ""));
            Assert.Contains("\"account\":\"newplayer\",\"password\":\"pw123\"", Sent("1").Single());
        }

        [Fact]
        public void WithTheServerLateTheLoginScreenTellsOfTheFailedConnectAndTriesAgainUntilItLogsIn()
        {
            // Port 0 makes the OS pick a free port. The listener is stopped at once, so nothing
            // listens there and the first connects fail.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int late = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string host = SocketManager.serverHost;
            int port = SocketManager.serverPort;
            SocketManager.serverHost = "127.0.0.1";
            SocketManager.serverPort = late;
            // Created here but started only after the connect-error tip has shown.
            var server = new StandInServer.ScriptServer(@"{ ""replies"": { ""1"": [ " + LoginOk + ", " + GameList + " ] } }", late);
            try
            {
                Start();
                Assert.True(RunUntil(() => Tip() == Loc.GetText(LocKeys.KEY_LOGINPAGE_CONNECT_ERROR)));
                server.Start();
                // No call from the test triggers this connect; the program keeps retrying on its
                // own until the server is up.
                Assert.True(RunUntil(() => SocketManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected));
                UILoginPage.GetInstance().Login();
                Assert.True(RunUntil(() => InState("CStateHome")));
            }
            finally
            {
                // Restores the static address so later tests reach the fixture's server again.
                SocketManager.serverHost = host;
                SocketManager.serverPort = port;
                server.Dispose();
            }
        }

        [Fact]
        public void AQueryReplyWithARunningRoomEntersIt()
        {
            InLobby();
            // Entering the lobby sends exactly one command 46 query.
            Assert.Single(Sent("46"));
            // With isInRoom false, no enter-room request (command 31) follows.
            NativeSocket.Receive(@"{ ""cmd"": 46, ""body"": { ""isInRoom"": false, ""gameid"": ""5"", ""roomid"": ""12"" } }");
            Frames(2);
            Assert.Empty(Sent("31"));

            // The same reply with isInRoom true makes the program send command 31 with that game
            // id and room id.
            NativeSocket.Receive(@"{ ""cmd"": 46, ""body"": { ""isInRoom"": true, ""gameid"": ""5"", ""roomid"": ""12"" } }");
            Assert.True(RunUntil(() => Sent("31").Length == 1));
            Assert.Contains("\"gameid\":\"5\",\"roomid\":\"12\"", Sent("31")[0]);
        }

        [Fact]
        public void AKickReturnsToLoginWhichShowsTheReasonButIsIgnoredOnTheLoginScreen()
        {
            // The kick's reason sits at the top level of the message, not inside a body.
            const string Kick = @"{ ""cmd"": 112, ""reason"": 3 }";
            AtLogin(@"""1"": [ " + LoginOk + ", " + GameList + " ]");
            NativeSocket.Receive(Kick);
            Frames(2);
            // On the login screen the kick is ignored and no reason is stored.
            Assert.Equal(string.Empty, Login.mBackLoginReason);

            UILoginPage.GetInstance().Login();
            Assert.True(RunUntil(() => InState("CStateHome")));
            NativeSocket.Receive(Kick);
            // In the lobby the kick returns to login and shows the lost-connection text. The
            // stored reason is empty again after it has been shown.
            Assert.True(RunUntil(() => BoxText() == "Connection lost. Please log in again."));
            Assert.True(InState("CStateLogin"));
            Assert.Equal(string.Empty, Login.mBackLoginReason);
        }

        [Fact]
        public void TheRoomOfAGameNotOpenSentTwiceAfterTheLoginReplyShowsOneLoadErrorBoxAndStaysAtLogin()
        {
            const string Room = @"{ ""cmd"": 31, ""body"": { ""result"": true, ""gameid"": ""5"", ""roomid"": ""12"" } }";
            // Replacing "[4, 5]" with "[4]" in the login reply leaves game 5 out of the open
            // games. Two room replies for game 5 then follow.
            AtLogin(@"""1"": [ " + LoginOk.Replace("[4, 5]", "[4]") + ", " + Room + ", " + Room + " ]");
            UILoginPage.GetInstance().Login();
            Assert.True(RunUntil(() => Object.FindObjectsOfType<UIMessageBoxPage>().Length > 0));
            // Extra frames let a second box appear if each duplicate room reply opened its own.
            Frames(3);
            Assert.Single(Object.FindObjectsOfType<UIMessageBoxPage>());
            Assert.Equal("Domino QiuQiu could not be loaded.\nPlease try again.", BoxText());
            Assert.True(InState("CStateLogin"));
        }

        [Fact]
        public void HeartbeatsGoEveryTwoAndAHalfSecondsWithTheActiveGamesLogicSequence()
        {
            InLobby();
            // Counts the heartbeats so far, then times the gap between the next two.
            int count = Heartbeats().Length;
            Assert.True(RunUntil(() => Heartbeats().Length > count));
            float first = Time.realtimeSinceStartup;
            Assert.True(RunUntil(() => Heartbeats().Length > count + 1));
            // Two successive heartbeats must be 2.5 to 2.6 seconds apart.
            Assert.InRange(Time.realtimeSinceStartup - first, 2.5f, 2.6f);
            // In the lobby the heartbeat carries logicSeq -1 and isInRoom 0.
            Assert.Equal(@"{""cmd"":50,""logicSeq"":-1,""isInRoom"":0}", Heartbeats().Last());

            // In game 4's room the heartbeat carries its table's sequence (the table keeps 0).
            NativeSocket.Receive(@"{ ""cmd"": 31, ""body"": { ""result"": true, ""gameid"": ""4"", ""roomid"": ""12"", ""memberlist"": [] } }");
            // The game 4 root appearing shows the room reply was taken.
            Assert.True(RunUntil(() => UIGame4Root.GetInstance() != null));
            count = Heartbeats().Length;
            Assert.True(RunUntil(() => Heartbeats().Length > count));
            // Inside the room the heartbeat switches to logicSeq 0 and isInRoom 1.
            Assert.Equal(@"{""cmd"":50,""logicSeq"":0,""isInRoom"":1}", Heartbeats().Last());
        }

        [Fact]
        public void FiveSilentSecondsOpenTheNetTipsAndReconnectWithTheAccount()
        {
            // Command 52, the reconnect request, is answered with success and isBindServer true.
            InLobby(@", ""52"": [ { ""cmd"": 52, ""body"": { ""result"": true, ""isBindServer"": true } } ]");
            NativeSocket.Close();                   // nothing arrives from the server any more
            NativeSocket.Receive(@"{""cmd"":50}");   // after this last heartbeat reply
            Frames(1);
            // Silence is measured from the frame after the last heartbeat reply.
            float silentFrom = Time.realtimeSinceStartup;
            Assert.True(RunUntil(() => PageManager.GetTopPageName() == "NetTipsPage"));
            // The net tips page opens after 5 seconds of silence, within 4.99 to 5.1 seconds.
            Assert.InRange(Time.realtimeSinceStartup - silentFrom, 4.99f, 5.1f);

            Assert.True(RunUntil(() => Sent("52").Length == 1));
            // The reconnect carries the player id and token that came with the login reply.
            Assert.Contains("\"playerId\":\"1001\",\"token\":\"t-1001\"", Sent("52")[0]);
            // The reply comes within the 3 s the program waits for it: it stays in the lobby.
            Assert.False(RunUntil(() => !InState("CStateHome"), 80));
            Assert.NotEqual("NetTipsPage", PageManager.GetTopPageName());
        }

        [Fact]
        public void ASilentServerWhileAReplyIsAwaitedKeepsOneNetTipsPageWhichTheReconnectCloses()
        {
            InLobby(@", ""52"": [ { ""cmd"": 52, ""body"": { ""result"": true, ""isBindServer"": true } } ]");
            NativeSocket.Close();
            NativeSocket.Receive(@"{""cmd"":50}");
            Frames(1);
            LMMonoSingleton<LobbyManager>.GetInstance().RequestHeadIconChange("2");   // its net tips page waits for the reply
            Assert.True(RunUntil(() => Sent("52").Length == 1));
            // After the reconnect is sent, the one net tips page must close within the given
            // limit.
            Assert.True(RunUntil(() => PageManager.GetTopPageName() != "NetTipsPage", 60));
        }

        [Fact]
        public void ThreeFailedReconnectsReturnToLoginWithTheReason()
        {
            InLobby();
            // A listener that takes each connection and never answers: every try fails.
            var dead = new TcpListener(IPAddress.Loopback, 0);
            dead.Start();
            int port = SocketManager.serverPort;
            // Keeping the accepted clients open means each connect succeeds at TCP level but never
            // gets an answer.
            var held = new List<TcpClient>();
            SocketManager.serverPort = ((IPEndPoint)dead.LocalEndpoint).Port;
            try
            {
                NativeSocket.Close();
                Assert.True(RunUntil(() =>
                {
                    // Each frame accepts every pending connect, so held counts the reconnect
                    // tries.
                    while (dead.Pending()) { held.Add(dead.AcceptTcpClient()); }
                    return InState("CStateLogin");
                }, 600));
                // The program makes exactly three tries before returning to login.
                Assert.Equal(3, held.Count);
                Assert.True(RunUntil(() => BoxText() == "Connection lost. Please log in again."));
            }
            finally
            {
                SocketManager.serverPort = port;
                // Closes the held connections and the listener after the static port is restored.
                held.ForEach(c => c.Dispose());
                dead.Stop();
            }
        }
    }

    public class LoginTests : ProgramTest
    {
        public LoginTests(ServerFixture fixture) : base(fixture) { }

        [Fact]
        public void LogsInWithTheConfigAddressAndReachesTheLobby()
        {
            // Command 1 is answered with the login success and the game list, as in the shared
            // lobby path.
            Server.Load(@"{ ""replies"": { ""1"": [ " + LoginOk + @", { ""cmd"": 109, ""body"": {} } ] } }");
            Start();
            Assert.True(RunUntil(() => StateManager.GetLastStateName() == "CStateLogin" && UILoginPage.GetInstance() != null), "the login screen comes up");
            Assert.True(RunUntil(() => SocketManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected), "connects to the config's address");

            UILoginPage.GetInstance().SetAccount("player", "secret");
            UILoginPage.GetInstance().Login();
            Assert.True(RunUntil(() => StateManager.GetLastStateName() == "CStateHome"), "the game list leads to the lobby");

            Assert.Contains("\"account\":\"player\"", Sent("1")[0]);
            var account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
            // The account's id and coin come from the login reply.
            Assert.Equal("1001", account.id);
            Assert.Equal(500000, account.coin);
            Assert.Single(Sent("46"));
        }

        /// <summary>The shown, interactable button at this path clicked, as the host presses a named button.</summary>
        static bool Pressed(string path)
        {
            // Finds the object by its hierarchy path. It returns false while the button is missing
            // or not interactable, so RunUntil keeps polling.
            var button = GameObject.Find(path)?.GetComponent<Button>();
            if (button == null || !button.interactable) return false;
            button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
            return true;
        }

        [Fact]
        public void TheShippedLobbyScriptTakesThePlayerThroughTheAnnouncementAndTheHallIntoADominoRoom()
        {
            // lobby.json is read from the test output directory and loaded as the whole reply
            // script.
            Server.Load(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "lobby.json")));
            Start();
            Assert.True(RunUntil(() => UILoginPage.GetInstance() != null && SocketManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected));
            UILoginPage.GetInstance().SetAccount("player", "secret");
            UILoginPage.GetInstance().Login();
            Assert.True(RunUntil(() => Pressed("mYesButton")), "the announcement");
            Assert.True(RunUntil(() => Pressed("Buttons/PointGameHall")), "the lobby's hall button");
            Assert.True(RunUntil(() => Pressed("mTableRootObj/1/mRoomPageItemButton")), "room 1 in the hall");
            // Room 1 of game 5 loads scene "5" and enters CStateGame.
            Assert.True(RunUntil(() => StateManager.GetLastStateName() == "CStateGame" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "5"));
            Assert.Contains("\"gameid\":\"5\",\"roomid\":\"1\"", Sent("31").Single());
        }
    }
}
