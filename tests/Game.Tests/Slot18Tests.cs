/*
 * Drives game 18's table through the SlotTest harness: each test enters room 7 with bets of 10, 20
 * and 50, works the bars, and checks the requests sent and the screen after replies fed by Server
 * or Global. Here a spin result stays shown until the next press or the free game's own timing
 * settles it, so several tests press spin a second time to move on.
 */
using System.Linq;
using TelriVexProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>TelriVex (game 18).</summary>
    public class Slot18Tests : SlotTest
    {
        static TableInfo Table() => new TableInfo { gameUniqueId = 55, logicSeq = 3, roomType = 1, betCnt = 10, betArry = new[] { 10, 20, 50 }, playerState = 1 };

        /// <summary>
        /// A spin result with one pay line carrying the whole win when win is positive. curJetton
        /// is 4999 plus the win, so Result(30) settles at 5029.
        /// </summary>
        static SC_SUBS_GAME_START Result(long win, bool freeGame = false) => new SC_SUBS_GAME_START
        {
            iBet = 10, iTotalWinScore = win, bHaveSmallGame = freeGame, curJetton = 4999 + win, periode = 77, logicSeq = 4,
            winPayLineInfo = win > 0 ? new[] { new winPayLine { winScore = win } } : new winPayLine[0],
        };

        void Enter18() => Enter("18", Table());

        [Fact]
        public void TheTableIsBuiltFromTheRoomAndASpinShowsItsLinesThenSettlesItsWin()
        {
            Enter18();
            // The total bet of 1 is the bet of 10 shown as a tenth; this table has no line count.
            Assert.Equal(("P:55", "1", "5,000"), (Text("m_GameUniqueIdText"), Text("m_GameTotalBetText"), Chips));

            Press(Find("m_SpinButton"));
            // The spin request here carries no line count.
            Assert.Equal("{\"iBet\":10,\"bIsAuto\":false}", Assert.Single(SentGame("18", 1)));
            Server("18", 1, Result(30), frames: 5);
            Assert.Equal(("P:77", "4,999"), (Text("m_GameUniqueIdText"), Chips));
            Assert.Contains("Win total : 30", Text("m_SpecialTextForShowWin"));

            Press(Find("m_SpinButton"));   // a press while the result shows settles it
            Frames(10);
            // The second press does not spin again. After 10 frames the win of 30 is added, 4,999
            // + 30 = 5,029, and only the one spin request was sent.
            Assert.Equal(("30", "5,029"), (Text("m_GameTotalWinText"), Chips));
            Assert.Single(SentGame("18", 1));
        }

        [Fact]
        public void AWonFreeGameStartsWithItsButtonPlaysItsSpinsAndCannotBeLeft()
        {
            Enter18();
            Press(Find("m_SpinButton"));
            // A no-win result with bHaveSmallGame set; 25 frames later the free game waits for its
            // own button.
            Server("18", 1, Result(0, freeGame: true), frames: 25);
            Click("m_GameButtonScp/m_SpinButton");
            Assert.Single(SentGame("18", 1));   // no base spin while the free game waits

            Click("m_GameButtonScp/m_FreeGameButton");
            Assert.Single(SentGame("18", 2));
            // The first free spin's reply: 1 of 2 spins used, 40 won so far, and the free game's
            // screen shown.
            Server("18", 2, new SC_SUBS_GAME_SMALLGAME_START { curUseFreeTimes = 1, curTotalFreeTimes = 2, iTotalWinScore = 40, curJetton = 5039, logicSeq = 6 });
            Assert.True(Find("m_FreeGameRoot").activeSelf);
            // Leaving is refused with a tips page while free spins remain.
            Click("m_GameButtonScp/m_LeaveButton");
            Assert.Equal("TipsPage", TopPage());

            Frames(31);   // the result settles, the next free spin goes out by itself
            Assert.Equal(2, SentGame("18", 2).Length);
            // The last free spin, 2 of 2. Twenty-one frames later the free game's screen is gone,
            // and no third free spin is sent.
            Server("18", 2, new SC_SUBS_GAME_SMALLGAME_START { curUseFreeTimes = 2, curTotalFreeTimes = 2, iTotalWinScore = 40, curJetton = 5039, logicSeq = 7 }, frames: 21);
            Assert.False(Find("m_FreeGameRoot").activeSelf);
            Frames(20);
            Assert.Equal("40", Text("m_FreeGameTotalWinText"));   // the free game's win so far, not added up again
            Assert.Equal("5,039", Chips);
            Assert.Equal(2, SentGame("18", 2).Length);
        }

        [Fact]
        public void TheBetStepsAndTheBetMenuSendTheRoomsBets()
        {
            // The landscape bar's menu item is a button with a label; the portrait bar's is not a button, so its items are dropped.
            Enter18();
            // The menu lists the room's bets 50, 20 and 10, top to bottom, as 5, 2 and 1.
            var menu = Find("m_GameButtonScp/m_BetMenuRoot").transform;
            Assert.Equal(new[] { "5", "2", "1" }, new[] { 0, 1, 2 }.Select(i => menu.GetChild(i).GetComponentInChildren<Text>().text));
            Assert.Equal(0, Find("m_GameButtonScpV/m_BetMenuRoot").transform.childCount);

            // Stepping up from 10 sends 20. The server's broadcast of 20 then shows as one bet 2
            // and total bet 2, and the menu's first item sends the largest bet, 50.
            Click("m_GameButtonScp/m_BetAddButton");
            Assert.Equal("{\"bet\":20}", Assert.Single(SentGame("18", 10)));
            Server("18", 10, new SC_SUBS_BROAD_CHANGE_BET { bet = 20, logicSeq = 4 });
            Assert.Equal(("2", "2"), (Text("m_GameOneBetText"), Text("m_GameTotalBetText")));
            Press(menu.GetChild(0).GetComponent<Button>());
            Assert.Equal("{\"bet\":50}", SentGame("18", 10)[1]);
        }

        [Fact]
        public void TheBankButtonStaysHiddenForAnAccountWithoutCashier()
        {
            // Set clears the login manager's mIsShowCashier before entering, so the bar is built
            // with it off.
            Set(LMMonoSingleton<LoginManager>.GetInstance(), "mIsShowCashier", false);
            Enter18();
            Assert.False(Find("m_GameButtonScp/m_BankButton").activeSelf);
        }

        [Fact]
        public void TheRoundIdOpensItsRecordPageWhichShowsItsBaseAndFreeGamesEvenForASmallBet()
        {
            Enter18();
            // Pressing the round id opens the record page and sends one global query (cmd 302) for
            // sub 19. Its inner message is a quoted JSON string, hence the escaped quotes naming
            // room 7 and round 55.
            var page = RecordPage();
            Assert.Contains("\"gameId\":\"18\",\"subMsgId\":19", Assert.Single(Sent(302)));
            Assert.Contains("roomId\\\":7,\\\"periode\\\":55", Sent(302)[0]);

            // A base game that staked 5 and won 30 with a free game, plus one free game row. The
            // page shows the bet of 5 as 0.5 coin and the total win of 40 as 40 coin.
            var freeGame = JsonUtility.ToJson(new FreeGameRecord { cfs = 1, tcfs = 1, cft = 1, tw = 10, rts = 1 });
            var record = new TelriVexProto.GameRecord { gi = "18", pe = "me", we = 40, be = JsonUtility.ToJson(new BaseGameRecord { bet = 5, te = 30, hsg = true }), ft = new[] { freeGame } };
            // The reply uses the detail body type from SuperDragonDeluxeProto, carrying the
            // TelriVex record.
            Global("18", 19, new SC_SUBS_QUERY_ROOM_HISTROY_DETAIL { body = new SuperDragonDeluxeProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body<TelriVexProto.GameRecord> { roomId = 7, periode = 55, recode = record } });
            Text Field(string name) => page.transform.Find(name).GetComponent<Text>();
            Assert.Equal(("55", "0.5 coin", "40 coin"), (Field("m_UniqueIdText").text, Field("m_BetText").text, Field("m_WinScoreText").text));
            Assert.Contains("30", page.transform.Find("m_BaseGameItem/m_WinInfoText0").GetComponent<Text>().text);
            Assert.NotNull(page.transform.Find("m_FreeGamePrefab(Clone)"));   // a row per free game
        }

        [Fact]
        public void AKickWhileTheResultShowsWaitsForItToSettleThenGoesToTheLobby()
        {
            Enter18();
            Press(Find("m_SpinButton"));
            // The leave arrives while the result of 30 is still shown. The state stays on the game
            // until a spin press settles the result; then the next step goes to the lobby, and the
            // account's coins are set to the leave's 6000.
            Server("18", 1, Result(30), frames: 5);
            Server("18", 8, new SC_SUBS_LEAVE { result = true, levelPlayerId = Me, jetton = 6000, reason = "kicked" });
            StateManager.Update();
            Assert.Equal("CStateGame", StateManager.GetLastStateName());

            Press(Find("m_SpinButton"));   // the result settles
            Frames(10);
            StateManager.Update();
            Assert.Equal("CStateHome", StateManager.GetLastStateName());
            Assert.Equal(6000, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
        }
    }
}
