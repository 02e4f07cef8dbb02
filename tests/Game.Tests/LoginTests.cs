using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LoginTests : ProgramTest
    {
        public LoginTests(ServerFixture fixture) : base(fixture) { }

        [Fact]
        public void LogsInWithTheConfigAddressAndReachesTheLobby()
        {
            Server.Load(@"{ ""replies"": { ""1"": [ " + LoginOk + @", { ""cmd"": 109, ""body"": {} } ] } }");
            Start();
            Assert.True(RunUntil(() => StateManager.GetLastStateName() == "CStateLogin" && UILoginPage.GetInstance() != null), "the login screen comes up");
            Assert.True(RunUntil(() => SocketManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected), "connects to the config's address");

            UILoginPage.GetInstance().SetAccount("player", "secret");
            UILoginPage.GetInstance().Login();
            Assert.True(RunUntil(() => StateManager.GetLastStateName() == "CStateHome"), "the game list leads to the lobby");

            Assert.Contains("\"account\":\"player\"", Sent("1")[0]);
            var account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();
            Assert.Equal("1001", account.id);
            Assert.Equal(500000, account.coin);
            Assert.Single(Sent("46"));
        }

        /// <summary>The shown, interactable button at this path clicked, as the host presses a named button.</summary>
        static bool Pressed(string path)
        {
            var button = GameObject.Find(path)?.GetComponent<Button>();
            if (button == null || !button.interactable) return false;
            button.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
            return true;
        }

        [Fact]
        public void TheShippedLobbyScriptTakesThePlayerThroughTheAnnouncementAndTheHallIntoADominoRoom()
        {
            Server.Load(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "lobby.json")));
            Start();
            Assert.True(RunUntil(() => UILoginPage.GetInstance() != null && SocketManager.GetConnectStatus() == ConnectStatus.enConnectStatus_Connected));
            UILoginPage.GetInstance().SetAccount("player", "secret");
            UILoginPage.GetInstance().Login();
            Assert.True(RunUntil(() => Pressed("mYesButton")), "the announcement");
            Assert.True(RunUntil(() => Pressed("Buttons/PointGameHall")), "the lobby's hall button");
            Assert.True(RunUntil(() => Pressed("mTableRootObj/1/mRoomPageItemButton")), "room 1 in the hall");
            Assert.True(RunUntil(() => StateManager.GetLastStateName() == "CStateGame" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "5"));
            Assert.Contains("\"gameid\":\"5\",\"roomid\":\"1\"", Sent("31").Single());
        }
    }
}
