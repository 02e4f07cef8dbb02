using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoginTests : ProgramTest
    {
        public LoginTests(ServerFixture fixture) : base(fixture) { }

        const string LoginOk = @"{ ""cmd"": 1, ""body"": { ""result"": true, ""gameId"": [4, 5],
            ""data"": { ""id"": ""1001"", ""name"": ""player"", ""icon"": ""1"", ""coin"": 500000, ""token"": ""t-1001"" } } }";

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
    }
}
