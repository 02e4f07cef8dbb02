/*
 * Drives the Texas poker table (game "4") through its room UI: buying jackpot tiers, the
 * multipliers page, seats and chat bubbles, the chat page, hand history and seat changes. Each
 * test logs in with a coin balance and enters room 401 with a jackpot config and two members. It
 * then presses widgets or feeds messages and checks texts and visibility found by child or field
 * name. Game-level messages are sent and received through SentGame and ReceiveGame with the game
 * id and a sub-command number.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Texas poker (game "4").</summary>
    public class TexasTests : CardGameTest
    {
        void Enter(long coin)
        {
            LogIn(coin);
            // The room config sets jackpot tiers of 500, 1000 and 2000 and four hand multipliers.
            // One member sits at chair 0 with 300 chips and another at chair 1 with 700.
            EnterRoom("4", "401", "{\"buyjackpot1\":500,\"buyjackpot2\":1000,\"buyjackpot3\":2000,\"royalFlushTimes\":500,\"straightFlushTimes\":100,\"fourKindTimes\":50,\"fullHouseTimes\":10}",
                "[{\"id\":\"p1\",\"name\":\"me\",\"chair\":0,\"jetton\":300},{\"id\":\"p2\",\"name\":\"bob\",\"chair\":1,\"jetton\":700}]");
        }

        [Fact]
        public void BuyingAJackpotOfTheRoomsTiersChecksTheBalanceAndMarksOnlyWhatTheServerConfirms()
        {
            Enter(800);
            var buy = Find<UIGame4BuyJackpot>();
            // Tier labels come from the room config, with 1000 shown as 1K and 2000 as 2K.
            Assert.Equal(new[] { "500", "1K", "2K" }, new[] { "m500Text", "m1000Text", "m2000Text" }.Select(t => Text(buy, t)));

            // With 800 coins the 1000 tier is too dear, so only tips 0 shows and nothing is sent.
            Press(buy, "m1000Button");
            Assert.Equal(L.GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_0), Tip());
            Press(buy, "m500Button");
            Assert.Equal("{\"jackpotVal\":500}", SentGame("4", 6).Single());
            // The 500 request went out, but the check mark waits for the server to confirm it.
            Assert.False(Shown(buy, "m500CheckImg"));

            ReceiveGame("4", 6, "{\"result\":true,\"jackpotVal\":500}");
            Assert.True(Shown(buy, "m500CheckImg"));
            Assert.Equal(string.Format(L.GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_1), 500), Tip());
            // A refusal for 2000 shows tips 2 with the amount and leaves that tier unmarked.
            ReceiveGame("4", 6, "{\"result\":false,\"jackpotVal\":2000}");
            Assert.Equal(string.Format(L.GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_2), 2000), Tip());
            Assert.True(Shown(buy, "m500CheckImg") && !Shown(buy, "m2000CheckImg"));

            // A tier already held may be pressed again whatever the balance.
            ReceiveGame("4", 6, "{\"result\":true,\"jackpotVal\":1000}");
            // 1000 is now held, so pressing it sends again even though 1000 exceeds the 800
            // balance.
            Press(buy, "m1000Button");
            Assert.Equal("{\"jackpotVal\":1000}", SentGame("4", 6).Last());
        }

        [Fact]
        public void TheJackpotButtonOpensThePageWithTheRoomsMultipliers()
        {
            Enter(800);
            var root = Find<UIGame4Root>();

            Press(root, "mJackpotButton");
            var page = Top<UIGame4JackpotPage>();
            // The four multipliers from the config appear in order, formatted as "= " plus the
            // value plus "x".
            Assert.Equal(new[] { "= 500x", "= 100x", "= 50x", "= 10x" }, Field<Text[]>(page, "mTimesValuesWord").Select(t => t.text));
            Press(page, "mCloseButton");
            Frames(1);
            // Unity's == treats a destroyed object as null, so the page is gone one frame after
            // close.
            Assert.True(page == null);
        }

        [Fact]
        public void TheMembersSitAtTheirSeatsAndAChatLineShowsOverTheSendersSeatForAWhile()
        {
            Enter(800);
            var root = Find<UIGame4Root>();
            var seats = Field<UIGame4Player[]>(root, "mGame4PlayerArray");
            // A table of four uses the widgets 0, 2, 4 and 7; chair 1 sits at widget 2.
            Assert.Equal(new[] { true, false, true, false, true, false, false, true, false }, seats.Select(s => s.gameObject.activeSelf));
            // Widget 2 shows chair 1's name and chips, and the root shows room id 401.
            Assert.Equal(("bob", "700", "401"), (Text(seats[2], "mNameText"), Text(seats[2], "mChipText"), Text(root, "mRoomIdText")));

            // Command 17 from the chair 1 player, type 2, with the line in "tent".
            Receive("{\"cmd\":17,\"body\":{\"playerId\":\"p2\",\"content\":{\"type\":2,\"tent\":\"Nice hand\"}}}");
            Assert.True(Shown(seats[2], "mTalkRoot") && !Shown(seats[0], "mTalkRoot"));
            Assert.Equal("Nice hand", Text(seats[2], "mTalkText"));
            // After 31 frames the bubble is hidden again.
            Frames(31);
            Assert.False(Shown(seats[2], "mTalkRoot"));
        }

        [Fact]
        public void TheChatPageOpensInBothCopiesWithTheMovesSendsAnEmojiAndOpensNextOnTheLastTab()
        {
            Enter(800);
            var root = Find<UIGame4Root>();
            // Sub-command 14 records chair 1 adding 500 chips. It appears as one line in the moves
            // text of both chat page copies.
            ReceiveGame("4", 14, "{\"iCharId\":1,\"addToJetton\":500,\"allPacketJetton\":200,\"logicSeq\":11}");
            Press(root, "mChatButton");
            var copies = PageManager.GetTopPage().GetComponentsInChildren<UIGame4ChatPage>();
            Assert.Equal(new[] { "bob adds 500 chips\n", "bob adds 500 chips\n" }, copies.Select(c => Text(c, "mGameMoveText")));
            Assert.Equal(new[] { 4, 4 }, copies.Select(c => Field<GameObject>(c, "mEmotionRootObj").transform.childCount)); // the game's emojis
            Field<Toggle>(copies[0], "mTapBarGameMove").isOn = true; // the player picks the moves tab
            Assert.True(Shown(copies[0], "mGameMoveTransFather") && !Shown(copies[0], "mChatTransFather"));

            // Pressing the first emoji in the second copy sends command 17 of type 3 with
            // "emoj_1", and the page closes.
            Press(Field<GameObject>(copies[1], "mEmotionRootObj").GetComponentInChildren<UIGame4ChatEmotionItem>(), "mItemButton");
            Assert.Contains("\"type\":3,\"tent\":\"emoj_1\"", Sent(17).Single());
            Frames(1);
            Assert.True(copies[0] == null, "the page closes");
            Press(root, "mChatButton");
            // The chosen tab is kept, so the reopened page starts on the moves tab.
            Assert.True(Field<Toggle>(PageManager.GetTopPage().GetComponentInChildren<UIGame4ChatPage>(), "mTapBarGameMove").isOn);
        }

        [Fact]
        public void TheHistoryButtonAsksForTheHandsAndEachTabShowsItsHand()
        {
            Enter(800);
            // The history page is found before the button press and keeps the right side hidden
            // until the reply arrives.
            var page = Find<UIHistoryPage>();
            Press(Find<UIGame4Root>().transform.Find("HistoryButton").GetComponent<Button>());
            // The request is command 49 carrying game id 4.
            Assert.Contains("\"gameid\":\"4\"", Sent(49).Single());
            Assert.False(Shown(page, "mRightRoot"));

            // Builds one history entry, which differs from the others only in its unique id.
            string Hand(int id) => Quoted("{'uniqueId':" + id + ",'roomType':3,'roomId':7,'mxPlayer':2,'selfChair':0,'publicCardList':[14,27],'memList':[]}");
            Receive("{'cmd':49,'body':{'hisList':[" + Hand(1) + "," + Hand(2) + "]}}");
            Assert.True(Shown(page, "mLeftRoot") && Shown(page, "mRightRoot"));
            var tabs = Field<UIHistoryPageItem[]>(page, "mHistoryPageItemArray");
            // Two entries turn on two tabs, and the third stays hidden.
            Assert.Equal(new[] { true, true, false }, tabs.Take(3).Select(t => t.gameObject.activeSelf));
            // The last entry, id 2, is shown first. Clicking tab 1 shows entry 1.
            Assert.EndsWith("2", Text(page, "mGameUniqueId"));
            EventTriggerListener.Get(tabs[1].gameObject).OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
            Assert.EndsWith("1", Text(page, "mGameUniqueId"));
        }

        [Fact]
        public void AnotherPlayerSittingDownOrStandingUpChangesTheSeats()
        {
            Enter(800);
            var seats = Field<UIGame4Player[]>(Find<UIGame4Root>(), "mGame4PlayerArray");
            // Command 114 seats a new member at chair 2, which on this table uses widget 4.
            Receive("{\"cmd\":114,\"body\":{\"result\":true,\"chair\":2,\"logicSeq\":1,\"member\":{\"id\":\"p3\",\"name\":\"ann\",\"chair\":2,\"jetton\":900}}}");
            Assert.Equal(("ann", "900"), (Text(seats[4], "mNameText"), Text(seats[4], "mChipText")));
            // Command 30 stands chair 1 up, which empties widget 2 and leaves the other seats
            // shown.
            Receive("{\"cmd\":30,\"body\":{\"result\":true,\"chair\":1,\"logicSeq\":2}}");
            Assert.False(Shown(seats[2], "mPlayerRoot"));
            Assert.True(Shown(seats[0], "mPlayerRoot") && Shown(seats[4], "mPlayerRoot"));
        }
    }
}
