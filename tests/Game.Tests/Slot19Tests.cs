using SuperDragonProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Super Dragon (game 19): the table from the room-enter data, its reels, buttons and game messages.</summary>
    public class Slot19Tests : SlotTest
    {
        static TableInfo Table() => new TableInfo
        {
            gameUniqueId = 55, logicSeq = 3, roomType = 1, betCnt = 10, betArry = new[] { 10, 20, 50 }, playerState = 1,
            gameOddsList = new[] { new GameOddsUnit { type = 1, odds = 5 } },
        };

        static SC_SUBS_GAME_START Result(long win) => new SC_SUBS_GAME_START
        {
            iLineBolck = new[] { new SymbolList { Symbol = new[] { 1, 2, 3 } }, new SymbolList { Symbol = new[] { 2, 1, 1 } }, new SymbolList { Symbol = new[] { 3, 1, 2 } } },
            winPayLineInfo = new[] { 1, 1, 1 }, winType = win > 0 ? 1 : 0, iTotalWinScore = win, curJetton = 4999 + win / 100, iBet = 10, periode = 77, logicSeq = 4,
        };

        Image[] reels;

        /// <summary>The scene's reels: three scroll views and the dragon reel images.</summary>
        void Enter19() => Enter("19", "Game19.UIGame19Root", Table(), dress: root =>
        {
            var whirl = Part(root.transform.Find("m_ScrollWhirlScp").gameObject, "UIGame19ScrollWhirlScp");
            Array<ScrollRect>(whirl, "m_Scroll", 3);
            reels = DressReels(whirl.transform.Find("m_NewAniForScroll2").gameObject);
            Array<Button>(Part(root.transform.Find("m_GameButtonScp").gameObject, "UIGame19Button"), "m_AutoTimesButtons", 4);
        });

        [Fact]
        public void ASpinTurnsTheReelsAPressHoldsThemAndTheWinIsCountedWhenTheyStop()
        {
            Enter19();
            Assert.Equal(("55", "1", "5,000"), (Text("m_GameUniqueIdText"), Text("m_GameTotalBetText"), Chips));
            Press(Find("m_SpinButton"));
            Assert.Contains("{\\\"iBet\\\":10,\\\"bIsAuto\\\":false}", Assert.Single(SentSub(1)));

            Server("19", 1, Result(5000), frames: 5);
            Assert.Equal(("77", "4,999"), (Text("m_GameUniqueIdText"), Chips));
            Assert.Contains("Odds : 5", Text("m_SpecialTextForShowWin"));
            Press(Find("m_SpinButton"));   // the turning reels are held
            Assert.Equal(3, SentSub(19).Length);
            Server("19", 19, new SC_SUBS_HOLD_REEL { haveHoldReel = new[] { 0, 1, 2 }, logicSeq = 4 }, frames: 10);
            Assert.Equal(new[] { "Red2 Gray1 Blue0", "Blue2 Blue1 Gray0", "Gray2 Blue1 Red0" }, Shown(reels));
            Frames(60);
            Assert.Equal(("50", "5,049"), (Text("m_GameTotalWinText"), Chips));
        }

        [Fact]
        public void TheBarsAutoCountIsSentAndItsPauseHoldsTheRun()
        {
            Enter19();
            Click("m_GameButtonScp/m_AutoTimesButtons1");
            Assert.Contains("{\\\"autoTimes\\\":20}", Assert.Single(SentSub(15)));
            Server("19", 15, new SC_SUBS_SET_AUTO_TIMES { autoTimes = 20 }, frames: 2);
            Assert.Single(SentSub(1));
            Click("m_GameButtonScp/m_AutoPauseButton");
            var result = Result(0);
            (result.logicSeq, result.autoTimes) = (5, 19);   // after the count and the spin sent
            Server("19", 1, result, frames: 160);
            Assert.Single(SentSub(1));   // no next spin while paused
        }

        [Fact]
        public void TheRecordPageAsksForTheRoundAndShowsItEvenForASmallBet()
        {
            var page = RecordPage("Game19.UIGame19RecordPage", "RequestRecordDetail", "7", "77");
            Assert.Contains("\"gameId\":\"19\",\"subMsgId\":17", Assert.Single(SentCmd(302)));
            var record = new SuperDragonProto.GameRecord { gi = "19", pe = "me", we = 30, be = JsonUtility.ToJson(new BaseGameRecord { bet = 5, te = 30 }) };
            Global("19", 17, new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { body = new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { roomId = 7, periode = 77, recode = record } });
            string Field(string name) => page.transform.Find(name).GetComponent<Text>().text;
            Assert.Equal(("77", "0 coin", "30 coin"), (Field("m_UniqueIdText"), Field("m_TotalBetText"), Field("m_WinScoreText")));
            Assert.Contains("30", Field("m_GameWinText"));
        }

        [Fact]
        public void TheBetStepsRoundTheRoomsBetsAndTheServersBetIsShown()
        {
            Enter19();
            Click("m_GameButtonScp/m_BetCutButton");
            Assert.Contains("{\\\"bet\\\":50}", Assert.Single(SentSub(10)));
            Server("19", 10, new SC_SUBS_BROAD_CHANGE_BET { bet = 20, logicSeq = 4 });
            Assert.Equal(("2", "2"), (Text("m_GameOneBetText"), Text("m_GameTotalBetText")));
        }

        [Fact]
        public void LeavingAsksFirstAndTheServersLeaveTakesThePlayerToTheLobby()
        {
            Enter19();
            Click("m_GameButtonScp/m_LeaveButton");
            ConfirmTopBox();
            Assert.Single(SentCmd(32));
            Server("19", 8, new SC_SUBS_LEAVE { result = true, levelPlayerId = Me, jetton = 6000, bMustOut = true });
            StateManager.Update();
            Assert.Equal("CStateHome", StateManager.GetLastStateName());
            Assert.Equal(6000, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
        }
    }
}
