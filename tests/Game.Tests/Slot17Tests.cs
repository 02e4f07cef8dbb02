using System.Linq;
using Dragons5Proto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Five Dragons (game 17): the table from the room-enter data, driven by its buttons and the server's game messages.</summary>
    public class Slot17Tests : SlotTest
    {
        static TableInfo Table(int status = 2, int player = 1, object scene = null, string last = null) => new TableInfo
        {
            gameUniqueId = 55, logicSeq = 3, roomType = 1, lineCnt = 9, betCnt = 10, betArry = new[] { 10, 20, 50 },
            gameStatus = (DragonGameStatus)status, playerState = player, sceneInfo = scene == null ? null : JsonUtility.ToJson(scene), lastSubMessage = last,
        };

        static SC_SUBS_GAME_START Result(long win) => new SC_SUBS_GAME_START
        {
            iLineBolck = new[] { new SymbolList { row = 0, Symbol = new[] { "A", "B", "A", "A", "B" } } },
            winPayLineInfo = win > 0 ? new[] { new PayLineData { iLineNum = 3, WinSymbol = "A", winScore = 2, SelectMultiplier = 1 } } : new PayLineData[0],
            iTotalWinScore = win, iBet = 10, iLineCnt = 9, curJetton = 4991 + win, periode = 77, logicSeq = 4,
        };

        void Enter17(TableInfo table, string player = Me, long jetton = 5000) => Enter("17", table, player, jetton);

        [Fact]
        public void TheTableIsBuiltFromTheRoomAndASpinShowsItsReelsLinesAndWin()
        {
            Enter17(Table());
            Assert.Equal(("P:55", "9", "5,000"), (Text("m_GameUniqueIdText"), Text("m_GameTotalBetText"), Chips));
            Press(Find("m_SpinButton"));
            Assert.Equal("{\"LineCount\":9,\"iBet\":10,\"bIsAuto\":false}", Assert.Single(SentGame("17", 1)));

            Server("17", 1, Result(20), frames: 5);
            Assert.Equal(("P:77", "4,991"), (Text("m_GameUniqueIdText"), Chips));
            Assert.Contains("Line : 3", Text("m_SpecialTextForShowWin"));
            Frames(12);
            Assert.Equal(new[] { "A", "B", "A" }, new[] { 0, 3, 6 }.Select(i => Get<Image>("m_ScrollWhirlScp/m_SymbolImages" + i).sprite.name));
            Assert.True(Find("m_ScrollWhirlScp/m_WinLineRoot").activeSelf, "the winning lines are shown");
            Frames(20);
            Assert.False(Find("m_ScrollWhirlScp/m_WinLineRoot").activeSelf);
            Assert.Equal(("20", "5,011"), (Text("m_GameTotalWinText"), Chips));
        }

        [Fact]
        public void ASpinIsRefusedWithoutTheCoinsAndForAWatcher()
        {
            Enter17(Table(), jetton: 8);
            Press(Find("m_SpinButton"));
            Assert.Empty(SentGame("17", 1));
            Assert.Equal("TipsPage", TopPage());

            Enter17(Table(), player: "2002");
            Press(Find("m_SpinButton"));
            Click("m_GameButtonScp/m_BetAddButton");
            Assert.Empty(SentGame("17", 1));
            Assert.Empty(SentGame("17", 10));
        }

        [Fact]
        public void TheBetStepsRoundTheRoomsBetsAndTheServersBetIsShown()
        {
            Enter17(Table());
            Click("m_GameButtonScp/m_BetCutButton");
            Assert.Equal("{\"bet\":50}", Assert.Single(SentGame("17", 10)));
            Server("17", 10, new SC_SUBS_BROAD_CHANGE_BET { bet = 20, logicSeq = 4 });
            Assert.Equal(("2", "18"), (Text("m_GameOneBetText"), Text("m_GameTotalBetText")));
        }

        [Fact]
        public void LeavingAsksFirstAndIsRefusedDuringTheFreeGame()
        {
            Enter17(Table());
            Click("m_GameButtonScp/m_LeaveButton");
            ConfirmTopBox();
            Assert.Single(Sent(32));

            Enter17(Table(3, 4, new FreeGame_Scene { curFreeTimes = 1, TotalFreeTimes = 5 }));
            Click("m_GameButtonScp/m_LeaveButton");
            Assert.Equal("TipsPage", TopPage());
            Assert.Empty(Sent(32));
        }

        [Fact]
        public void TheRoomsLastSpinIsReplayedOnEntering()
        {
            string last = "{\"gameid\":\"17\",\"subcmd\":1,\"body\":{\"privatedata\":" + Quoted(JsonUtility.ToJson(Result(20))) + "}}";
            Enter17(Table(last: last));
            Assert.Equal("P:77", Text("m_GameUniqueIdText"));
            Frames(40);
            Assert.Equal("20", Text("m_GameTotalWinText"));
        }
    }
}
