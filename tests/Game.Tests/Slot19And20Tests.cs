/*
 * Tests that drive games 19 and 20 through the SlotTest helpers. Each test enters room 7 with a
 * fixed table, then works in rounds: it presses or clicks controls, checks the messages sent under
 * each sub id, feeds the server's reply and steps frames. It then reads the texts and reel sprites
 * shown. The two games share these checks, and their message shapes differ only in where the reels
 * sit and in how the win is scaled.
 */
using SuperDragonProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Super Dragon (game 19) and Super Dragon Deluxe (game 20), whose messages have game 19's shape.</summary>
    public class Slot19And20Tests : SlotTest
    {
        /// <summary>
        /// The table reply: 55 is shown as the round id, a bet of 10 is sent with a spin, and the
        /// odds unit of type 1 appears as "Odds : 5".
        /// </summary>
        static TableInfo Table() => new TableInfo
        {
            gameUniqueId = 55, logicSeq = 3, roomType = 1, betCnt = 10, betArry = new[] { 10, 20, 50 }, playerState = 1,
            gameOddsList = new[] { new GameOddsUnit { type = 1, odds = 5 } },
        };

        /// <summary>
        /// One spin's reply with three symbol lists. The chips show 4,999 once it arrives and 5,049
        /// once the win is counted, so a winning result carries 5049.
        /// </summary>
        static SC_SUBS_GAME_START Result(long win) => new SC_SUBS_GAME_START
        {
            iLineBolck = new[] { new SymbolList { Symbol = new[] { 1, 2, 3 } }, new SymbolList { Symbol = new[] { 1, 1, 1 } }, new SymbolList { Symbol = new[] { 3, 1, 2 } } },
            winPayLineInfo = new[] { 1, 1, 1 }, winType = win > 0 ? 1 : 0, iTotalWinScore = win, curJetton = win > 0 ? 5049 : 4999, iBet = 10, periode = 77, logicSeq = 4,
        };

        /// <summary>Game 19's win comes in hundredths; each game shows its reels under its own path.</summary>
        [Theory, InlineData("19", 5000, "m_ScrollWhirlScp/m_NewAniForScroll2"), InlineData("20", 50, "m_ScrollReal")]
        public void ASpinTurnsTheReelsAPressHoldsThemAndTheWinIsCountedWhenTheyStop(string game, long win, string reels)
        {
            Enter(game, Table());
            Assert.Equal(("55", "1", "5,000"), (Text("m_GameUniqueIdText"), Text("m_GameTotalBetText"), Chips));
            Press(Find("m_SpinButton"));
            // A short press sends a single start (sub 1) carrying the table's bet and no auto
            // flag.
            Assert.Equal("{\"iBet\":10,\"bIsAuto\":false}", Assert.Single(SentGame(game, 1)));

            Server(game, 1, Result(win), frames: 5);
            Assert.Equal(("77", "4,999"), (Text("m_GameUniqueIdText"), Chips));
            Assert.Contains("Odds : 5", Text("m_SpecialTextForShowWin"));
            // Each turning reel gets its own hold message, which makes three in all.
            Press(Find("m_SpinButton"));   // the turning reels are held
            Assert.Equal(3, SentGame(game, 19).Length);
            Server(game, 19, new SC_SUBS_HOLD_REEL { haveHoldReel = new[] { 0, 1, 2 }, logicSeq = 4 }, frames: 10);
            // Each string is one reel's sprite names, bottom to top, as Shown reads them. The
            // server's per-row lists are turned into these columns.
            Assert.Equal(new[] { "Red2 Blue1 Blue0", "Blue2 Blue1 Gray0", "Gray2 Blue1 Red0" }, Shown(reels));   // the server's lists by reel, turned
            Frames(60);
            // Game 19's 5000 and game 20's 50 both show as 50, since game 19 counts in hundredths.
            Assert.Equal(("50", "5,049"), (Text("m_GameTotalWinText"), Chips));
        }

        [Fact]
        public void SkippingTheWinShownAfterItIsCountedDoesNotReleaseTheReelsAgain()
        {
            Enter("19", Table());
            Press(Find("m_SpinButton"));
            Server("19", 1, Result(5000), frames: 5);
            Press(Find("m_SpinButton"));
            Server("19", 19, new SC_SUBS_HOLD_REEL { haveHoldReel = new[] { 0, 1, 2 }, logicSeq = 4 }, frames: 10);
            Frames(40);   // the win counted and the reels released; its display still shown
            // By now six hold messages have been sent. The skip below must add none.
            Assert.Equal(6, SentGame("19", 19).Length);
            Click("m_ScrollWhirlScp/m_WinSkipButton");
            Frames(5);
            Assert.Equal(6, SentGame("19", 19).Length);
        }

        [Theory, InlineData("19", "m_ScrollWhirlScp/m_NewAniForScroll2"), InlineData("20", "m_ScrollReal")]
        public void AReelsHoldButtonHoldsThatReelAlone(string game, string reels)
        {
            Enter(game, Table());
            Press(Find("m_SpinButton"));
            Server(game, 1, Result(50), frames: 5);
            Click("m_GameButtonScp/m_HoldButton1");
            Click("m_GameButtonScp/m_HoldReelButton2");
            // Each hold button sends its own reel index, one message per click.
            Assert.Equal(new[] { "{\"reel\":1}", "{\"reel\":2}" }, SentGame(game, 19));
            Server(game, 19, new SC_SUBS_HOLD_REEL { haveHoldReel = new[] { 1 }, logicSeq = 4 }, frames: 10);
            var shown = Shown(reels);
            // Only reel 1 was held, so only it shows its server column. Reel 0 is still turning
            // and does not show its final symbols.
            Assert.Equal("Blue2 Blue1 Gray0", shown[1]);
            Assert.NotEqual("Red2 Blue1 Blue0", shown[0]);
        }

        [Theory, InlineData("19"), InlineData("20")]
        public void AHoldTappedTwiceWithTheReelsClosedSendsOneStart(string game)
        {
            Enter(game, Table());
            Click("m_GameButtonScp/m_HoldReelButton0");
            Click("m_GameButtonScp/m_HoldReelButton1");   // before the start's reply
            // Both taps arrive before the reply, so the second must not send another start.
            Assert.Single(SentGame(game, 1));
        }

        [Fact]
        public void TheBarsAutoCountIsSentAndItsPauseHoldsTheRun()
        {
            Enter("19", Table());
            Click("m_GameButtonScp/m_AutoTimesButtons1");
            // The bar's second auto button asks the server for 20 spins on sub 15.
            Assert.Equal("{\"autoTimes\":20}", Assert.Single(SentGame("19", 15)));
            Server("19", 15, new SC_SUBS_SET_AUTO_TIMES { autoTimes = 20 }, frames: 2);
            // The server's confirmation starts the first auto spin at once.
            Assert.Single(SentGame("19", 1));
            Click("m_GameButtonScp/m_AutoPauseButton");
            var result = Result(0);
            (result.logicSeq, result.autoTimes) = (5, 19);   // after the count and the spin sent
            // 160 frames are long enough for the run to send its next spin if it were not paused.
            Server("19", 1, result, frames: 160);
            Assert.Single(SentGame("19", 1));   // no next spin while paused
        }

        [Theory, InlineData("19"), InlineData("20")]
        public void TheRoundIdOpensItsRecordPageWhichShowsItEvenForASmallBet(string game)
        {
            Enter(game, Table());
            var page = RecordPage();
            // Opening the page queries record sub 17 for room 7, round 55. The inner JSON is
            // quoted, so its quotes arrive escaped.
            Assert.Contains("\"gameId\":\"" + game + "\",\"subMsgId\":17", Assert.Single(Sent(302)));
            Assert.Contains("roomId\\\":7,\\\"periode\\\":55", Sent(302)[0]);
            var record = new SuperDragonProto.GameRecord { gi = game, pe = "me", we = 30, be = JsonUtility.ToJson(new BaseGameRecord { bet = 5, te = 30 }) };
            // The reply wraps game 19's record type in the deluxe body type.
            Global(game, 17, new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { body = new SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body<SuperDragonProto.GameRecord> { roomId = 7, periode = 55, recode = record } });
            string Field(string name) => page.transform.Find(name).GetComponent<Text>().text;
            // A bet of 5 shows as "0 coin" and a win of 30 as "30 coin", and the round id is still
            // shown.
            Assert.Equal(("55", "0 coin", "30 coin"), (Field("m_UniqueIdText"), Field("m_TotalBetText"), Field("m_WinScoreText")));
            Assert.Contains("30", Field("m_GameWinText"));
        }

        [Theory, InlineData("19"), InlineData("20")]
        public void TheBetStepsRoundTheRoomsBetsAndTheServersBetIsShown(string game)
        {
            Enter(game, Table());
            Click("m_GameButtonScp/m_BetCutButton");
            // Stepping down from 10, the lowest of the room's bets, wraps to 50.
            Assert.Equal("{\"bet\":50}", Assert.Single(SentGame(game, 10)));
            Server(game, 10, new SC_SUBS_BROAD_CHANGE_BET { bet = 20, logicSeq = 4 });
            // The server's bet of 20 shows as 2, just as 10 showed as 1 on entering.
            Assert.Equal(("2", "2"), (Text("m_GameOneBetText"), Text("m_GameTotalBetText")));
        }

        [Theory, InlineData("19"), InlineData("20")]
        public void LeavingAsksFirstAndTheServersLeaveTakesThePlayerToTheLobby(string game)
        {
            Enter(game, Table());
            Click("m_GameButtonScp/m_LeaveButton");
            ConfirmTopBox();
            // Confirming the box sends the leave request, cmd 32.
            Assert.Single(Sent(32));
            Server(game, 8, new SC_SUBS_LEAVE { result = true, levelPlayerId = Me, jetton = 6000, bMustOut = true });
            // The lobby state takes effect only on the state manager's update.
            StateManager.Update();
            Assert.Equal("CStateHome", StateManager.GetLastStateName());
            // The account's coins take the jetton given in the leave reply.
            Assert.Equal(6000, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
        }
    }
}
