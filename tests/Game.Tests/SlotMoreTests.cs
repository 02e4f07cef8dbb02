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

            Press(tiles[2]);
            Assert.Equal("{\"dragonSeqIndex\":0,\"posX\":2,\"posY\":0}", Assert.Single(SentGame("17", 5)));
            Server("17", 5, new SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON { posX = 2, dragonSeqIndex = 0, dragon = 1, curJetton = 5000, logicSeq = 5 });
            Assert.Equal("D1", faces[2].sprite.name);
            Press(tiles[2]);   // a turned tile is not turned again
            Assert.Single(SentGame("17", 5));

            Press(tiles[0]);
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

    /// <summary>
    /// The button bars of games 17 to 20: the balance refresh, auto spin and the rule pages, whose prefabs ship in the
    /// games' downloaded asset bundles.
    /// </summary>
    public class SlotBarTests : SlotTest
    {
        void EnterGame(string game)
        {
            const string table = "{'gameUniqueId':55,'logicSeq':3,'roomType':1,'lineCnt':9,'betCnt':10,'betArry':[10,20,50],'gameStatus':2,'playerState':1,'gameOddsList':[{'type':1,'odds':5}]}";
            Enter(game, JsonUtility.FromJson(table, game switch
            {
                "17" => typeof(TableInfo), "18" => typeof(TelriVexProto.TableInfo), "19" => typeof(SuperDragonProto.TableInfo), _ => typeof(SuperDragonDeluxeProto.TableInfo),
            }));
        }

        /// <summary>A spin's result without a win, as the game's server sends it.</summary>
        static string Result(string game) => game switch
        {
            "17" => "{'iLineBolck':[{'Symbol':['A','B','A','A','B']}],'winPayLineInfo':[],'iBet':10,'iLineCnt':9,'curJetton':4991,'periode':77,'logicSeq':4}",
            "18" => "{'winPayLineInfo':[],'iBet':10,'curJetton':4999,'periode':77,'logicSeq':4}",
            _ => "{'iLineBolck':[{'Symbol':[1,2,3]},{'Symbol':[2,1,1]},{'Symbol':[3,1,2]}],'winPayLineInfo':[1,1,1],'iBet':10,'curJetton':4999,'periode':77,'logicSeq':4}",
        };

        [Theory, InlineData("17", 18), InlineData("18", 17), InlineData("19", 18), InlineData("20", 18)]
        public void TheRefreshButtonAsksForTheBalanceAndTheReplyIsShown(string game, int sub)
        {
            EnterGame(game);
            Click("m_GameButtonScp/m_RefreshButton");
            Assert.Single(SentGame(game, sub));
            ReceiveGame(game, sub, "{'allPacketJetton':7000}");
            Frames(9);
            Assert.Equal("7,000", Chips);
        }

        [Theory, InlineData("19"), InlineData("20")]
        public void TheRefreshButtonSendsNothingWhileTheReelsTurn(string game)
        {
            EnterGame(game);
            Press(Find("m_SpinButton"));
            ReceiveGame(game, 1, Result(game));
            Frames(1);
            Click("m_GameButtonScp/m_RefreshButton");
            Assert.Empty(SentGame(game, 18));
        }

        [Theory, InlineData("17"), InlineData("18"), InlineData("19"), InlineData("20")]
        public void AutoSpinRunsWhileTheSpinButtonIsHeldOrForTheServersCount(string game)
        {
            EnterGame(game);
            Press(Find("m_SpinButton"), held: 3.1f);
            Assert.Single(SentGame(game, 1));
            ReceiveGame(game, 1, Result(game));
            Frames(159);
            Assert.Equal(2, SentGame(game, 1).Length);

            EnterGame(game);
            ReceiveGame(game, 15, "{'autoTimes':3,'logicSeq':4}");
            Frames(1);
            Assert.Contains("\"bIsAuto\":true", Assert.Single(SentGame(game, 1)));
        }

        [Theory, InlineData("19"), InlineData("20")]
        public void TheBarsCancelEndsAnAutoRunHereAndAtTheServer(string game)
        {
            EnterGame(game);
            ReceiveGame(game, 15, "{'autoTimes':3}");
            Frames(1);
            Click("m_GameButtonScp/m_AutoCancelButton");
            Assert.Equal("{\"autoTimes\":0}", Assert.Single(SentGame(game, 15)));
        }

        /// <summary>The rule pages of 17 and 18 carry no script: their close button calls the game root's close, so the rule button opens the page again.</summary>
        [Theory, InlineData("17", "m_RuleButton"), InlineData("18", "m_RuleOpenButton")]
        public void FiveDragonsAndTelriVexRulePagesOpenFromTheBundleAndTheirCloseButtonClosesThem(string game, string ruleButton)
        {
            EnterGame(game);
            Click("m_GameButtonScp/" + ruleButton);
            Assert.Equal("UIGame" + game + "RulePage", TopPage());
            Press(PageManager.GetTopPage().transform.Find("m_RuleCloseButton").GetComponent<Button>());
            Assert.NotEqual("UIGame" + game + "RulePage", TopPage());
            Click("m_GameButtonScp/" + ruleButton);
            Assert.Equal("UIGame" + game + "RulePage", TopPage());
        }

        [Fact]
        public void SuperDragonDeluxeRulePageShowsTheRoomsOddsAndItsCloseButtonClosesIt()
        {
            EnterGame("20");
            Click("m_GameButtonScp/m_RuleOpenButton");
            var page = PageManager.GetTopPage();
            Assert.Equal("UIGame20RulePage", page.name);
            var odds = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game20TextKey.KEY_GAME20_RULE_ODDS), 3, 5);
            Assert.Equal(odds, page.transform.Find("m_OddsText1").GetComponent<Text>().text);
            Assert.Equal(odds, page.transform.Find("m_OddsTextV1").GetComponent<Text>().text);

            Press(page.transform.Find("m_RuleCloseButton").GetComponent<Button>());
            Assert.NotEqual("UIGame20RulePage", TopPage());
        }

        [Fact]
        public void SuperDragonRulePageOpensFromTheBundleAndItsCloseButtonClosesIt()
        {
            EnterGame("19");
            Click("m_GameButtonScp/m_RuleOpenButton");
            Assert.Equal("UIGame19RulePage", TopPage());
            Press(PageManager.GetTopPage().transform.Find("m_RuleCloseButton").GetComponent<Button>());
            Assert.NotEqual("UIGame19RulePage", TopPage());
        }
    }
}
