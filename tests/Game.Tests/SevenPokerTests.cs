/*
 * Plays the Seven Poker table, game "6" in room "601". Each test logs in with 5,000, enters with a
 * room built by Room, presses the user bar's buttons, feeds replies with ReceiveGame and checks
 * the texts on the chips panel and on the tips pages. The chips panel keeps three values apart.
 * Credit is the chips on the table (totalJetton, or nowCoin after a call), cash is the wallet
 * (allPacketJetton, or the account when that is 0), and FUL is the seat's fullSet, or the room's
 * while the seat is empty. Replies must carry the next logicSeq after the room's 10; a skipped
 * number drops the message and asks for a revert.
 */
using System.Linq;
using Game6;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Seven Poker (game "6").</summary>
    public class SevenPokerTests : CardGameTest
    {
        UIGame6Root root;
        UIGame6UserBar bar;
        UIGame6Chips chips;
        Image[] cards;

        /// <summary>The room's data: blind 10, 100 cash a chip, sequence 10, FUL 3; the seat's player with chips on the table.</summary>
        static string Room(long chips = 500, int status = 0) =>
            "{\"blind\":10,\"coinToCash\":100,\"callInCoin\":5,\"gameStatus\":{\"gameUniqueId\":77,\"gameStatus\":" + status + ",\"logicSeq\":10,\"fullSet\":2,\"mWinGet\":[1,2,3,4]," +
            "\"nowPlayer\":{\"playerid\":\"" + Me + "\",\"playerNickName\":\"me\",\"betLists\":[],\"totalJetton\":" + chips + ",\"allPacketJetton\":4000,\"holeCards\":[],\"fullSet\":3}}}";

        /// <summary>
        /// Room's defaults give 500 chips with the round not started. Room(status: 1) puts the
        /// round at the opening bet, and the 5,000 login is the balance the wallet falls back to.
        /// </summary>
        void Enter(string room = null)
        {
            LogIn(5000);
            EnterRoom("6", "601", room ?? Room());
            root = Find<UIGame6Root>();
            bar = Field<UIGame6UserBar>(root, "mUserBar");
            chips = Field<UIGame6Chips>(root, "mGameChips");
            cards = Field<Image[]>(Field<UIGame6Poker>(root, "mCardPoker"), "mCardImages");
        }

        /// <summary>
        /// Reads the message of the tips page on top.
        /// </summary>
        static string Game6Tip() => Text(Top<UIGame6TipsPage>(), "mContentText");

        [Fact]
        public void EnteringTheRoomShowsTheSeatedPlayerTheChipsAndTheStartButton()
        {
            Enter();
            Assert.Same(root, UIGame6Root.GetInstance());
            // The room text is the localized label followed by 601, and the round shows as P: 77.
            Assert.Equal(("me", L.GetText(Game6TextKey.KEY_GAME6_INFO_ROOM) + " 601", "P: 77"), (Text(root, "mPlayerNameText"), Text(root, "mRoomIdText"), Text(root, "mUniqueIdText")));
            Assert.Equal(("500", "3"), (Text(chips, "mCreditText"), Text(chips, "mFulText")));
            Assert.True(Shown(bar, "mButtonsRoot") && Shown(bar, "mStartButton"));
            Assert.False(Shown(bar, "mBetButton") || Shown(root, "mViewModeText"));
            // The scale tip fills {CASH} with coinToCash, 100, and {CHIPS} with 1.
            Assert.Equal(L.GetText(Game6TextKey.KEY_GAME6_INFO_SCALE).Replace("{CASH}", "100").Replace("{CHIPS}", "1"), Game6Tip());
        }

        [Fact]
        public void CallInAndOutAskTheServerAndItsRepliesMoveChipsAndWallet()
        {
            Enter();
            Press(bar, "mCallInButton");
            Press(bar, "mCallOutButton");
            // Both buttons send the current 500 chips and a count of 1, on sub-commands 1 and 2.
            Assert.Equal("{\"nowCoin\":500,\"callCoinCount\":1}", SentGame("6", 1).Single());
            Assert.Equal("{\"nowCoin\":500,\"callCoinCount\":1}", SentGame("6", 2).Single());

            ReceiveGame("6", 1, "{\"nowCoin\":600,\"allPacketJetton\":3900,\"logicSeq\":11}");
            Frames(10);
            // The call-in reply moves the chips from 500 to 600 and the wallet to 3,900, drawn
            // after the count-up frames.
            Assert.Equal((600, "600", "3,900"), (root.GetTotalJetton(), Text(chips, "mCreditText"), Text(chips, "mCashText")));
            ReceiveGame("6", 2, "{\"nowCoin\":0,\"allPacketJetton\":4500,\"logicSeq\":12}");
            Frames(10);
            Assert.Equal(("0", "4,500"), (Text(chips, "mCreditText"), Text(chips, "mCashText")));
        }

        [Fact]
        public void TheWalletFallsBackToTheAccountAndShowsTheNewestReply()
        {
            // With the room's wallet at 0, the cash falls back to the login's 5,000.
            Enter(Room().Replace("\"allPacketJetton\":4000", "\"allPacketJetton\":0"));
            Assert.Equal("5,000", Text(chips, "mCashText"));
            // A bet reply within the call reply's count-up.
            ReceiveGame("6", 1, "{\"nowCoin\":600,\"allPacketJetton\":3900,\"logicSeq\":11}");
            ReceiveGame("6", 4, "{\"betType\":5,\"betLists\":[10],\"totalJetton\":590,\"allPacketJetton\":3800,\"mGameState\":1,\"murniWinGet\":[],\"logicSeq\":12}");
            Frames(10);
            // The bet reply at 12 arrives during the call-in count-up, and its 3,800, not the
            // earlier 3,900, is what stays shown.
            Assert.Equal("3,800", Text(chips, "mCashText"));
        }

        [Fact]
        public void TheButtonsRefuseWhatTheChipsOrTheRoundDoNotAllow()
        {
            Enter(Room(chips: 0));
            Press(bar, "mStartButton");
            // With 0 chips, start is refused with the no-chips tip.
            Assert.Equal(L.GetText(Game6TextKey.KEY_GAME6_INFO_NOCHIPS), Game6Tip());
            Press(bar, "mCallOutButton");
            Assert.Equal(L.GetText(Game6TextKey.KEY_GAME6_INFO_CANNT_OUT_CHIPS), Game6Tip());

            // A status at 11 with gameStatus 1 starts round 78 and shows the bet and fold buttons.
            ReceiveGame("6", 9, "{\"gameStatus\":1,\"gameUniqueId\":78,\"murniWinGet\":[],\"logicSeq\":11,\"nowPlayer\":{\"playerid\":\"p1\",\"totalJetton\":500,\"holeCards\":[],\"fullSet\":3}}");
            Assert.Equal("P: 78", Text(root, "mUniqueIdText"));
            Assert.True(Shown(bar, "mBetButton") && Shown(bar, "mFoldButton"));
            Press(bar, "mCallOutButton");
            // During a round, call-out is refused with a different tip than with no chips.
            Assert.Equal(L.GetText(Game6TextKey.KEY_GAME6_INFO_CANNT_OUT_GAMING), Game6Tip());
            // None of the refused presses sent a bet (4) or a call-out (2).
            Assert.Empty(SentGame("6", 4).Concat(SentGame("6", 2)));
        }

        [Fact]
        public void AWaitForTheStartResetsTheViewOfAnEmptySeat()
        {
            // Removing the player id and name from the room leaves the seat empty.
            Enter(Room().Replace("\"playerid\":\"" + Me + "\",\"playerNickName\":\"me\",", ""));
            Assert.Equal("2", Text(chips, "mFulText"));   // the room's FUL while the seat is empty
            // The waiting status for an empty seat must reset the view without an exception, and
            // it takes its FUL, 3, from the message.
            Assert.DoesNotContain("Exception", LogOf(() => ReceiveGame("6", 9, "{\"gameStatus\":0,\"gameUniqueId\":78,\"murniWinGet\":[],\"logicSeq\":11,\"nowPlayer\":{\"totalJetton\":0,\"holeCards\":[],\"fullSet\":3}}")));
            Assert.Equal("3", Text(chips, "mFulText"));
        }

        [Fact]
        public void TheFulEditorSendsTheChosenValueAndTheServersReplySetsIt()
        {
            Enter(Room(status: 1)); // the FUL button shows while the opening bet is awaited
            Press(bar, "mFulButton");
            var page = Top<UIGame6EditFULPage>();
            // The editor opens at the current FUL, 3; one Add makes it 4, and confirm sends that
            // value as card.
            Assert.Equal("3", Text(page, "mValueText"));
            Press(page, "mAddButton");
            Press(page, "mConfirmButton");
            Assert.Equal("{\"card\":4}", SentGame("6", 3).Single());

            ReceiveGame("6", 3, "{\"card\":4,\"logicSeq\":11}");
            Assert.True(page == null, "the reply closes the editor");
            Assert.Equal("4", Text(chips, "mFulText"));
        }

        [Fact]
        public void StartSendsTheOpeningBetAndTheReplyShowsTheChipsLeft()
        {
            Enter();
            Press(bar, "mStartButton");
            Assert.Equal("{\"betType\":1}", SentGame("6", 4).Single());
            // Sending the opening bet raises the logic sequence from 10 to 11.
            Assert.Equal(11, root.GetLogicSeq());
            Assert.False(Shown(bar, "mStartButton"));

            ReceiveGame("6", 4, "{\"betType\":5,\"betLists\":[10],\"totalJetton\":490,\"allPacketJetton\":4000,\"mGameState\":1,\"murniWinGet\":[],\"logicSeq\":12}");
            Frames(10);
            // The reply's totalJetton, 490, is the 500 less the 10 in betLists.
            Assert.Equal((490, "490"), (root.GetTotalJetton(), Text(chips, "mCreditText")));
        }

        [Fact]
        public void TheDealShowsTheCardsOneByOneAndOffersBetAndFold()
        {
            Enter();
            ReceiveGame("6", 6, "{\"cardLength\":5,\"cardList\":[1,2,3,4,5],\"logicSeq\":11}");
            Assert.True(Shown(bar, "mBetButton") && Shown(bar, "mFoldButton"));
            // No card is visible when the deal arrives; seventy frames reveal the five in order
            // and leave the sixth image hidden.
            Assert.False(cards[0].gameObject.activeSelf);
            Frames(70);
            Assert.Equal(new[] { "1D", "2D", "3D", "4D", "5D", "-" }, cards.Take(6).Select(c => c.gameObject.activeSelf ? c.sprite.name : "-"));
        }

        [Fact]
        public void TheResultShowsTheWinToSaveAndTheWinSequenceCountsItIntoTheChips()
        {
            Enter();
            ReceiveGame("6", 7, "{\"cardList\":[1,17,33,2,3,4,5],\"ShowKeyCard\":[1,17,33],\"cardType\":7,\"logicSeq\":11,\"nowPlayer\":{\"winJetton\":200,\"totalJetton\":500}}");
            Assert.Equal(new[] { "1D", "1H", "1C" }, cards.Take(3).Select(c => c.sprite.name));
            Frames(40);
            // The win of 200 appears only after the result's frames have run.
            Assert.Equal("200", Text(chips, "mWinText"));
            Press(bar, "mSaveButton");
            Assert.Single(SentGame("6", 8));

            // The win sequence: the FUL win, then the plain win, each counted into the chips on the table.
            ReceiveGame("6", 8, "{\"cardList\":[1,17,33,2,3,4,5],\"ShowKeyCard\":[],\"cardType\":7,\"logicSeq\":12,\"nowPlayer\":{\"fullWin\":100,\"winJetton\":50}}");
            // The win sequence adds both wins to the total at once: 500 + 100 + 50 = 650.
            Assert.Equal(650, root.GetTotalJetton());
            Press(root, "mStopWinButoon");
            Assert.Single(SentGame("6", 14));
            Frames(12);
            // The credit counts up in two steps: 600 after 12 frames, which adds the FUL win of
            // 100, then 650 after 30 more.
            Assert.Equal("600", Text(chips, "mCreditText"));
            Frames(30);
            Assert.Equal("650", Text(chips, "mCreditText"));
        }

        [Fact]
        public void BalanceRefreshWaitsForTheServerAndShowsTheWallet()
        {
            Enter();
            Press(bar, "mRefreshButton");
            var wait = PageManager.GetTopPage();
            Assert.Equal("waitTipsPage", wait.name);
            Assert.Single(SentGame("6", 15));
            ReceiveGame("6", 15, "{\"allPacketJetton\":4200,\"logicSeq\":10}");
            // The reply closes the wait page that the refresh opened.
            Assert.True(wait == null);
            Assert.Equal("4,200", Text(chips, "mCashText"));
        }

        [Fact]
        public void TheRulesOpenOnTheirFirstPageTurnAndClose()
        {
            Enter();
            Press(root, "mRulerButton");
            Frames(1);
            var rules = Top<UIGame6RulesPage>();
            string[] pages = { "mPg1", "mPg2", "mPg3" };
            // Only the first of the three pages shows, and its right arrow moves to the second.
            Assert.Equal(new[] { true, false, false }, pages.Select(p => Shown(rules, p)));
            Press(rules, "mPage1RightBtn");
            Assert.Equal(new[] { false, true, false }, pages.Select(p => Shown(rules, p)));
            Press(rules, "mCloseButton");
            Frames(1);
            Assert.True(rules == null);
        }

        [Fact]
        public void LeavingAsksFirstAndTheServerDecides()
        {
            Enter();
            Press(root, "mExitButton");
            Assert.Equal(L.GetText(LocKeys.KEY_ESCAPE_TABLE), Text(Top<UIGame6TishiPage>(), "mContentText"));
            Press(Top<UIGame6TishiPage>(), "mCancelButton");
            // Cancel sends no message 32; OK then sends exactly one.
            Assert.Empty(Sent(32));
            Press(root, "mExitButton");
            Press(Top<UIGame6TishiPage>(), "mOkButton");
            Assert.Single(Sent(32));

            ReceiveGame("6", 13, "{\"result\":false,\"reason\":\"Still in a round\"}");
            // A refused leave shows the server's reason as a tip.
            Assert.Equal("Still in a round", Tip());
            ReceiveGame("6", 13, "{\"result\":true,\"levelPlayerId\":\"p1\",\"jetton\":4600}");
            // An accepted leave sets the account's coin to the reply's jetton.
            Assert.Equal(4600, LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin);
        }

        [Fact]
        public void AMessageOutOfSequenceAsksForARevertAndIsDropped()
        {
            Enter();
            // Sequence 13 skips 11 and 12. The FUL change is not applied, a 51 goes out and the
            // sequence is set to -1.
            ReceiveGame("6", 3, "{\"card\":7,\"logicSeq\":13}");
            Assert.Single(Sent(51));
            Assert.Equal((-1, "3"), (root.GetLogicSeq(), Text(chips, "mFulText")));
        }
    }
}
