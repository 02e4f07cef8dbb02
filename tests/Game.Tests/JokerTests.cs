/*
 * Tests game "30" through its UI. Each test logs in, builds the room-enter table with Table,
 * enters the room, then reads the game's private fields with Field and the text of named children.
 * It presses buttons as a player would, feeds server replies with ReceiveGame and checks outgoing
 * messages with Sent and SentGame. A change of room data is simulated by entering again with a new
 * table and raising event 6, after which the same root object must show the new data.
 */
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Joker poker (game "30").</summary>
    public class JokerTests : CardGameTest
    {
        /// <summary>The room's table as the room-enter body carries it, its nested messages as JSON text.</summary>
        static string Table(int status, int uniqueId, object startMessage = null, object scene = null, int[] bets = null, object hold = null, int lastSub = 0) => JsonConvert.SerializeObject(new
        {
            gameUniqueId = uniqueId, gameStatus = status, logicSeq = 20, betCnt = 50, roomType = 1, betArry = bets ?? new[] { 10, 50, 100 },
            gameOddsList = new[] { new { cardType = 1, odds = 2 } },
            lastSubMessage = startMessage == null ? "" : Message(startMessage, lastSub),
            sceneInfo = scene == null ? "" : JsonConvert.SerializeObject(scene), mLastHoldMsg = hold == null ? "" : Message(hold),
        });

        /// <summary>
        /// Wraps a body in the sub-message shape: privatedata is itself serialized, so the result
        /// is JSON holding JSON text, one level deeper than the table that embeds it.
        /// </summary>
        static string Message(object privatedata, int subcmd = 0) => JsonConvert.SerializeObject(new { subcmd, body = new { privatedata = JsonConvert.SerializeObject(privatedata) } });

        /// <summary>
        /// One seat at chair 0 held by "me" with 9000 chips; the tests expect this to show as
        /// "9,000", with a thousands separator.
        /// </summary>
        const string MeSeated = "[{\"id\":\"p1\",\"name\":\"me\",\"icon\":\"1\",\"chair\":0,\"jetton\":9000}]";

        [Fact]
        public void TheTableIsRestoredFromTheRoomDataAndAgainWhenTheRoomChanges()
        {
            LogIn(5000);
            // Status 2 with a start message and a scene of dealt cards puts the table in the draw
            // step; the room's period comes from the start message (8888), not the unique id.
            EnterRoom("30", "3001", Table(2, 555, new { iBet = 50, periode = 8888 }, new { cardList = new[] { 1, 2, 3, 17, 66 } }), MeSeated);
            var fruits = Find<UIGame30SitchFruits>();
            var root = Find<UIGame30Root>();

            // In the draw: the round's period and bet, the draw button and the dealt cards.
            Assert.Equal(20, root.GetLogicSeq());
            Assert.Equal(("8888", "3001", "me", "9,000"), (Text(root, "roomP"), Text(root, "roomId"), Text(root, "textName"), Text(root, "textMoney")));
            Assert.Equal("50", root.transform.Find("TextNum").GetComponent<Text>().text);
            Assert.True(Shown(root, "changeTitle"));
            Assert.False(Shown(root, "viewMode"));
            Assert.Equal("draw", Field<Button>(root, "dealOrDrw").transform.Find("Image").GetComponent<Image>().sprite.name);
            var faces = Field<Sprite[]>(fruits, "mCardSprites");
            // The card values 1, 2, 3, 17 and 66 are expected to show sprites 1, 2, 3, 14 and 53
            // of mCardSprites, so faces are not indexed by raw value.
            Assert.Equal(new[] { 1, 2, 3, 14, 53 }.Select(i => faces[i]), Field<Image[]>(fruits, "mCards").Select(c => c.sprite));

            // The room's data changed (event 6): a new round waiting for its deal, watched by someone else's seat.
            EnterRoom("30", "3001", Table(1, 556), "[{\"id\":\"p2\",\"name\":\"bob\",\"icon\":\"2\",\"chair\":0,\"jetton\":100}]");
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(6, null); // as the lobby tells a change of the room's data
            // With no start message the period text falls back to the table's unique id (556), and
            // the player text follows the new seat list.
            Assert.Equal(("556", "bob"), (Text(root, "roomP"), Text(root, "textName")));
            Assert.True(Shown(root, "viewMode"));
            Assert.Equal("deal", Field<Button>(root, "dealOrDrw").transform.Find("Image").GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void TheBetChangerStepsThroughTheRoomsBetsAndThePayTableFollows()
        {
            LogIn(5000);
            EnterRoom("30", "3001", Table(1, 555), MeSeated);
            var root = Find<UIGame30Root>();
            var changer = Field<GameObject>(root, "changeOdds").GetComponent<Button>();
            Text bet = root.transform.Find("TextNum").GetComponent<Text>(), payout = Field<GameObject[]>(root, "cardTypeOdds")[0].transform.Find("num").GetComponent<Text>();
            // The table's betCnt of 50 is the starting bet, and the first pay row shows bet times
            // its odds: 50 × 2 = 100.
            Assert.Equal(("50", "100"), (bet.text, payout.text));
            // From 50 the first press moves to 10 (pay 20) and the second to 100 (pay 200), so the
            // payout is recomputed on each change.
            Press(changer);
            Assert.Equal(("10", "20"), (bet.text, payout.text));
            Press(changer);
            Assert.Equal(("100", "200"), (bet.text, payout.text));
        }

        [Fact]
        public void ATableEnteredDuringAGambleOpensTheGamblePageAsTheRoomLeftItAndEachPickPlaysOnUntilTheTableTakesTheBalance()
        {
            LogIn(5000);
            // Status 4 with a scene carrying gamble amounts and a held hand makes entry open the
            // gamble page on top, rather than only the root.
            EnterRoom("30", "3001", Table(4, 557, scene: new { GambleAmount = 500, GambleWin = 1000, cardColorHistory = new[] { 1, 66 }, gambleButton = new[] { 1, 3 } },
                hold: new { cardList = new[] { 1, 17, 33, 4, 66 }, iBet = 50, periode = 8889, gambleButton = new[] { 1 }, winCardType = 3, winCardList = new[] { 1, 17, 33 } }), MeSeated);

            var gamble = Top<UIGame30Gamble>();
            Assert.Equal(("500", "1,000"), (Text(gamble, "mAmountText"), Text(gamble, "mWinText")));
            // The two history cards [1, 66] light the first two history slots, and the third stays
            // hidden.
            Assert.Equal(new[] { true, true, false }, Field<Image[]>(gamble, "mHistoryCards").Take(3).Select(c => c.gameObject.activeSelf));
            // gambleButton [1, 3] shows bet buttons one and three, so button i is shown when i + 1
            // is in the list.
            Assert.Equal(new[] { true, false, true }, Field<Button[]>(gamble, "mBetButtons").Select(b => b.gameObject.activeSelf));
            Assert.Equal("8889", Text(Find<UIGame30Root>(), "roomP"));

            Field<Toggle>(gamble, "mBigToggle").isOn = true; // the player picks big
            Press(Field<Button[]>(gamble, "mBetButtons")[2]);
            // The big/small toggle and the pressed button's number (3) go out as sub-command 13 in
            // the game message's private JSON.
            Assert.Equal("{\"IsBig\":true,\"gambleBetType\":3}", SentGame("30", 13).Single());
            // A reply with bPlayNext true keeps the page open and redraws it: card 17 shows sprite
            // 14, a third history slot lights, and gambleButton [1, 2] shows only the first two
            // buttons.
            ReceiveGame("30", 13, "{'bPlayNext':true,'cardValue':17,'cardHistory':[1,66,17],'GambleAmount':1000,'gambolWin':2000,'gambleButton':[1,2]}");
            Assert.Equal(Field<Sprite[]>(gamble, "mCardSprites")[14], Field<Image>(gamble, "mDrawnCard").sprite);
            Assert.Equal(("1,000", "2,000"), (Text(gamble, "mAmountText"), Text(gamble, "mWinText")));
            Assert.Equal(new[] { true, true, true, false }, Field<Image[]>(gamble, "mHistoryCards").Take(4).Select(c => c.gameObject.activeSelf));
            Assert.Equal(new[] { true, true, false }, Field<Button[]>(gamble, "mBetButtons").Select(b => b.gameObject.activeSelf));

            // bPlayNext false ends the gamble; the balance in allPacketJetton reaches the root's
            // money text.
            ReceiveGame("30", 13, "{'bPlayNext':false,'cardValue':2,'cardHistory':[1,66,17,2],'allPacketJetton':12000}");
            Assert.Equal("12,000", Text(Find<UIGame30Root>(), "textMoney"));
            // Compared with == so a destroyed page counts as null.
            Assert.True(gamble == null, "the page closes");
        }

        [Fact]
        public void ARestoredWinNamesItsHandAndARefreshKeepsTheRoomsOneBet()
        {
            LogIn(5000);
            var hold = new { iBet = 100, periode = 9, cardList = new[] { 1, 17, 33, 4, 5 }, winCardList = new[] { 1, 17, 33 }, gambleButton = new[] { 1 }, winCardType = 3 };
            // A room with one bet and a held winning hand is restored from the hold message alone,
            // without a start message.
            EnterRoom("30", "3001", Table(1, 555, bets: new[] { 100 }, hold: hold), MeSeated);
            var root = Find<UIGame30Root>();
            Assert.Equal("Two Pair", Field<GameObject>(root, "winCardType").transform.Find("Text").GetComponent<Text>().text);

            // The next round of the same one-bet room.
            EnterRoom("30", "3001", Table(1, 556, bets: new[] { 100 }), MeSeated);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(6, null); // as the lobby tells a change of the room's data
            // On re-entry with one bet the changer is hidden, since there is nothing to step to.
            Assert.False(Shown(root, "changeOdds"), "one bet: no bet changer");
        }

        [Fact]
        public void AHandRestoredAfterItsChoicesClosedClearsOnlyAWinsPayRowAndLeavesNeitherMaskOn()
        {
            LogIn(5000);
            // Status 3 with last sub-command 17 and a hold with no win list is a lost hand whose
            // choices are already closed.
            EnterRoom("30", "3001", Table(3, 555, new { allPacketJetton = 9000 }, lastSub: 17, hold: new { iBet = 50, periode = 9, cardList = new[] { 1, 2, 3, 4, 6 } }), MeSeated);
            var root = Find<UIGame30Root>();
            Text payout = Field<GameObject[]>(root, "cardTypeOdds")[0].transform.Find("num").GetComponent<Text>();
            // Still 50 × 2, the unchanged row, because no winning row exists to clear.
            Assert.Equal("100", payout.text); // a lost hand has no winning row
            Assert.False(Shown(root, "animMask") || Shown(root, "animMaskS"));

            EnterRoom("30", "3001", Table(3, 556, new { allPacketJetton = 9000 }, lastSub: 17,
                hold: new { iBet = 50, periode = 10, cardList = new[] { 1, 14, 3, 4, 6 }, winCardList = new[] { 1, 14 }, gambleButton = new[] { 1 }, winCardType = 1 }), MeSeated);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().SendEvent(6, null); // as the lobby tells a change of the room's data
            // A win of type 1 clears that type's pay row to "0".
            Assert.Equal("0", payout.text);
            Assert.False(Shown(root, "animMask") || Shown(root, "animMaskS"));
        }

        [Fact]
        public void TheRoundsNumberOpensItsRecordPageWhichShowsItsDealAndHold()
        {
            LogIn(5000);
            EnterRoom("30", "7", Table(1, 1234), MeSeated);
            // The period text carries a Button, and pressing it opens the record page for this
            // room and round.
            Press(Field<Text>(Find<UIGame30Root>(), "roomP").GetComponent<Button>());
            var page = Top<UIGame30RecordPage>();
            page.RequestGameLogByRoom("7", "1234"); // asked again before the reply
            // Only the last request with cmd 302 is read, so the repeat must still carry room 7
            // and period 1234 as its sub-message.
            var request = JsonUtility.FromJson<ClientProto.CS_CMD_SINGLG_GAME_GLOBAL_MSG>(Sent(302).Last()).body;
            Assert.Equal(("30", 20, "{\"room_id\":7,\"periode\":1234}"), (request.gameId, request.subMsgId, request.subMsg));

            // Each detail entry's card list is itself JSON text, and the whole detail array is
            // serialized again inside the reply.
            string detail = JsonConvert.SerializeObject(new object[]
            {
                new { type = "deal", name = "me", bet = -500, dealcardlist = "[1,2,3,4,5]" },
                new { type = "hold", winscore = 2500, cardtype = 3, holdcardlist = "[1,17,33,4,66]" },
            });
            ReceiveGame("30", 20, JsonConvert.SerializeObject(new { room_id = 7, periode = 1234, detail }));
            // Amounts are shown divided by 100 with a " Coin" suffix: the deal's bet of -500 gives
            // an end balance of "5 Coin".
            Assert.Equal(("1234", "7", "me", "5 Coin"), (Text(page, "m_UniqueIdText"), Text(page, "m_TableText"), Text(page, "m_PlayerNameText"), Text(page, "m_EndBalanceText")));
            Assert.Equal("25 Coin", Text(page, "m_WinScoreText"));
            Assert.Equal("GAME WIN:", Field<Text>(page, "m_WinScoreText").transform.parent.GetComponent<Text>().text);

            var rows = Field<Transform>(page, "cardParent").Cast<Transform>().ToArray();
            // The hold row spells out the pay: bet 5 Coin × 5 = 25 Coin, matching winscore 2500.
            Assert.Equal(new[] { "First Turn", "Second Turn", "3 OF KIND 5 Coin x5 = 25 Coin" },
                rows.Select(r => (r.Find("Text") ?? r).GetComponent<Text>().text));
            var faces = Field<Sprite[]>(page, "m_CardSprites");
            // Child 0 of each turn row is skipped; children 1 to 5 are the five cards, with hold
            // values 17, 33 and 66 shown as sprites 14, 27 and 53.
            Assert.Equal(new[] { 1, 14, 27, 4, 53 }.Select(i => faces[i]), Enumerable.Range(1, 5).Select(i => rows[1].GetChild(i).GetComponent<Image>().sprite));

            // A lost hold: its loss is shown in coins, as a win is.
            ReceiveGame("30", 20, JsonConvert.SerializeObject(new { room_id = 7, periode = 1234, detail = JsonConvert.SerializeObject(new[] { new { type = "hold", winscore = -500, holdcardlist = "[1,2,3,4,5]" } }) }));
            // A negative winscore of -500 shows as "5" with the label switched to "GAME LOSE:".
            Assert.Equal(("5", "GAME LOSE:"), (Text(page, "m_WinScoreText"), Field<Text>(page, "m_WinScoreText").transform.parent.GetComponent<Text>().text));
        }
    }
}
