/*
 * Checks the button bars shared by games 17 to 20. Each theory enters a game with one table JSON
 * parsed into that game's TableInfo type, then presses bar buttons and feeds raw JSON replies
 * through ReceiveGame. Result gives each game a no-win spin reply in its own protocol's shape, so
 * a spin can finish without a win.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The button bars of games 17 to 20.</summary>
    public class SlotBarTests : SlotTest
    {
        void EnterGame(string game)
        {
            // One table serves all four games, and JsonUtility fills only the fields each type
            // declares. Game 20, and any other id, falls to SuperDragonDeluxeProto's table.
            const string table = "{'gameUniqueId':55,'logicSeq':3,'roomType':1,'lineCnt':9,'betCnt':10,'betArry':[10,20,50],'gameStatus':2,'playerState':1,'gameOddsList':[{'type':1,'odds':5}]}";
            Enter(game, JsonUtility.FromJson(table, game switch
            {
                "17" => typeof(Dragons5Proto.TableInfo), "18" => typeof(TelriVexProto.TableInfo), "19" => typeof(SuperDragonProto.TableInfo), _ => typeof(SuperDragonDeluxeProto.TableInfo),
            }));
        }

        /// <summary>A spin's result without a win, as the game's server sends it.</summary>
        static string Result(string game) => game switch
        {
            "17" => "{'iLineBolck':[{'Symbol':['A','B','A','A','B']}],'winPayLineInfo':[],'iBet':10,'iLineCnt':9,'curJetton':4991,'periode':77,'logicSeq':4}",
            "18" => "{'winPayLineInfo':[],'iBet':10,'curJetton':4999,'periode':77,'logicSeq':4}",
            _ => "{'iLineBolck':[{'Symbol':[1,2,3]},{'Symbol':[2,1,1]},{'Symbol':[3,1,2]}],'winPayLineInfo':[1,1,1],'iBet':10,'curJetton':4999,'periode':77,'logicSeq':4}",
        };

        /// <summary>
        /// The balance query's sub-command differs by game: 17 for game 18 and 18 for the others.
        /// The reply's allPacketJetton of 7000 shows as 7,000 after 9 more frames.
        /// </summary>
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
            // One frame after the spin reply the reels are still turning, and refresh sends no sub
            // 18.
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
            // Holding spin for 3.1 seconds sends one spin. After its no-win result and 159 frames,
            // a second spin goes out by itself.
            Press(Find("m_SpinButton"), held: 3.1f);
            Assert.Single(SentGame(game, 1));
            ReceiveGame(game, 1, Result(game));
            Frames(159);
            Assert.Equal(2, SentGame(game, 1).Length);

            EnterGame(game);
            // On a fresh entry, a server auto count (sub 15) of 3 starts a spin marked bIsAuto one
            // frame later.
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
            // The bar's cancel tells the server to stop by sending an auto count of 0.
            Click("m_GameButtonScp/m_AutoCancelButton");
            Assert.Equal("{\"autoTimes\":0}", Assert.Single(SentGame(game, 15)));
        }

        /// <summary>The rule pages of 17 and 18 carry no script: their close button calls the game root's close, so the rule button opens the page again.</summary>
        [Theory, InlineData("17", "m_RuleButton"), InlineData("18", "m_RuleOpenButton"), InlineData("19", "m_RuleOpenButton")]
        public void TheRulePagesOpenFromTheBundleAndTheirCloseButtonClosesThem(string game, string ruleButton)
        {
            EnterGame(game);
            // The rule button's name differs by game. Closing the page and opening it again checks
            // that it can be reopened after its close.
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
            // The odds text is the localized format filled with 3 and 5, where 5 is the table's
            // odds. The landscape and portrait texts must both show it.
            var odds = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(Game20TextKey.KEY_GAME20_RULE_ODDS), 3, 5);
            Assert.Equal(odds, page.transform.Find("m_OddsText1").GetComponent<Text>().text);
            Assert.Equal(odds, page.transform.Find("m_OddsTextV1").GetComponent<Text>().text);

            Press(page.transform.Find("m_RuleCloseButton").GetComponent<Button>());
            Assert.NotEqual("UIGame20RulePage", TopPage());
        }
    }
}
