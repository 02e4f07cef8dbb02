/*
 * Drives the Big Two table (game "14") through server replies and button presses. Each test logs
 * in with 5000 coins and feeds a room-enter reply with its own seat list. It then presses buttons
 * on the pages it opens and checks the texts they show and the messages sent. Options opens the
 * options page from the table root and returns whatever page is then on top.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Big Two (game "14").</summary>
    public class BigTwoTests : CardGameTest
    {
        UIGame14Root root;

        void Enter(params (string id, int chair)[] members)
        {
            LogIn(5000);
            Seat(members);
            root = Find<UIGame14Root>();
        }

        /// <summary>
        /// Each member's id also serves as its name, and the small stake of 100 is what the buy-in
        /// page shows. A second call while at the table re-enters the room, which only replaces the
        /// seat list.
        /// </summary>
        static void Seat(params (string id, int chair)[] members) => EnterRoom("14", "1401", "{\"smallStake\":100}",
            "[" + string.Join(",", members.Select(m => "{\"id\":\"" + m.id + "\",\"name\":\"" + m.id + "\",\"chair\":" + m.chair + "}")) + "]");

        UIGame14Options Options()
        {
            Press(root, "mOptionsButton");
            return Top<UIGame14Options>();
        }

        [Fact]
        public void TheSeatedPlayerStandsUpOrGoesBackToTheRoomListAfterAConfirm()
        {
            Enter((Me, 0), ("p2", 1));
            var options = Options();
            Assert.Equal(L.GetText(LocKeys.KEY_GAME4_STAND_UP), Text(options, "mStandOprText"));
            Press(options, "mStandOprButton");
            Assert.Contains("\"betType\":0,\"playCardType\":0", SentGame("14", 8).Single()); // a WAIT bet
            Frames(1);
            // The options page is gone a frame after the stand press; UnityEngine.Object's
            // equality reports a destroyed object as null.
            Assert.True(options == null);

            Press(Options(), "mBackToRoomButton");
            Assert.Equal(L.GetText(LocKeys.KEY_BACKPAGE_BACK_MAKESURE), Text(Top<UIMessageBoxPage>(), "mMessageText"));
            Press(Top<UIMessageBoxPage>(), "mCancelButton");
            // Cancelling the confirm sends no sub-command 7; only the OK below sends the pass.
            Assert.Empty(SentGame("14", 7));
            Press(Options(), "mBackToRoomButton");
            Press(Top<UIMessageBoxPage>(), "mOkButton");
            Assert.Contains("\"betType\":1,\"playCardType\":1", SentGame("14", 7).Single()); // a PASS bet
        }

        [Fact]
        public void AWatcherSitsDownAtTheFirstFreeChairUnlessTheTableIsFull()
        {
            // The four others take all four chairs, so the watcher's sit press gives the
            // table-full tip.
            Enter(("p2", 0), ("p3", 1), ("p4", 2), ("p5", 3));
            Press(Options(), "mStandOprButton");
            Assert.Equal(L.GetText(LocKeys.KEY_GAME4_SITDOWN_FAIL_FULL), Tip());

            // Chair 2 is freed, and the sit request must name it as the first free chair, with all
            // 5000 coins as buy-in.
            Seat(("p2", 0), ("p3", 1), ("p5", 3));
            var options = Options();
            Assert.Equal(L.GetText(LocKeys.KEY_GAME4_SIT_DOWN), Text(options, "mStandOprText"));
            Press(options, "mStandOprButton");
            var buyIn = Top<UIGame14BuyIn>();
            Assert.Equal(("5,000", "100"), (Text(buyIn, "mCoinText"), Text(buyIn, "mStakeText")));
            Press(buyIn, "mConfirmButton");
            var sit = JsonUtility.FromJson<SitDown>(Sent((int)CommandCodes.CMD_ROOM_SITDOWN).Single()).body;
            Assert.Equal(("14", "1401", 2, 5000L), (sit.gameid, sit.roomid, sit.chair, sit.coin));
        }

        /// <summary>
        /// JsonUtility reads the sit-down request through these serializable shapes, so their field
        /// names must match the JSON keys.
        /// </summary>
        [System.Serializable] class SitDown { public SitDownBody body; }
        [System.Serializable] class SitDownBody { public string gameid, roomid; public int chair; public long coin; }

        [Fact]
        public void TheChatPageOffersTheGamesEmojisAndSendsThePressedOne()
        {
            Enter((Me, 0));
            Press(root, "mChatButton");
            Frames(1);
            var emojis = Top<UIGame14ChatPage>().GetComponentsInChildren<UIGame14ChatEmotionItem>();
            Assert.Equal(4, emojis.Length);
            // The second emoji (index 1) goes out as chat type 3 with the text emoj_2.
            Press(emojis[1], "mItemButton");
            Assert.Contains("\"type\":3,\"tent\":\"emoj_2\"", Sent(17).Single());
            Frames(1);
            Assert.True(emojis[0] == null, "the page closes");
        }

        [Fact]
        public void AResultRowShowsTheLossArrowTheAmountsAndTheHandWithAcesAndTwosLast()
        {
            Enter((Me, 0));
            var row = Find<HistoryMy>();
            // Seat 2 with six cards, a loss of 200 and 5000 coins; the negative amount selects the
            // second arrow sprite.
            row.SetPlayerInfo(2, new[] { 2, 1, 19, 33, 49, 17 }, -200, 5000, "bob");
            Assert.Same(root.Arrows[1], Field<Image>(row, "Arrow").sprite);
            Assert.Equal("-200", Field<GameObject>(row, "jetton").transform.Find("TextBet").GetComponent<Text>().text);
            Assert.Equal(("5,000", "bob", "2"), (Text(row, "myCoin"), Text(row, "myName"), Field<Image>(row, "sitNum").sprite.name));
            var slots = Field<Transform>(row, "cardNormal");
            // Slots 1 to 6 hold the six cards with the 3 first, the aces next and the 2 last. Slot
            // 7 stays inactive and reads as -.
            Assert.Equal(new[] { "3_red", "1_square", "1_blossom", "1_red", "1_black", "2_square", "-" }, Enumerable.Range(1, 7).Select(i => slots.Find(i.ToString()))
                .Select(s => s.gameObject.activeSelf ? s.GetComponent<Image>().sprite.name : "-"));
        }
    }
}
