/*
 * Drives game 17's table through the shared SlotTest harness: each test enters room 7 with a table
 * built by Table, works the table's controls, and checks the requests sent and the screen after
 * the server's replies are fed in. Table and Result fix the ids, bets and balances, so every
 * expected text can be traced from their numbers. Server runs frames after each reply, so the
 * order of Server, Frames and the assertions decides which animation step is checked.
 */
using System.Linq;
using Dragons5Proto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Five Dragons (game 17).</summary>
    public class Slot17Tests : SlotTest
    {
        /// <summary>
        /// Builds the room's table with bets 10, 20 and 50, a current bet of 10 and 9 lines. status
        /// is cast to DragonGameStatus. A non-null scene is serialized to JSON, so a test can enter
        /// a free game mid-round.
        /// </summary>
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

        /// <summary>
        /// Enters as the logged-in player with 5000 coins, unless a watcher or a smaller purse is
        /// given.
        /// </summary>
        void Enter17(TableInfo table, string player = Me, long jetton = 5000) => Enter("17", table, player, jetton);

        [Fact]
        public void TheTableIsBuiltFromTheRoomAndASpinShowsItsReelsLinesAndWin()
        {
            Enter17(Table());
            // The round id comes from gameUniqueId 55. The total bet of 9 is the bet of 10 shown
            // as 1, times 9 lines. The chips show the 5000 entered with.
            Assert.Equal(("P:55", "9", "5,000"), (Text("m_GameUniqueIdText"), Text("m_GameTotalBetText"), Chips));
            Press(Find("m_SpinButton"));
            Assert.Equal("{\"LineCount\":9,\"iBet\":10,\"bIsAuto\":false}", Assert.Single(SentGame("17", 1)));

            Server("17", 1, Result(20), frames: 5);
            // After the reply and 4 more frames, the round id switches to periode 77. The chips
            // still show 5000 - 9 = 4,991 while the win is pending.
            Assert.Equal(("P:77", "4,991"), (Text("m_GameUniqueIdText"), Chips));
            Assert.Contains("Line : 3", Text("m_SpecialTextForShowWin"));
            Frames(12);
            // Twelve frames later the reels have stopped. Row 0's first three symbols, A, B and A,
            // land on images 0, 3 and 6, that is, every third image.
            Assert.Equal(new[] { "A", "B", "A" }, new[] { 0, 3, 6 }.Select(i => Get<Image>("m_ScrollWhirlScp/m_SymbolImages" + i).sprite.name));
            Assert.True(Find("m_ScrollWhirlScp/m_WinLineRoot").activeSelf, "the winning lines are shown");
            // Twenty frames later the win lines are hidden again and the win is settled: total win
            // 20, and chips at the result's curJetton of 5,011.
            Frames(20);
            Assert.False(Find("m_ScrollWhirlScp/m_WinLineRoot").activeSelf);
            Assert.Equal(("20", "5,011"), (Text("m_GameTotalWinText"), Chips));
        }

        [Fact]
        public void ASpinIsRefusedWithoutTheCoinsAndForAWatcher()
        {
            // Eight coins is below the total bet of 9, so the spin is refused locally with a tips
            // page and no request.
            Enter17(Table(), jetton: 8);
            Press(Find("m_SpinButton"));
            Assert.Empty(SentGame("17", 1));
            Assert.Equal("TipsPage", TopPage());

            // Player 2002 is not the logged-in 1001, so the table is only watched: neither a spin
            // (sub 1) nor a bet change (sub 10) goes out.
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
            // Stepping down from the lowest bet, 10, wraps round to the highest, 50. The shown bet
            // then follows the server's broadcast of 20, not the request: one bet 2 and a total of
            // 2 × 9 lines = 18.
            Click("m_GameButtonScp/m_BetCutButton");
            Assert.Equal("{\"bet\":50}", Assert.Single(SentGame("17", 10)));
            Server("17", 10, new SC_SUBS_BROAD_CHANGE_BET { bet = 20, logicSeq = 4 });
            Assert.Equal(("2", "18"), (Text("m_GameOneBetText"), Text("m_GameTotalBetText")));
        }

        [Fact]
        public void LeavingAsksFirstAndIsRefusedDuringTheFreeGame()
        {
            Enter17(Table());
            // Outside a free game, leaving opens a confirmation box, and only its OK sends the
            // leave request (cmd 32).
            Click("m_GameButtonScp/m_LeaveButton");
            ConfirmTopBox();
            Assert.Single(Sent(32));

            // A table entered in status 3 with player state 4, and a free game at 1 of 5 spins,
            // refuses leaving with a tips page and sends nothing.
            Enter17(Table(3, 4, new FreeGame_Scene { curFreeTimes = 1, TotalFreeTimes = 5 }));
            Click("m_GameButtonScp/m_LeaveButton");
            Assert.Equal("TipsPage", TopPage());
            Assert.Empty(Sent(32));
        }

        [Fact]
        public void TheRoomsLastSpinIsReplayedOnEntering()
        {
            // The room's last sub-message wraps Result(20), serialized and quoted as a string, as
            // the private data of the spin sub-command 1.
            string last = "{\"gameid\":\"17\",\"subcmd\":1,\"body\":{\"privatedata\":" + Quoted(JsonUtility.ToJson(Result(20))) + "}}";
            Enter17(Table(last: last));
            // The replay sets the round id at once. Its win of 20 shows only after the reels have
            // run, 40 frames later.
            Assert.Equal("P:77", Text("m_GameUniqueIdText"));
            Frames(40);
            Assert.Equal("20", Text("m_GameTotalWinText"));
        }

        [Fact]
        public void TheJackpotBoardOpensWithTheServersDragonsAndTurnsTheTilesThePlayerPicks()
        {
            Enter17(Table());
            // Five tiles and their face images are looked up, though the board shows only as many
            // as the server's dragon sequence holds.
            var tiles = Enumerable.Range(0, 5).Select(i => Get<Button>("m_JackpotScp/m_TileButtons" + i)).ToArray();
            var faces = Enumerable.Range(0, 5).Select(i => Get<Image>("m_JackpotScp/m_TileImages" + i)).ToArray();
            // The jackpot start (sub 4) lists three dragons, so tiles 0 to 2 are shown and tiles 3
            // and 4 stay hidden.
            Server("17", 4, new SC_SUBS_GAME_START_JACKPOT { showDragonSeq = new[] { 1, 2, 0 }, logicSeq = 4 });
            Assert.True(Find("m_JackpotRoot").activeSelf);
            Assert.Equal(new[] { true, true, true, false, false }, tiles.Select(t => t.gameObject.activeSelf));   // as many tiles as dragons

            // Picks are numbered in order: the first pick sends dragonSeqIndex 0, with the tile's
            // index as posX and row 0.
            Press(tiles[2]);
            Assert.Equal("{\"dragonSeqIndex\":0,\"posX\":2,\"posY\":0}", Assert.Single(SentGame("17", 5)));
            // The turnover reply names dragon 1 behind tile 2, which is shown as sprite D1.
            Server("17", 5, new SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON { posX = 2, dragonSeqIndex = 0, dragon = 1, curJetton = 5000, logicSeq = 5 });
            Assert.Equal("D1", faces[2].sprite.name);
            Press(tiles[2]);   // a turned tile is not turned again
            Assert.Single(SentGame("17", 5));

            // The second pick takes dragonSeqIndex 1. Its reply sets bAward with JackPotDragon 2,
            // so the board's text becomes the localized KEY_EVROLIA_JACKPOT_2. That text is
            // checked to be non-empty so the match cannot pass on two empty strings.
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
            Enter17(Table());
            var digits = Enumerable.Range(0, 4).Select(i => Get<Image>("m_GameTextScp/m_GameGrandImageText/m_TextImgChilds" + i)).ToArray();
            // No pool query (sub 3) goes out in the first 90 frames, and exactly one has gone out
            // by frame 105.
            Frames(90);
            Assert.Empty(SentGame("17", 3));
            Frames(15);
            Assert.Single(SentGame("17", 3));
            Frames(50);
            // The reply comes at frame 155 with a grand score of 1234, drawn digit by digit as the
            // sprites 1, 2, 3 and 4.
            Server("17", 3, new SC_SUBS_UPDATE_JACKPOT_POOL { GrandScore = 1234, MajorScore = 500, logicSeq = 4 });
            Assert.Equal("1 2 3 4", string.Join(" ", digits.Select(d => d.sprite?.name)));
            // This brings the run to 225 frames in all: 120 past the first query, but only 70 past
            // the reply.
            Frames(70);
            Assert.Single(SentGame("17", 3));   // the reply starts the ten seconds again
        }

        [Fact]
        public void AKickDuringASpinWaitsForTheSpinThenGoesToTheLobby()
        {
            Enter17(Table());
            Press(Find("m_SpinButton"));
            // The spin result is still on screen, 3 frames in, when the leave for this player (sub
            // 8) arrives.
            Server("17", 1, Result(0), frames: 3);
            Server("17", 8, new SC_SUBS_LEAVE { result = true, levelPlayerId = Me, jetton = 6000, reason = "kicked" });
            // The state machine is stepped by hand, and the game state holds while the spin
            // finishes.
            StateManager.Update();
            Assert.Equal("CStateGame", StateManager.GetLastStateName());
            // Sixty frames later the spin is over. The next step goes to the lobby, and the
            // account's coins take the leave message's jetton of 6000.
            Frames(60);
            StateManager.Update();
            Assert.Equal("CStateHome", StateManager.GetLastStateName());
            Assert.Equal(6000, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
        }

        /// <summary>
        /// Finds a child of the top page, for pages opened over the table and therefore not under
        /// Root.
        /// </summary>
        static Transform PageChild(string name) => PageManager.GetTopPage().transform.Find(name);

        [Fact]
        public void ASpinThatWinsTheFreeGameOpensTheDragonPageAndTheChosenDragonStartsTheFreeSpins()
        {
            Enter17(Table());
            Press(Find("m_SpinButton"));
            // A no-win result with bHaveSmallGame set; 60 frames later the dragon choice page is
            // on top.
            var result = Result(0);
            result.bHaveSmallGame = true;
            Server("17", 1, result, frames: 60);
            Assert.Equal("UIGame17ChoiceDragonPage", TopPage());

            // The page's children are clicked through their click handlers. The second click is
            // ignored, so only W2 is sent as SelectWildName (sub 6).
            Click(PageChild("W2").gameObject);
            Click(PageChild("W3").gameObject);   // one choice per turn
            Assert.Equal("{\"SelectWildName\":\"W2\"}", Assert.Single(SentGame("17", 6)));

            // The selection reply grants 8 free spins, but after 10 frames the free spin request
            // (sub 2) has not gone out yet.
            Server("17", 6, new SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON { SelectWildName = "W2", curFreeTimes = 0, curTotalFreeTimes = 8, logicSeq = 5 }, frames: 10);
            Assert.Empty(SentGame("17", 2));
            Frames(10);   // the chosen dragon is shown a moment, then the free game begins
            Assert.NotEqual("UIGame17ChoiceDragonPage", TopPage());
            // The free game's screen replaces the main one, and the first free spin goes out by
            // itself.
            Assert.True(Find("Screens/m_FreeGameRoot").activeSelf);
            Assert.False(Find("Screens/m_MainGameRoot").activeSelf);
            Assert.Single(SentGame("17", 2));
        }

        /// <summary>
        /// Sends a pointer click straight to each IPointerClickHandler on the object, for items
        /// such as the dragon choices that have no Button. pointerPress is set to the item so the
        /// event names it.
        /// </summary>
        static void Click(GameObject item)
        {
            var ev = new PointerEventData(null) { pointerPress = item };
            foreach (var h in item.GetComponents<IPointerClickHandler>()) h.OnPointerClick(ev);
        }

        [Fact]
        public void TheGambleButtonOpensTheGambleAGuessTurnsACardAndCollectingEndsIt()
        {
            var table = Table();
            // The gamble must be open both on the table and in the result. The result's curJetton
            // is set to 5000, so the balance leaves out the win of 300.
            table.bOpenGamble = true;
            Enter17(table);
            Press(Find("m_SpinButton"));   // the gamble is offered after a win
            var result = Result(300);
            (result.curJetton, result.bOpenGamble) = (5000, true);
            Server("17", 1, result, frames: 40);

            Click("m_GameButtonScp/m_GambleButton");
            Assert.Single(SentGame("17", 12));
            // The gamble start (sub 12) stakes 300. The page shows 300, double 600 and quadruple
            // 1,200, and the chips drop to 5000 - 300 = 4,700 while the stake is at risk.
            Server("17", 12, new SC_SUBS_GAMBLE_SELECT_START { GambleAmount = 300, cardHistory = new int[0], logicSeq = 5 }, frames: 10);
            Assert.Equal("UIGame17GamblePage", TopPage());
            Assert.Equal(("300", "600", "1,200"), (PageChild("m_WinValueText").GetComponent<Text>().text,
                PageChild("m_DoubleWinValueText").GetComponent<Text>().text, PageChild("m_QuadrupleWinValueText").GetComponent<Text>().text));
            Assert.Equal("4,700", Chips);

            var red = PageChild("m_RedButton").GetComponent<Button>();
            // A red guess sends suit 4 (sub 13) and disables the button until the reply.
            Press(red);
            Assert.Equal("{\"selectNextCardSuit\":4}", Assert.Single(SentGame("17", 13)));
            Assert.False(red.interactable, "one guess at a time");

            // The reply turns the card and doubles the stake to 600, which enables the guess
            // again.
            Server("17", 13, new SC_SUBS_GAMBLE_SELECT { cardHistory = new[] { 5 }, selectNextCardSuit = 4, cardValue = 5, GambleAmount = 600, logicSeq = 6 });
            Assert.Equal("m_CardSprites4", PageChild("m_CardImage").GetComponent<Image>().sprite.name);
            Assert.Equal("600", PageChild("m_WinValueText").GetComponent<Text>().text);
            Assert.True(red.interactable);

            // Collecting (sub 14) and an empty reply close the page back to the main game, adding
            // the stake back: 4,700 + 600 = 5,300.
            Press(PageChild("m_CollectButton").GetComponent<Button>());
            Assert.Single(SentGame("17", 14));
            Server("17", 14, new SC_SUBS_GAMBLE_SELECT(), frames: 10);
            Assert.NotEqual("UIGame17GamblePage", TopPage());
            Assert.True(Find("Screens/m_MainGameRoot").activeSelf);
            Assert.Equal("5,300", Chips);   // the 600 collected stays
        }
    }
}
