using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The card games' tables: the host's tables, a logged-in player, and the room entered by its room-enter reply.</summary>
    public abstract class CardGameTest : EngineTest
    {
        protected const string Me = "p1";

        protected CardGameTest()
        {
            LoginManager.IsVerticalMode = false;
            StartOnHostTables();
            StateManager.RegisterState(u.CStateGame.StateName, new u.CStateGame());
            StateManager.ExitAllStates();
            StateManager.SwitchState("CardGameTest", true); // a state of its own name: neither login nor game
        }

        public override void Dispose()
        {
            StateManager.ExitAllStates();
            u.AssetBundleManager.UnloadAllBundles(); // the bundles' assets, as leaving a game scene frees them
            base.Dispose();
            SocketManager.ResetHeartBeatTime(); // no heartbeat clock left running into the next test
        }

        /// <summary>The login reply (chat allowed at the tables).</summary>
        protected static void LogIn(long coin) =>
            Receive("{'cmd':1,'body':{'result':true,'isShowChat':true,'gameId':[4,6,8,9,10,11,14,30],'data':{'id':'" + Me + "','name':'me','icon':'1','coin':" + coin + "}}}");

        /// <summary>The room-enter reply (four seats); one while at the table is a re-entry that only replaces the room's data.</summary>
        protected static void EnterRoom(string gameId, string roomId, string fixRoomPrivate, string members = "[]")
        {
            Receive("{'cmd':31,'body':{'result':true,'gameid':'" + gameId + "','roomid':'" + roomId + "','roomInfo':{'roomId':'" + roomId +
                    "','maxmember':4,'fixRoomPrivate':" + Quoted(fixRoomPrivate) + "},'memberlist':" + members + "}}");
            StateManager.Update();
            Frames(2);
        }

        protected static T Top<T>() => PageManager.GetTopPage().GetComponent<T>();
        protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
        protected static string Tip() => Text(Top<UITipsPage>(), "mTipsText");
        protected static string Text(object owner, string field) => Field<Text>(owner, field).text;
        protected static bool Shown(object owner, string field) => Field<object>(owner, field) is GameObject g ? g.activeSelf : Field<Component>(owner, field).gameObject.activeSelf;
        protected static void Press(object owner, string button) => Press(Field<Button>(owner, button));
        protected static LocManager L => LMMonoSingleton<LocManager>.GetInstance();
    }

    public class CardRoomTests : CardGameTest
    {
        [Theory]
        [InlineData("4", typeof(UIGame4Root), "{}")]
        [InlineData("6", typeof(UIGame6Root), "{'gameStatus':{'mWinGet':[],'nowPlayer':{'playerid':'p1','holeCards':[]}}}")]
        [InlineData("8", typeof(UIGame8Root), "{}")]
        [InlineData("9", typeof(UIGame9Root), "{}")]
        [InlineData("10", typeof(UIGame10Root), "{}")]
        [InlineData("11", typeof(UIGame11Root), "{}")]
        [InlineData("14", typeof(UIGame14Root), "{}")]
        [InlineData("30", typeof(UIGame30Root), "{'betArry':[10]}")]
        public void TheRoomEnterReplyTakesThePlayerToTheGamesTable(string gameId, System.Type root, string roomData)
        {
            LogIn(5000);
            EnterRoom(gameId, "1", roomData);
            Assert.Equal("CStateGame", StateManager.GetLastStateName());
            Assert.Equal(gameId, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.NotNull(Object.FindObjectOfType(root));
            Assert.Equal(gameId, Find<UIBroadcast>().mCurGameId);
        }
    }
}
