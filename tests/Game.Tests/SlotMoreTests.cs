using System.Linq;
using Dragons5Proto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Five Dragons (game 17): the jackpot board, the pool polling, the balance refresh, auto spin and the server's kick.</summary>
    public class SlotMore17Tests : SlotTest
    {
        static TableInfo Table() => new TableInfo { gameUniqueId = 55, logicSeq = 3, roomType = 1, lineCnt = 9, betCnt = 10, betArry = new[] { 10, 20, 50 }, gameStatus = (DragonGameStatus)2, playerState = 1 };

        static SC_SUBS_GAME_START Result() => new SC_SUBS_GAME_START
        {
            iLineBolck = new[] { new SymbolList { row = 0, Symbol = new[] { "A", "B", "A", "A", "B" } } },
            winPayLineInfo = new PayLineData[0], iBet = 10, iLineCnt = 9, curJetton = 4991, periode = 77, logicSeq = 4,
        };

        void Enter17() => Enter("17", Table());

        [Fact]
        public void TheJackpotBoardOpensWithTheServersDragonsAndTurnsTheTilesThePlayerPicks()
        {
            Enter17();
            var tiles = Enumerable.Range(0, 5).Select(i => Get<Button>("m_JackpotScp/m_TileButtons" + i)).ToArray();
            var faces = Enumerable.Range(0, 5).Select(i => Get<Image>("m_JackpotScp/m_TileImages" + i)).ToArray();
            Server("17", 4, new SC_SUBS_GAME_START_JACKPOT { showDragonSeq = new[] { 1, 2, 0 }, logicSeq = 4 });
            Assert.True(Find("m_JackpotRoot").activeSelf);
            Assert.Equal(new[] { true, true, true, false, false }, tiles.Select(t => t.gameObject.activeSelf));   // as many tiles as dragons

            tiles[2].onClick.Invoke();
            Assert.Equal("{\"dragonSeqIndex\":0,\"posX\":2,\"posY\":0}", Assert.Single(SentGame("17", 5)));
            Server("17", 5, new SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON { posX = 2, dragonSeqIndex = 0, dragon = 1, curJetton = 5000, logicSeq = 5 });
            Assert.Equal("D1", faces[2].sprite.name);
            tiles[2].onClick.Invoke();   // a turned tile is not turned again
            Assert.Single(SentGame("17", 5));

            tiles[0].onClick.Invoke();
            Assert.Contains("{\"dragonSeqIndex\":1,\"posX\":0,", SentGame("17", 5)[1]);
            Server("17", 5, new SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON { posX = 0, dragonSeqIndex = 1, dragon = 2, bAward = true, JackPotDragon = 2, totalWin = 300, jackPotScore = 300, curJetton = 5300, logicSeq = 6 });
            Assert.Equal("D2", faces[0].sprite.name);
            var minor = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_JACKPOT_2);
            Assert.NotEmpty(minor);
            Assert.Equal(minor, Get<Text>("m_JackpotScp/m_JackpotText").text);
        }

        [Fact]
        public void TheJackpotPoolIsAskedForEveryTenSecondsAndTheReplyIsShown()
        {
            Enter17();
            var digits = Enumerable.Range(0, 4).Select(i => Get<Image>("m_GameTextScp/m_GameGrandImageText/m_TextImgChilds" + i)).ToArray();
            Frames(90);
            Assert.Empty(SentGame("17", 3));
            Frames(15);
            Assert.Single(SentGame("17", 3));
            Frames(50);
            Server("17", 3, new SC_SUBS_UPDATE_JACKPOT_POOL { GrandScore = 1234, MajorScore = 500, logicSeq = 4 });
            Assert.Equal("1 2 3 4", string.Join(" ", digits.Select(d => d.sprite?.name)));
            Frames(70);
            Assert.Single(SentGame("17", 3));   // the reply starts the ten seconds again
        }

        [Fact]
        public void TheRefreshButtonAsksForTheBalanceAndTheReplyIsShown()
        {
            Enter17();
            Click("m_GameButtonScp/m_RefreshButton");
            Assert.Single(SentGame("17", 18));
            Server("17", 18, new SC_SUBS_REFRESH_BALANCE { allPacketJetton = 7000 }, frames: 10);
            Assert.Equal("7,000", Chips);
        }

        [Fact]
        public void AutoSpinRunsWhileTheSpinButtonIsHeldOrForTheServersCount()
        {
            Enter17();
            Press(Find("m_SpinButton"), held: 3.1f);
            Assert.Single(SentGame("17", 1));
            Server("17", 1, Result(), frames: 60);
            Assert.Equal(2, SentGame("17", 1).Length);

            Enter17();
            Server("17", 15, new SC_SUBS_SET_AUTO_TIMES { autoTimes = 3, logicSeq = 4 }, frames: 2);
            Assert.Contains("\"bIsAuto\":true", Assert.Single(SentGame("17", 1)));
        }

        [Fact]
        public void AKickDuringASpinWaitsForTheSpinThenGoesToTheLobby()
        {
            Enter17();
            Press(Find("m_SpinButton"));
            Server("17", 1, Result(), frames: 3);
            Server("17", 8, new SC_SUBS_LEAVE { result = true, levelPlayerId = Me, jetton = 6000, reason = "kicked" });
            StateManager.Update();
            Assert.Equal("CStateGame", StateManager.GetLastStateName());
            Frames(60);
            StateManager.Update();
            Assert.Equal("CStateHome", StateManager.GetLastStateName());
            Assert.Equal(6000, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
        }
    }

    /// <summary>Super Dragon (19) and Super Dragon Deluxe (20): the balance refresh and auto spin.</summary>
    public class SlotMore19And20Tests : SlotTest
    {
        static T Table<T>() where T : new() => JsonUtility.FromJson<T>("{\"gameUniqueId\":55,\"logicSeq\":3,\"roomType\":1,\"betCnt\":10,\"betArry\":[10,20,50],\"playerState\":1}");

        const string Result = "{\"iLineBolck\":[{\"Symbol\":[1,2,3]},{\"Symbol\":[2,1,1]},{\"Symbol\":[3,1,2]}],\"winPayLineInfo\":[1,1,1],\"winType\":0,"
            + "\"iTotalWinScore\":0,\"curJetton\":4999,\"iBet\":10,\"periode\":77,\"logicSeq\":4}";

        void EnterGame(string game)
        {
            if (game == "19") Enter(game, Table<SuperDragonProto.TableInfo>());
            else Enter(game, Table<SuperDragonDeluxeProto.TableInfo>());
        }

        [Theory, InlineData("19"), InlineData("20")]
        public void TheRefreshButtonAsksForTheBalanceAndTheReplyIsShown(string game)
        {
            EnterGame(game);
            Click("m_GameButtonScp/m_RefreshButton");
            Assert.Single(SentGame(game, 18));
            Server(game, 18, new SuperDragonProto.SC_SUBS_REFRESH_BALANCE { allPacketJetton = 7000 }, frames: 10);
            Assert.Equal("7,000", Chips);

            Press(Find("m_SpinButton"));   // no refresh while the reels turn
            ReceiveGame(game, 1, Result);
            Frames(1);
            Click("m_GameButtonScp/m_RefreshButton");
            Assert.Single(SentGame(game, 18));
        }

        [Theory, InlineData("19"), InlineData("20")]
        public void AutoSpinRunsWhileTheSpinButtonIsHeldOrForTheServersCountAndTheBarsCancelEndsIt(string game)
        {
            EnterGame(game);
            Press(Find("m_SpinButton"), held: 3.1f);
            Assert.Single(SentGame(game, 1));
            ReceiveGame(game, 1, Result);
            Frames(159);
            Assert.Equal(2, SentGame(game, 1).Length);

            EnterGame(game);
            Server(game, 15, new SuperDragonProto.SC_SUBS_SET_AUTO_TIMES { autoTimes = 3 }, frames: 2);
            Assert.Contains("\"bIsAuto\":true", Assert.Single(SentGame(game, 1)));
            Click("m_GameButtonScp/m_AutoCancelButton");   // the bar ends the run, here and at the server
            Assert.Equal("{\"autoTimes\":0}", Assert.Single(SentGame(game, 15)));
        }
    }

    /// <summary>TelriVex (game 18): the server's kick.</summary>
    public class SlotMore18Tests : SlotTest
    {
        [Fact]
        public void AKickWhileTheResultShowsWaitsForItToSettleThenGoesToTheLobby()
        {
            Enter("18", new TelriVexProto.TableInfo { gameUniqueId = 55, logicSeq = 3, roomType = 1, betCnt = 10, betArry = new[] { 10, 20, 50 }, playerState = 1 });
            Press(Find("m_SpinButton"));
            Server("18", 1, new TelriVexProto.SC_SUBS_GAME_START { iBet = 10, iTotalWinScore = 30, curJetton = 5029, logicSeq = 4,
                winPayLineInfo = new[] { new TelriVexProto.winPayLine { winScore = 30 } } }, frames: 5);
            Server("18", 8, new TelriVexProto.SC_SUBS_LEAVE { result = true, levelPlayerId = Me, jetton = 6000, reason = "kicked" });
            StateManager.Update();
            Assert.Equal("CStateGame", StateManager.GetLastStateName());

            Press(Find("m_SpinButton"));   // the result settles
            Frames(10);
            StateManager.Update();
            Assert.Equal("CStateHome", StateManager.GetLastStateName());
            Assert.Equal(6000, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
        }
    }

    /// <summary>The rule pages, whose prefabs ship in the games' downloaded asset bundles.</summary>
    public class SlotRulePageTests : SlotTest
    {
        static T Table<T>() where T : new() => JsonUtility.FromJson<T>("{\"gameUniqueId\":55,\"logicSeq\":3,\"roomType\":1,\"lineCnt\":9,\"betCnt\":10,\"betArry\":[10,20,50],"
            + "\"gameStatus\":2,\"playerState\":1,\"gameOddsList\":[{\"type\":1,\"odds\":5}]}");

        /// <summary>The rule pages of 17 and 18 carry no script: their close button calls the game root's close, so the rule button opens the page again.</summary>
        [Theory, InlineData("17", "m_RuleButton"), InlineData("18", "m_RuleOpenButton")]
        public void FiveDragonsAndTelriVexRulePagesOpenFromTheBundleAndTheirCloseButtonClosesThem(string game, string ruleButton)
        {
            if (game == "17") Enter(game, Table<TableInfo>());
            else Enter(game, Table<TelriVexProto.TableInfo>());
            Click("m_GameButtonScp/" + ruleButton);
            Assert.Equal("UIGame" + game + "RulePage", TopPage());
            PageManager.GetTopPage().transform.Find("m_RuleCloseButton").GetComponent<Button>().onClick.Invoke();
            Assert.NotEqual("UIGame" + game + "RulePage", TopPage());
            Click("m_GameButtonScp/" + ruleButton);
            Assert.Equal("UIGame" + game + "RulePage", TopPage());
        }

        [Fact]
        public void SuperDragonDeluxeRulePageShowsTheRoomsOddsAndItsCloseButtonClosesIt()
        {
            Enter("20", Table<SuperDragonDeluxeProto.TableInfo>());
            Click("m_GameButtonScp/m_RuleOpenButton");
            var page = PageManager.GetTopPage();
            Assert.Equal("UIGame20RulePage", page.name);
            var odds = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game20TextKey.KEY_GAME20_RULE_ODDS), 3, 5);
            Assert.Equal(odds, page.transform.Find("m_OddsText1").GetComponent<Text>().text);
            Assert.Equal(odds, page.transform.Find("m_OddsTextV1").GetComponent<Text>().text);

            page.transform.Find("m_RuleCloseButton").GetComponent<Button>().onClick.Invoke();
            Assert.NotEqual("UIGame20RulePage", TopPage());
        }

        [Fact]
        public void SuperDragonRulePageOpensFromTheBundleAndItsCloseButtonClosesIt()
        {
            Enter("19", Table<SuperDragonProto.TableInfo>());
            Click("m_GameButtonScp/m_RuleOpenButton");
            Assert.Equal("UIGame19RulePage", TopPage());
            PageManager.GetTopPage().transform.Find("m_RuleCloseButton").GetComponent<Button>().onClick.Invoke();
            Assert.NotEqual("UIGame19RulePage", TopPage());
        }
    }
}
