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

        void Enter17(System.Action<GameObject> dress = null) => Enter("17", "Evrolia.UIGame17Root", Table(), dress: dress);

        [Fact]
        public void TheJackpotBoardOpensWithTheServersDragonsAndTurnsTheTilesThePlayerPicks()
        {
            Button[] tiles = null; Image[] faces = null;
            Enter17(root =>
            {
                var board = Part(root.transform.Find("m_JackpotScp").gameObject, "UIGame17Jackpot");
                tiles = Array<Button>(board, "m_TileButtons", 5);
                faces = Array<Image>(board, "m_TileImages", 5);
                Array<Sprite>(board, "m_DragonSprites", "D0", "D1", "D2");
            });
            Server("17", 4, new SC_SUBS_GAME_START_JACKPOT { showDragonSeq = new[] { 1, 2, 0 }, logicSeq = 4 });
            Assert.True(Find("m_JackpotRoot").activeSelf);
            Assert.Equal(new[] { true, true, true, false, false }, tiles.Select(t => t.gameObject.activeSelf));   // as many tiles as dragons

            tiles[2].onClick.Invoke();
            Assert.Contains("{\\\"dragonSeqIndex\\\":0,\\\"posX\\\":2,\\\"posY\\\":0}", Assert.Single(SentSub(5)));
            Server("17", 5, new SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON { posX = 2, dragonSeqIndex = 0, dragon = 1, curJetton = 5000, logicSeq = 5 });
            Assert.Equal("D1", faces[2].sprite.name);
            tiles[2].onClick.Invoke();   // a turned tile is not turned again
            Assert.Single(SentSub(5));

            tiles[0].onClick.Invoke();
            Assert.Contains("{\\\"dragonSeqIndex\\\":1,\\\"posX\\\":0,", SentSub(5)[1]);
            Server("17", 5, new SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON { posX = 0, dragonSeqIndex = 1, dragon = 2, bAward = true, JackPotDragon = 2, totalWin = 300, jackPotScore = 300, curJetton = 5300, logicSeq = 6 });
            Assert.Equal("D2", faces[0].sprite.name);
            var minor = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_JACKPOT_2);
            Assert.NotEmpty(minor);
            Assert.Equal(minor, Get<Text>("m_JackpotScp/m_JackpotText").text);
        }

        [Fact]
        public void TheJackpotPoolIsAskedForEveryTenSecondsAndTheReplyIsShown()
        {
            Image[] digits = null;
            Enter17(root =>
            {
                var grand = Part(root.transform.Find("m_GameTextScp/m_GameGrandImageText").gameObject, "UIGame17ImageNumberText");
                digits = Array<Image>(grand, "m_TextImgChilds", 4);
                Array<Sprite>(grand, "m_TextImageSpts", Enumerable.Range(0, 10).Select(i => i.ToString()).ToArray());
            });
            Frames(90);
            Assert.Empty(SentSub(3));
            Frames(15);
            Assert.Single(SentSub(3));
            Frames(50);
            Server("17", 3, new SC_SUBS_UPDATE_JACKPOT_POOL { GrandScore = 1234, MajorScore = 500, logicSeq = 4 });
            Assert.Equal("1 2 3 4", string.Join(" ", digits.Select(d => d.sprite?.name)));
            Frames(70);
            Assert.Single(SentSub(3));   // the reply starts the ten seconds again
        }

        [Fact]
        public void TheRefreshButtonAsksForTheBalanceAndTheReplyIsShown()
        {
            Enter17();
            Click("m_GameButtonScp/m_RefreshButton");
            Assert.Single(SentSub(18));
            Server("17", 18, new SC_SUBS_REFRESH_BALANCE { allPacketJetton = 7000 }, frames: 10);
            Assert.Equal("7,000", Chips);
        }

        [Fact]
        public void AutoSpinRunsWhileTheSpinButtonIsHeldOrForTheServersCount()
        {
            Enter17();
            Press(Find("m_SpinButton"), held: 3.1f);
            Assert.Single(SentSub(1));
            Server("17", 1, Result(), frames: 60);
            Assert.Equal(2, SentSub(1).Length);

            Enter17();
            Server("17", 15, new SC_SUBS_SET_AUTO_TIMES { autoTimes = 3, logicSeq = 4 }, frames: 2);
            Assert.Contains("\\\"bIsAuto\\\":true", Assert.Single(SentSub(1)));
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

        void Enter19() => Enter("19", "Game19.UIGame19Root", Table<SuperDragonProto.TableInfo>(), dress: root =>
        {
            var whirl = Part(root.transform.Find("m_ScrollWhirlScp").gameObject, "UIGame19ScrollWhirlScp");
            Array<ScrollRect>(whirl, "m_Scroll", 3);
            DressReels(whirl.transform.Find("m_NewAniForScroll2").gameObject);
        });

        void Enter20() => Enter("20", "Game20.UIGame20Root", Table<SuperDragonDeluxeProto.TableInfo>(), dress: root => DressReels(root.transform.Find("m_ScrollReal").gameObject));

        void EnterGame(string game) { if (game == "19") Enter19(); else Enter20(); }

        [Theory, InlineData("19"), InlineData("20")]
        public void TheRefreshButtonAsksForTheBalanceAndTheReplyIsShown(string game)
        {
            EnterGame(game);
            Click("m_GameButtonScp/m_RefreshButton");
            Assert.Single(SentSub(18));
            Server(game, 18, new SuperDragonProto.SC_SUBS_REFRESH_BALANCE { allPacketJetton = 7000 }, frames: 10);
            Assert.Equal("7,000", Chips);

            Press(Find("m_SpinButton"));   // no refresh while the reels turn
            ServerRaw(game, 1, Result, frames: 2);
            Click("m_GameButtonScp/m_RefreshButton");
            Assert.Single(SentSub(18));
        }

        [Theory, InlineData("19"), InlineData("20")]
        public void AutoSpinRunsWhileTheSpinButtonIsHeldOrForTheServersCountAndTheBarsCancelEndsIt(string game)
        {
            EnterGame(game);
            Press(Find("m_SpinButton"), held: 3.1f);
            Assert.Single(SentSub(1));
            ServerRaw(game, 1, Result, frames: 160);
            Assert.Equal(2, SentSub(1).Length);

            EnterGame(game);
            Server(game, 15, new SuperDragonProto.SC_SUBS_SET_AUTO_TIMES { autoTimes = 3 }, frames: 2);
            Assert.Contains("\\\"bIsAuto\\\":true", Assert.Single(SentSub(1)));
            Click("m_GameButtonScp/m_AutoCancelButton");   // the bar ends the run, here and at the server
            Assert.Contains("{\\\"autoTimes\\\":0}", Assert.Single(SentSub(15)));
        }

        static void ServerRaw(string game, int sub, string json, int frames)
        {
            NativeSocket.Receive("{\"cmd\":113,\"gameid\":\"" + game + "\",\"subcmd\":" + sub + ",\"body\":{\"privatedata\":" + System.Text.Json.JsonSerializer.Serialize(json) + "}}");
            NativeSocket.Update();
            Frames(frames);
        }
    }

    /// <summary>TelriVex (game 18): the server's kick.</summary>
    public class SlotMore18Tests : SlotTest
    {
        [Fact]
        public void AKickWhileTheResultShowsWaitsForItToSettleThenGoesToTheLobby()
        {
            Enter("18", "Lorvivio.UIGame18Root", new TelriVexProto.TableInfo { gameUniqueId = 55, logicSeq = 3, roomType = 1, betCnt = 10, betArry = new[] { 10, 20, 50 }, playerState = 1 });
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
        static System.Collections.Generic.Dictionary<string, Object> BundleAssets => (System.Collections.Generic.Dictionary<string, Object>)typeof(u.AssetBundleManager)
            .GetField("loadedAssets", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        readonly System.Collections.Generic.List<string> bundled = new System.Collections.Generic.List<string>();

        /// <summary>A prefab that ships in a downloaded bundle, as the bundle manager holds it once loaded.</summary>
        GameObject Bundled(string name, params System.Type[] components)
        {
            EngineLoop.Prefabs["Tests/Bundle/" + name] = components;
            var prefab = Resources.Load<GameObject>("Tests/Bundle/" + name);
            prefab.name = name;
            BundleAssets[name.ToLower()] = prefab;
            bundled.Add(name.ToLower());
            return prefab;
        }

        public override void Dispose()
        {
            foreach (var name in bundled) BundleAssets.Remove(name);
            base.Dispose();
        }

        static T Table<T>() where T : new() => JsonUtility.FromJson<T>("{\"gameUniqueId\":55,\"logicSeq\":3,\"roomType\":1,\"lineCnt\":9,\"betCnt\":10,\"betArry\":[10,20,50],"
            + "\"gameStatus\":2,\"playerState\":1,\"gameOddsList\":[{\"type\":1,\"odds\":5}]}");

        [Fact]
        public void FiveDragonsRuleButtonOpensTheRulePageFromTheBundle()
        {
            Bundled("UIGame17RulePage");
            Enter("17", "Evrolia.UIGame17Root", Table<TableInfo>());
            Click("m_GameButtonScp/m_RuleButton");
            Assert.Equal("UIGame17RulePage", TopPage());
        }

        [Fact]
        public void TelriVexRuleButtonOpensTheRulePageFromTheBundle()
        {
            Bundled("UIGame18RulePage");
            Enter("18", "Lorvivio.UIGame18Root", Table<TelriVexProto.TableInfo>());
            Click("m_GameButtonScp/m_RuleOpenButton");
            Assert.Equal("UIGame18RulePage", TopPage());
        }

        [Fact]
        public void SuperDragonDeluxeRulePageShowsTheRoomsOddsAndItsCloseButtonClosesIt()
        {
            var prefab = Part(Bundled("UIGame20RulePage", GameType("Game20.UIGame20RulePage")), "UIGame20RulePage");
            Array<Text>(prefab, "m_OddsText", 2);
            Array<Text>(prefab, "m_OddsTextV", 2);
            Enter("20", "Game20.UIGame20Root", Table<SuperDragonDeluxeProto.TableInfo>());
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
            Bundled("UIGame19RulePage", GameType("Game19.UIGame19RulePage"));
            Enter("19", "Game19.UIGame19Root", Table<SuperDragonProto.TableInfo>());
            Click("m_GameButtonScp/m_RuleOpenButton");
            Assert.Equal("UIGame19RulePage", TopPage());
            PageManager.GetTopPage().transform.Find("m_RuleCloseButton").GetComponent<Button>().onClick.Invoke();
            Assert.NotEqual("UIGame19RulePage", TopPage());
        }
    }
}
