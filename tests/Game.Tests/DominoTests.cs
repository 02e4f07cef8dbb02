/*
 * Tests of the Domino room driven only through host messages. Each test opens the room on the 2D
 * or the 3D skin with Open, which also sets Table. It then feeds server replies (Receive, or Game
 * for Domino's own subcommands), advances frames so the table's timers and animations run, and
 * checks texts, shown parts, the account balance and the messages the client sent. Open must come
 * before Part or TextOf, because both read Table. Hand tests call StartHand first, which brings
 * the room's sequence to 12, so later replies carry logicSeq 13 and up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Domino table on both skins: UIGame5Root (2D) and RootForPointGame (3D).</summary>
    public class DominoTests : DominoTest
    {
        const string MySeat = "Player (0)/mUIGame4PlayerPokerGame/", BobSeat = "Player (1)/mUIGame4PlayerPokerGame/";

        /// <summary>
        /// My compare result in a showdown. winJetton 380 and feeJetton 20 make the 3D seat text
        /// "+380\nFee: 20". allPacketJetton 20280, which is StartHand's 19900 plus the 380 win, is
        /// the balance the showdown tests expect. cardType 1 is the type the tests read as "Twin
        /// Series".
        /// </summary>
        const string Me = "{\"CharId\":0,\"playerid\":\"1001\",\"nickName\":\"me\",\"winJetton\":380,\"feeJetton\":20,\"cardType\":1,\"cardList\":[12,34,56,66],\"totalJetton\":200,\"allPacketJetton\":20280}";
        /// <summary>
        /// Bob's result for the same showdowns. He loses 200 and has the same card type as mine.
        /// </summary>
        const string Bob = "{\"CharId\":1,\"playerid\":\"2002\",\"nickName\":\"bob\",\"winJetton\":-200,\"cardType\":1,\"cardList\":[11,22,33,44],\"totalJetton\":200,\"allPacketJetton\":14800}";

        /// <summary>
        /// Builds the turn notice (sub 3) for chair 0. Only the sequence, the check, bet and call
        /// flags and the all-in value change between calls. The fixed fields are what the bet tests
        /// work from: 19900 of my chips, 100 already put in this turn, a pot of 600 and a least
        /// raise of 200.
        /// </summary>
        static string Notice(int seq, bool check, long call, long allIn, bool bet = false) =>
            "{\"iCharId\":0,\"remaindSec\":15,\"bCanPot1\":true,\"bShowCheck\":" + check.ToString().ToLower() + ",\"bShowBet\":" + bet.ToString().ToLower() +
            ",\"callValue\":" + call + ",\"iAllInVal\":" + allIn + ",\"iAllInMost\":19900,\"iTurnJetton\":100,\"iMyJetton\":19900,\"iCurTurnMaxJetton\":400,\"iRaiseLeast\":200,\"iPot\":600,\"logicSeq\":" + seq + "}";

        /// <summary>
        /// Each Theory runs once on the 2D table (false) and once on skin 11's 3D table (true),
        /// reading the same part paths on both.
        /// </summary>
        [Theory, InlineData(false), InlineData(true)]
        public void EnteringTheRoomSeatsEachMemberWithNameAndChips(bool skin11)
        {
            // Seated by default, so RoomEnter puts me on chair 0 with 20000 chips and bob on chair
            // 1 with 15000.
            Open(skin11);
            Assert.Equal("me", TextOf(MySeat + "mNameText"));
            // Jetton 20000 is shown with group separators.
            Assert.Equal("20,000", TextOf(MySeat + "mChipsText"));
            Assert.Equal("bob", TextOf(BobSeat + "mNameText"));
            Assert.Equal("15,000", TextOf(BobSeat + "mChipsText"));
            // Part throws for a missing path, so this seat part exists and is only hidden, because
            // the room reply sets maxmember to 5.
            Assert.False(Part("Player (5)").activeSelf, "a five-seat room shows five seats");
            // The table's own chips text matches the room data's smallStake of 100.
            Assert.Equal("100", TextOf("mChipsText"));
        }

        [Theory, InlineData(false), InlineData(true)]
        public void AWatcherTakesAFreeSeatWithTheChipsChosenAndIsSeatedByTheRoomReply(bool skin11)
        {
            Open(skin11, seated: false);
            Assert.True(Part("Player (2)/mSitdownRootObj").activeSelf, "free seats offer to sit down");
            // Sitting down opens the take-coin page, and its OK button sends the request.
            Tap(Part("Player (2)/mSitdownButton"));
            Tap(Page("TakeCoinPage"), "mOkButton");
            // The sit request (cmd 31) names room 7 and carries 1000, the same value as the room
            // data's minGold.
            Assert.Contains(Sent(31), m => m.Contains("\"roomid\":\"7\"") && m.Contains(":1000"));
            // The reply that seats me puts me on chair 2. Counting from there over five seats,
            // bob's chair 1 lands on Player (4), since (1 - 2 + 5) mod 5 = 4.
            Receive(RoomEnter(2));
            Frames(5);
            Assert.Equal("me", TextOf(MySeat + "mNameText"));
            Assert.Equal("bob", TextOf("Player (4)/mUIGame4PlayerPokerGame/mNameText"));
        }

        [Fact]
        public void ARefusedSitDownShowsTheFailBox()
        {
            Open(false, seated: false);
            // A refused sit-down (cmd 114, result false), with no frame run, is enough to show the
            // box.
            Receive("{\"cmd\":114,\"body\":{\"result\":false}}");
            Assert.Equal(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_SITDOWN_FAIL_CONTENT), Label(Page("MessageBoxPage").Find("mMessageText")));
        }

        [Fact]
        public void The2DTableCountsDownTheCheckAsksForTheJackpotEach10SecondsAndEscapeAsksToLeave()
        {
            // Only the 2D table is opened here, seated on chair 0.
            Open(false);
            // Back in a room whose check-card time has 5 s left.
            Receive(RoomEnter(0).Replace("\\\"gameStatus\\\":0", "\\\"gameStatus\\\":2,\\\"curOpChair\\\":-1,\\\"gamePlayingStatus\\\":3,\\\"leftCheckCardTime4\\\":5000"));
            // leftCheckCardTime4 is 5000, which the first frame shows as 5 seconds.
            Frames(1);
            Assert.Equal("Check cards: 5", TextOf("mCheckCardTimeText"));
            // A hundred more frames run the countdown out and blank the text.
            Frames(100);
            Assert.Equal("", TextOf("mCheckCardTimeText"));
            // Two jackpot asks (cmd 38) went out while those frames ran.
            Assert.Equal(2, Sent(38).Length);
            // Escape is held for exactly one frame and cleared, so no later frame sees it pressed
            // again.
            Input.Pressed.Add(KeyCode.Escape);
            Frames(1);
            Input.Pressed.Clear();
            Assert.Equal(LocManager.GetInstance().GetText(LocKeys.KEY_ESCAPE_TABLE), Label(Page("MessageBoxPage").Find("mMessageText")));
        }

        [Theory, InlineData(false), InlineData(true)]
        public void AnotherPlayerSittingDownIsSeatedWithNameAndChips(bool skin11)
        {
            Open(skin11);
            // A sit-down by another player (cmd 114, result true) with logicSeq 11, the number
            // right after the room's 10, seats ann on chair 2.
            Receive("{\"cmd\":114,\"body\":{\"result\":true,\"chair\":2,\"logicSeq\":11,\"member\":{\"id\":\"3003\",\"name\":\"ann\",\"icon\":\"3\",\"chair\":2,\"jetton\":9000}}}");
            Frames(5);
            Assert.Equal("ann", TextOf("Player (2)/mUIGame4PlayerPokerGame/mNameText"));
            Assert.Equal("9,000", TextOf("Player (2)/mUIGame4PlayerPokerGame/mChipsText"));
        }

        [Theory, InlineData(false), InlineData(true)]
        public void TheDealShowsMyTilesFaceUpAndATileIdPastTheSetAsTheLastTile(bool skin11)
        {
            Open(skin11);
            StartHand();
            // Sub 1 deals me three cards with logicSeq 14, after StartHand's 12.
            Game(1, "{\"isFirstTurn\":true,\"cardList\":[12,34,77],\"logicSeq\":14}");
            // Forty frames give the deal's animation time to lay the tiles out.
            Frames(40);
            // Tiles 12, 34 are the 9th and 20th of the 28; 77 is none of them and shows the last (mended bound).
            var tiles = Enumerable.Range(0, 4).Select(i => skin11
                ? Part("m_3DController/m_CardItems0/m_Cards" + i).GetComponent<MeshFilter>().mesh?.name
                : Part(MySeat + "mCardImages" + i).GetComponent<RawImage>().texture?.name);
            // The art name's prefix differs by skin. The number after it is the tile's index.
            string art = skin11 ? "m_CardMesh" : "cardForntTexture";
            // 8 and 19 are the zero-based places of the 9th and 20th tiles, and 27 is the last of
            // 28. The fourth slot stays without art because only three tiles were dealt.
            Assert.Equal(new[] { art + 8, art + 19, art + 27, null }, tiles);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void ThePotListShowsEachSidePotWithAChipPileOfItsShareOfTheRoomMaximum(bool skin11)
        {
            Open(skin11);
            StartHand();
            // Sub 12 lists the pots. Only the first two, 35000 and 300, get chip piles in the
            // checks that follow.
            Game(12, "{\"potShow\":[35000,300,40000],\"potList\":[35000,300],\"logicSeq\":14}");
            Frames(60);
            Assert.Equal("35,000", TextOf("mGame5AllinChipsRoot0/ChipsText"));
            Assert.Equal("300", TextOf("mGame5AllinChipsRoot1/ChipsText"));
            // The 3D table also shows the first pot on its own pool pile.
            if (skin11) Assert.Equal("35,000", TextOf("m_3DController/m_PoolChipsItems0/m_UIChipsText"));
            // Above three quarters of the room's 40,000 maximum: the top (4th) chip level.
            Assert.Equal("mChipsImage3", Part("mGame5AllinChipsRoot0/Chips (7)").GetComponent<Image>().sprite.name);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void TheShowdownShowsTheHandsAndEachPlayersWin(bool skin11)
        {
            Open(skin11);
            StartHand();
            // The showdown (sub 5) has one game result in which chair 0 wins. It lists both
            // players' results again under AllPlayerCmpRes.
            Game(5, "{\"GameResult\":[{\"CmpPlayerList\":[" + Me + "," + Bob + "],\"WinnerList\":[0],\"ShowKeyCard\":[12,34],\"winNoticeType\":0}]," +
                    "\"AllPlayerCmpRes\":[" + Me + "," + Bob + "],\"AllJackpotWinRes\":[],\"logicSeq\":14}");
            // Fifty-five frames carry the showdown's display through to the results.
            Frames(55);
            // Bob's card type 1 shows as this name on his seat.
            Assert.Equal("Twin Series", TextOf(BobSeat + "mCardTypeText"));
            // The 3D seat text holds the win and the fee on separate lines. Bob's loss sits
            // between line breaks.
            if (skin11) Assert.Contains("+380\nFee: 20", TextOf("m_3DController/m_PlayerInfoItems0/m_ChipText"));
            if (skin11) Assert.Contains("\n-200\n", TextOf("m_3DController/m_PlayerInfoItems1/m_ChipText"));
            else Assert.Equal("+380", TextOf(MySeat + "mMessageText"));
            if (skin11) Assert.Equal("200", TextOf("m_3DController/m_PlayerChipsItems0/m_UIChipsText"));   // the win is added once, not once per pool pile
            // The balance becomes my allPacketJetton from the compare result.
            Assert.Equal(20280, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
        }

        [Fact]
        public void AJackpotWinOnThe3DTableCountsUpMyWin()
        {
            Open(true);
            StartHand();
            // The jackpot win of 5000 goes to chair 0, which is me.
            Game(5, "{\"GameResult\":[{\"CmpPlayerList\":[" + Me + "],\"WinnerList\":[0],\"ShowKeyCard\":[12,34],\"winNoticeType\":0}],\"AllPlayerCmpRes\":[" + Me + "," + Bob + "],\"AllJackpotWinRes\":[{\"CharId\":0,\"winJetton\":5000}],\"logicSeq\":14}");
            // The count-up needs these frames before the jackpot page shows its final value.
            Frames(105);
            // The jackpot page shows the amount without group separators.
            Assert.Equal("5000", Label(Page("WinJackpotPage").Find("mContentText")));
        }

        [Theory, InlineData(false), InlineData(true)]
        public void AShowdownWithoutPotsStillSettlesMyBalanceAndEndsWithTheSeatsChips(bool skin11)
        {
            Open(skin11);
            StartHand();
            // The showdown has only the compare results, with no GameResult and no jackpot list.
            Game(5, "{\"AllPlayerCmpRes\":[" + Me + "," + Bob + "],\"logicSeq\":14}");
            // This is checked before any frame, so the balance is set as soon as the message is
            // handled.
            Assert.Equal(20280, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
            Frames(55);
            // After the frames, Bob's seat shows 200.
            Assert.Equal("200", TextOf(BobSeat + "mChipsText"));
        }

        [Theory, InlineData(false), InlineData(true)]
        public void MyTurnOffersTheAllowedActionsAndEachIsSentWithItsAmount(bool skin11)
        {
            Open(skin11);
            StartHand();
            // The first turn allows a check or a bet but no call.
            Game(3, Notice(14, check: true, call: 0, allIn: 0, bet: true));
            Frames(10);
            Assert.True(Part("mTurnBar/CheckButton").activeSelf && Part("mTurnBar/BetButton").activeSelf);
            Assert.False(Part("mTurnBar/CallButton").activeSelf);
            // The tap sends a check, and the ten frames let the bar leave before the next notice.
            Tap(Part("mTurnBar/CheckButton"));
            Frames(10);

            // The second turn has a call of 300, so check gives way to call and all-in.
            Game(3, Notice(16, check: false, call: 300, allIn: 19800));
            Frames(10);
            Assert.False(Part("mTurnBar/CheckButton").activeSelf);
            Assert.True(Part("mTurnBar/CallButton").activeSelf && Part("mTurnBar/AllInButton").activeSelf);
            foreach (var action in new[] { "CallButton", "AllInButton", "FoldButton" })
            {
                Tap(Part("mTurnBar/" + action));
                Tap(Part("mTurnBar/" + action));   // a second tap as the bar slides out sends nothing
                Frames(10);
            }
            // Each action tapped sends exactly one bet, in tap order: check, call 300, all-in and
            // fold, with the type codes the test expects.
            Assert.Equal(new[] { "2:0", "4:300", "3:0", "1:0" }, Bets());
        }

        [Theory, InlineData(false), InlineData(true)]
        public void ABetOrAllInRaiseIsSentWithTheAmountChosenOnTheConfirmPage(bool skin11)
        {
            Open(skin11);
            StartHand();
            Game(3, Notice(14, check: true, call: 0, allIn: 0, bet: true));
            Frames(10);
            Tap(Part("mTurnBar/BetButton"));
            Frames(10);
            // The confirm page's prefab name differs by skin. Page returns the newest object whose
            // name starts with it.
            var page = Page(skin11 ? "PointGameConfirmPage" : "Game5ConfirmPage");
            // Opening the bet page sends one sub 11 message.
            Assert.Single(SentGame(11));
            // The one-pot button picks the pot of 600 from the notice, which is sent as "5:600".
            Tap(page, "mOnePotButton");
            Tap(page, "mConfirmButton");

            Game(3, Notice(16, check: false, call: 300, allIn: 0));
            Frames(10);
            // With a call of 300 and no check, the turn offers a raise.
            Assert.True(Part("mTurnBar/RaiseButton").activeSelf);
            Tap(Part("mTurnBar/RaiseButton"));
            Frames(10);
            page = Page(skin11 ? "PointGameConfirmPage" : "Game5ConfirmPage");
            // All-in on the confirm page uses my 19900 chips.
            Tap(page, "mAllInButton");
            Tap(page, "mConfirmButton");
            Assert.Equal(new[] { "5:600", "8:19800" }, Bets());   // a raise is sent less the 100 already in this turn
        }

        [Theory, InlineData(false), InlineData(true)]
        public void AShortStacksRaiseBelowTheLeastRaiseIsHeldToItsChipsOnTheConfirmPage(bool skin11)
        {
            Open(skin11);
            StartHand();
            foreach (bool allIn in new[] { false, true })   // the amount the page opens on, then the all-in button's
            {
                // My chips drop to 500 so that the short stack applies. The loop uses sequence 14
                // on the first pass and 16 on the second.
                Game(3, Notice(allIn ? 16 : 14, check: false, call: 300, allIn: 0).Replace("\"iMyJetton\":19900", "\"iMyJetton\":500"));
                Frames(10);
                Tap(Part("mTurnBar/RaiseButton"));
                Frames(10);
                var page = Page(skin11 ? "PointGameConfirmPage" : "Game5ConfirmPage");
                if (allIn) Tap(page, "mAllInButton");
                Tap(page, "mConfirmButton");
                // The frames let the bar and the page close before the next notice comes in.
                Frames(10);
            }
            Assert.Equal(new[] { "8:400", "8:400" }, Bets());   // the 500 chips less the 100 in, not the least raise of 600
        }

        [Theory, InlineData(false), InlineData(true)]
        public void ARoomEnteredMidHandShowsItsPotsOnTheirChipPiles(bool skin11)
        {
            // The pots arrive in the room data's potShow, so no hand or sub 12 is needed.
            Open(skin11, pots: "35000,300");
            Frames(30);
            Assert.Equal("35,000", TextOf("mGame5AllinChipsRoot0/ChipsText"));
            Assert.Equal("300", TextOf("mGame5AllinChipsRoot1/ChipsText"));
            // The first pile takes the top level, because 35000 of the room's maxGold of 40000 is
            // above three quarters (30000).
            Assert.Equal("mChipsImage3", Part("mGame5AllinChipsRoot0/Chips (7)").GetComponent<Image>().sprite.name);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void BuyingTheJackpotNeedsTheBalanceAndTheReplyMarksTheBoughtOne(bool skin11)
        {
            Open(skin11);
            // A second login reply sets my balance to 1500.
            LogIn(1500);
            foreach (var button in new[] { "m500Button", "m1000Button", "m2000Button" }) Tap(Part("mGame4BuyJackpot/" + button));
            // Only the two prices within 1500 are sent. The 2000 button sends nothing.
            Assert.Equal(new[] { "{\"jackpotVal\":500}", "{\"jackpotVal\":1000}" }, SentGame(6));
            // The tip the 2000 button shows instead is the one read here.
            Assert.Equal(LocManager.GetInstance().GetText(LocKeys2.KEY_GAME5_BUY_JACKPOT_TIPS_0), Page("TipsPage").Find("mTipsText").GetComponent<Text>().text);

            // The server's buy reply marks 2000 as bought even though it was not sent, and clears
            // the other marks.
            Game(6, "{\"result\":true,\"jackpotVal\":2000}");
            Assert.True(Part("mGame4BuyJackpot/m2000CheckImg").activeSelf);
            Assert.False(Part("mGame4BuyJackpot/m500CheckImg").activeSelf);
            Tap(Part("mGame4BuyJackpot/m2000Button"));
            // Tapping the button marked as bought sends its price again.
            Assert.Equal("{\"jackpotVal\":2000}", SentGame(6).Last());
        }

        [Theory, InlineData(false), InlineData(true)]
        public void TheJackpotButtonOpensThePageWithTheRoomsMultipliers(bool skin11)
        {
            Open(skin11);
            Tap(Part("mJackpotButton"));
            var page = Page(skin11 ? "PointGameJackpotPage" : "Game5JackpotPage");
            // The multiplier shown comes from the room data's royalFlushTimes of 100.
            Assert.Equal("= 100x", Label(page.Find("mTimesValuesWord0")));
            Tap(page, "mCloseButton");
            Frames(1);
            // Once destroyed, the page compares equal to null.
            Assert.True(page == null, "closed");
        }

        [Theory, InlineData(false), InlineData(true)]
        public void TheHistoryPageAsksForThePastHandsAndShowsTheNewestsSeats(bool skin11)
        {
            Open(skin11);
            Tap(Part("mHistoryButton"));
            // The history ask (cmd 49) names game 5.
            Assert.Contains("{\"cmd\":49,\"gameid\":\"5\"}", Sent(49));
            // Template for one past hand. U is replaced by a unique id, and the hand has me on
            // chair 0 and bob on chair 1.
            string hand = "{\"uniqueId\":U,\"mxPlayer\":5,\"selfChair\":0,\"Button\":1,\"JackPot\":500,\"smallBlindCount\":100,\"memList\":[" +
                "{\"bIsSet\":true,\"name\":\"me\",\"iChairId\":0,\"winJetton\":380,\"handCards\":[12,34,56,66]}," +
                "{\"bIsSet\":true,\"name\":\"bob\",\"iChairId\":1,\"winJetton\":-200,\"handCards\":[11,22,33,44]}]}";
            // Two hands, 76 and 77, each sent as a quoted JSON string inside hisList.
            Receive("{\"cmd\":49,\"body\":{\"hisList\":[" + Quoted(hand.Replace("U", "76")) + "," + Quoted(hand.Replace("U", "77")) + "]}}");
            Frames(5);
            var page = Page(skin11 ? "PointGameHistoryPage" : "Game5HistoryPage");
            // The page opens on the last hand of the list, 77.
            Assert.EndsWith(" 77", Label(page.Find("mUniqueIdText")));
            string bob = skin11 ? "m_3DCtr/m_PlayerInfoItems1/m_" : "mGame5PlayerArray1/mUIGame4PlayerPokerGame/m";
            Assert.Equal("bob", Label(page.Find(bob + "NameText")));
            // Bob's row shows his winJetton of that hand.
            Assert.Equal("-200", Label(page.Find(bob + (skin11 ? "ChipText" : "ChipsText"))));
            // The part named "1" switches the page to hand 76.
            Tap(page, "1");
            Assert.EndsWith(" 76", Label(page.Find("mUniqueIdText")));
        }

        [Theory, InlineData(false), InlineData(true)]
        public void APhraseAndAnEmotionPickedOnTheChatPageAreSentAndAChatLineAndAnEmotionShowInTheSendersBubble(bool skin11)
        {
            Open(skin11);
            string page = skin11 ? "PointGameChatPage" : "Game5ChatPage";
            Tap(Part("mChatButton"));
            // Opening the moves tab and then the chat tab again shows the phrase list.
            Tap(Page(page), "mTapBarGameMove");
            Tap(Page(page), "mTapBarChat");
            Tap(Page(page), ChatItem(skin11, "mShorMsgRootObj/mShorMsgPrefabObj"));
            // The chat page is opened again before picking an emotion.
            Tap(Part("mChatButton"));
            Tap(Page(page), ChatItem(skin11, "mEmotionRootObj/mEmotionPrefabObj"));
            // Chat (cmd 17) goes out as type 2 for the phrase "Hello!" and type 3 for the emotion
            // "emoj_1".
            Assert.Equal(new[] { "2:Hello!", "3:emoj_1" }, Sent(17).Select(JsonUtility.FromJson<ClientProto.CS_CMD_CHAT>).Select(m => m.body.content.type + ":" + m.body.content.tent));
            Receive("{\"cmd\":17,\"body\":{\"playerId\":\"2002\",\"content\":{\"type\":2,\"tent\":\"nice hand\"}}}");
            // My own emotion comes back from the server and shows in my bubble, just like bob's
            // chat line.
            Receive("{\"cmd\":17,\"body\":{\"playerId\":\"1001\",\"content\":{\"type\":3,\"tent\":\"emoj_1\"}}}");
            Assert.True(Part("Player (1)/mTalk").activeSelf);
            Assert.Equal("nice hand", TextOf("Player (1)/mTalk/mContentWord"));
            var emotion = Part("Player (0)/mTalk/mContentEmotion");
            Assert.True(emotion.activeSelf && !Part("Player (0)/mTalk/mContentWord").activeSelf);
            // The emotion is played from its two frames.
            Assert.Equal(new[] { "emoj_1_01", "emoj_1_02" }, emotion.GetComponent<UISpriteAnimation>().SpriteFrames.Select(f => f.name));
            // Fifty frames let the bubble's display time run out.
            Frames(50);
            Assert.False(Part("Player (1)/mTalk").activeSelf, "the bubble goes after its seconds");
        }

        [Theory, InlineData(false), InlineData(true)]
        public void WithTheTablesChatSwitchedOffTheChatPageOpensOnTheMovesAndSendsNothing(bool skin11)
        {
            // This login reply, with chat off, replaces the constructor's login before the room
            // opens.
            LogIn(50000, chat: false);
            Open(skin11);
            Tap(Part("mChatButton"));
            var page = Page(skin11 ? "PointGameChatPage" : "Game5ChatPage");
            // With chat off the chat tab is hidden and the page opens on the moves tab.
            Assert.False(page.Find("mTapBarChat").gameObject.activeSelf);
            Assert.True(page.Find("mTapBarGameMove").GetComponent<Toggle>().isOn);
            Tap(page, ChatItem(skin11, "mShorMsgRootObj/mShorMsgPrefabObj"));
            Assert.Empty(Sent(17));
        }

        /// <summary>The first copy of a chat list's item, under the chat tab's root; the 3D page's item is a button within.</summary>
        static string ChatItem(bool skin11, string list) =>
            (skin11 ? "mChatTransFather/" : "mChatRoot/") + list + (skin11 ? "(Clone)/mItemButton" : "(Clone)");

        /// <summary>
        /// Opens the back page from the table's back button. The page's prefab name depends on the
        /// skin.
        /// </summary>
        Transform BackPage(bool skin11)
        {
            Tap(Part("mBackButton"));
            return Page(skin11 ? "PointGameBackPage" : "Game5BackPage");
        }

        [Theory, InlineData(false), InlineData(true)]
        public void StandingUpAsksTheServerAndItsReplyEmptiesMySeat(bool skin11)
        {
            Open(skin11);
            Tap(BackPage(skin11), "mStandOprButton");
            // Standing up sends cmd 30 with no body.
            Assert.Contains("{\"cmd\":30}", Sent(30));
            // The reply confirms that chair 0 now only watches.
            Receive("{\"cmd\":30,\"body\":{\"result\":true,\"chair\":0,\"isSpectator\":true,\"reason\":\"\",\"logicSeq\":12}}");
            Frames(5);
            // The stored room reply drops me from its member list, so only bob is left.
            Assert.Equal(new[] { "bob" }, LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody().memberlist.Select(m => m.name));
            Assert.False(Part("Player (0)/mPokerRootObj").activeSelf, "my seat is empty");
            Assert.True(Part("Player (1)/mPokerRootObj").activeSelf);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void LeavingAfterConfirmingTakesTheBalanceBackToTheLobby(bool skin11)
        {
            Open(skin11);
            var back = BackPage(skin11);
            string leave = skin11 ? "mBackToRoomButton" : "mBackToLobbyButton";
            // The first leave is cancelled, so a single cmd 32 proves that cancelling sends
            // nothing.
            Tap(back, leave);
            Tap(Page("MessageBoxPage"), "mCancelButton");
            Tap(back, leave);
            Tap(Page("MessageBoxPage"), "mOkButton");
            Assert.Single(Sent(32), "{\"cmd\":32}");
            // The leave reply carries the balance 20400.
            Receive("{\"cmd\":32,\"body\":{\"result\":true,\"jetton\":20400,\"reason\":\"\"}}");
            // One state update applies the switch back to the home state.
            StateManager.Update();
            Assert.Equal("CStateHome", StateManager.GetLastStateName());
            // The account takes the balance from the leave reply.
            Assert.Equal(20400, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
        }

        [Theory, InlineData(false), InlineData(true)]
        public void SeatChangesMidHandKeepTheSequenceSoTheShowdownAndMyStandUpAfterThemAreApplied(bool skin11)
        {
            Open(skin11);
            StartHand();
            // Ann sits down with sequence 13, right after StartHand's 12.
            Receive("{\"cmd\":114,\"body\":{\"result\":true,\"chair\":2,\"logicSeq\":13,\"member\":{\"id\":\"3003\",\"name\":\"ann\",\"icon\":\"3\",\"chair\":2,\"jetton\":9000}}}");
            // The showdown follows with sequence 14 and still updates my balance.
            Game(5, "{\"AllPlayerCmpRes\":[" + Me + "," + Bob + "],\"logicSeq\":14}");
            Assert.Equal(20280, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
            // My stand-up comes last, with sequence 15.
            Receive("{\"cmd\":30,\"body\":{\"result\":true,\"chair\":0,\"isSpectator\":true,\"reason\":\"\",\"logicSeq\":15}}");
            Frames(5);
            // With no gap in 13, 14 and 15, no cmd 51 message goes out.
            Assert.Empty(Sent(51));
            Assert.False(Part("Player (0)/mPokerRootObj").activeSelf, "my seat is empty");
            // Ann sat down during the hand, so her seat uses the watch part rather than the
            // playing one.
            Assert.Equal("ann", TextOf("Player (2)/mUIGame4PlayerPokerWatch/mNameText"));   // seated mid-hand, she watches it
        }

        [Fact]
        public void ThePointResultPageShowsTheItemOfThePotsHandTypeAndNoneForTypeZero()
        {
            // The result page is built from its prefab alone, with no room entered.
            var page = Object.Instantiate(Resources.Load<PointGame.UIPointResultPage>("Prefabs/PointGame/PointGameResultPage"));
            // Builds a pot result with one player of the given card type and key cards 12 and 34.
            DominoProto.PotCmpRes Pot(int type) => JsonUtility.FromJson<DominoProto.PotCmpRes>("{\"CmpPlayerList\":[{\"cardType\":" + type + "}],\"ShowKeyCard\":[12,34]}");
            // Card type 2 turns on the item named mResultItemArray1.
            page.DisplayPotResult(Pot(2), 0f);
            Assert.True(page.transform.Find("mResultItemArray1").gameObject.activeSelf);
            page.DisplayPotResult(Pot(0), 0f);
            // Type zero leaves every result item hidden, including inactive ones, which
            // GetComponentsInChildren(true) also returns.
            Assert.DoesNotContain(page.GetComponentsInChildren<PointGame.UIPointResultItem>(true), item => item.gameObject.activeSelf);
        }
    }
}
