/*
 * Exercises lottery game 40 through LotteryTest: Open feeds a room-enter reply built from oneRoom
 * values, Enter presses a game's lobby button, Type and KeyDown drive the keypad, and Confirm then
 * Ok send the bet request that SentBets decodes. Reply plays the server's answer on sub-command 1.
 * Odds are given in ten-thousandths, so 30000000 shows as 3000x and 19000 as 1.900, and discounts
 * in hundredths of a percent, so 1000 takes 10% off a stake of units times the room multiple. Each
 * class keeps page fields that its entry helper fills before any other helper reads them.
 */
using System.Linq;
using LotteryProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests of the 4D/3D/2D page; each test calls Enter4D first, since the helpers read the page
    /// and rows it sets.
    /// </summary>
    public class LotteryRoomTests : LotteryTest
    {
        Game2Special page;
        Game2Item[] rows;

        /// <summary>The 4D/3D/2D page (games 1 and 2) with its rows, its room entered through the lobby.</summary>
        void Enter4D(oneRoom room = null)
        {
            Open(room ?? Room4D());
            Enter(1);
            page = Page<Game2Special>(1);
            rows = Rows<Game2Item>(page);
        }

        /// <summary>
        /// A row's digit slots run 0 to 3 from left to right, so slot 3 holds the last digit.
        /// </summary>
        Button NumBtn(int row, int slot) => Field<Button[]>(rows[row], "numsBtn")[slot];
        string Shown(int row, string field) => Field<Text>(rows[row], field).text;
        /// <summary>
        /// Reads one text of the page's totals block: TextNum before the discount, TextDis and
        /// TextSubtotal.
        /// </summary>
        string Total(string name) => Txt(Field<Transform>(page, "objAllMoney"), name);
        void Confirm() => Press(Btn(Keys, "confirm"));
        Button Stake(int row) => Btn(rows[row], "payBet");

        [Fact]
        public void TheLobbyButtonOfARoomEntersItsGameWithTheRoomDataAndReturnLeavesIt()
        {
            Enter4D();
            // Only room type 1 is offered, so button 1 shows while button 2 stays hidden.
            Assert.Equal(("1", false), (Field<Button[]>(Lobby, "gameBtn")[1].name, Field<Button[]>(Lobby, "gameBtn")[2].gameObject.activeSelf));    // no room for button 2
            Assert.True(!Lobby.gameObject.activeSelf && page.gameObject.activeInHierarchy);
            // Country, the draw id P-100 and the room multiple all come from the room-enter data.
            Assert.Equal(("INDOLOTERE 11.30", "P-100", "(x1000)"), (page.ctry.text, page.idText.text, Field<Text>(page, "txtMultiple").text));
            Assert.Equal(3, Root.betCount);     // stake digits: 500,000 / 1000

            // The first return button goes back to the lottery lobby and hides the game page.
            Press(Field<Button[]>(Root, "returnButtons")[0]);
            Assert.True(Lobby.gameObject.activeSelf && !page.gameObject.activeInHierarchy);
        }

        [Fact]
        public void ARoomOfferedWithNoGamePageGetsNoLobbyButton()
        {
            // Rooms of type -1, 3 and 8 come beside the 4D room; button 3 shows, while button 8
            // stays hidden although its room was offered.
            Open(Room4D(), Room(-1, 1, 1000, 0), Room(3, 1, 1000, 0), Room(8, 1, 1000, 0));
            var buttons = Field<Button[]>(Lobby, "gameBtn");
            Assert.Equal((true, true, false), (buttons[1].gameObject.activeSelf, buttons[3].gameObject.activeSelf, buttons[8].gameObject.activeSelf));
        }

        [Fact]
        public void TheLobbysSettingButtonTurnsTheScreenToPortraitWhereTheGameOpensOnItsPanel()
        {
            Open(Room4D());
            // The lobby's setting button turns Screen from 1 to 2 and swaps RootH for RootV; Page
            // reads the pref on each call, so it then picks gamePagesV.
            Press(Btn(Lobby, "setting"));
            Assert.Equal(2, PlayerPrefs.GetInt("Screen"));
            Assert.True(Root.transform.Find("RootV").gameObject.activeSelf && !Root.transform.Find("RootH").gameObject.activeSelf);
            Enter(1);
            Assert.True(Page<Game2Special>(1).gameObject.activeInHierarchy);
        }

        [Fact]
        public void ACountryWhoseOnly4DRoomIsTheSpecialOneEntersItAndTakesNumbers()
        {
            var special = Room4D();
            // Only type 2 is offered, and button 1 must still lead to the 4D page with this room.
            special.roomType = 2;
            Enter4D(special);
            Press(NumBtn(0, 0));
            Type("5678");
            Assert.Equal("4D", Shown(0, "txtType"));
        }

        [Fact]
        public void TheTypeFollowsWhichSlotsAreFilled()
        {
            Enter4D();
            var loc = LMMonoSingleton<LocManager>.GetInstance();

            Press(NumBtn(0, 0));
            Type("5678");
            // Four digits make a 4D at 30000000 / 10000 = 3000x.
            Assert.Equal(("4D", "3000x"), (Shown(0, "txtType"), Shown(0, "txtOdds")));
            // Row 1 fills slots 1 to 3: the last three digits make a 3D.
            Press(NumBtn(1, 1));
            Type("567");
            Assert.Equal("3D", Shown(1, "txtType"));

            // Row 2: slots 2-3 make 2D rear; adding slot 1 and deleting slot 3 leaves slots 1-2,
            // 2D middle; slot 0 gives slots 0-2, which has no type (N/A); deleting slot 2 leaves
            // slots 0-1, 2D front.
            Press(NumBtn(2, 2));
            Type("56");
            Assert.Equal(loc.GetText(GameTextKey.KEY_GAMETYPE_2DREAR), Shown(2, "txtType"));
            Press(NumBtn(2, 1));
            Type("7");
            Press(NumBtn(2, 3));
            Press(Btn(Keys, "delete"));
            Assert.Equal(loc.GetText(GameTextKey.KEY_GAMETYPE_2DMIDDLE), Shown(2, "txtType"));
            Press(NumBtn(2, 0));
            Type("1");
            Assert.Equal("N/A", Shown(2, "txtType"));
            Press(NumBtn(2, 2));
            Press(Btn(Keys, "delete"));
            Assert.Equal(loc.GetText(GameTextKey.KEY_GAMETYPE_2DFRONT), Shown(2, "txtType"));
        }

        [Fact]
        public void TheStakeShowsItsDiscountAndTheTotalsAddTheRows()
        {
            var room = Room4D();
            room.multiple = 2000;
            Enter4D(room);

            Press(NumBtn(0, 0));
            Type("5678");       // the stake field takes the focus after the last digit
            Type("0");          // no leading zero
            Type("5");
            // Stake 5 x multiple 2000 = 10,000; 10% off is 1,000, leaving a 9,000 subtotal.
            Assert.Equal(("9,000", "1,000", "10,000"), (Shown(0, "txtSubtotal"), Shown(0, "txtDiscount"), Total("TextNum")));
            Type("999");        // at most betCount (3) digits: 599
            Press(NumBtn(1, 1));
            Type("5672");
            // Row 0 is 599 x 2000 = 1,198,000 with 119,800 off; row 1 is a 3D with stake 2 x 2000
            // = 4,000 and 5% (200) off: 1,202,000, 120,000 and 1,082,000.
            Assert.Equal(("1,202,000", "120,000", "1,082,000"), (Total("TextNum"), Total("TextDis"), Total("TextSubtotal")));
            // The focus is still on row 1's stake, so delete drops its 2 and leaves only row 0's
            // 1,198,000.
            Press(Btn(Keys, "delete"));
            Assert.Equal("1,198,000", Total("TextNum"));
        }

        [Fact]
        public void BlockedNumbersRowsWithoutATypeAndStakesOutsideTheRoomLimitsAreRefused()
        {
            var room = Room4D();
            room.minBet = 2000;
            Enter4D(room);
            Press(NumBtn(0, 0));
            // 1234 fills the slots and the 1 becomes the stake; the blocked number shows BLOCK
            // where its odds would be.
            Type("12341");
            Assert.Equal("BLOCK", Shown(0, "txtOdds"));
            Confirm();
            Assert.Equal("1234 is block", TopText());
            // Deleting slot 3 leaves 123 in slots 0-2, which is not blocked but has no type.
            Press(NumBtn(0, 3));
            Press(Btn(Keys, "delete"));         // 123 blocks no more
            Confirm();
            Assert.Equal("Line 1 has the wrong type", TopText());

            Press(NumBtn(0, 3));
            Type("6");
            Assert.Equal("3000x", Shown(0, "txtOdds"));
            // 1236 is a 4D again, but a stake of 1 x 1000 is under the 2000 minimum.
            Confirm();
            Assert.Equal("The bet Number must be >= 2000 and <= 500000 in row1", TopText());

            Press(Stake(0));
            Type("01");         // 101 x 1000 is within the limits
            Press(NumBtn(1, 0));
            Type("1");
            Press(NumBtn(1, 2));
            Type("23501");      // 1_23: no type
            Confirm();
            Assert.Equal("Line 2 has the wrong type", TopText());
            Press(NumBtn(1, 0));
            Press(Btn(Keys, "delete"));
            // Deleting slot 0 leaves 23 at the rear, a valid 2D, but its stake of 501 x 1000 =
            // 501,000 is over the 500,000 maximum.
            Confirm();
            Assert.Equal("The bet Number must be >= 2000 and <= 500000 in row2", TopText());
            // None of the refused confirms sent any bet.
            Assert.Empty(SentBets());
        }

        [Fact]
        public void ConfirmedBetsAreSentAndTheAcceptedReplyClearsTheRowsAndPaysFromTheCoins()
        {
            Enter4D();
            Press(NumBtn(0, 0));
            // Row 0 is 5678 with stake 5; row 1 is 12 in slots 2-3 with stake 3.
            Type("56785");
            Press(NumBtn(1, 2));
            Type("123");

            Confirm();
            // Confirm only asks first, showing the root's sendText; Ok is what sends.
            Assert.Equal(Root.sendText, TopText());
            Ok();
            var bets = Assert.Single(SentBets());
            // 4D goes as bet type 1 at 10% off (5,000 to 4,500); 2D rear as type 5 at 2% off
            // (3,000 to 2,940).
            Assert.Equal(new[] { (1, 1, 1, "5678", 5000L, 4500L), (1, 1, 5, "12", 3000L, 2940L) },
                bets.Select(b => (b.countryType, b.roomType, b.betType, b.betNumber, b.betJetton, b.betActualJetton)));

            // A refusal shows the server's error and keeps the rows: 5,000 + 3,000 = 8,000.
            Reply(1, new SC_SUBS_SEND_BET { isOk = false, error = "Market closed" });
            Assert.Equal("Market closed", TopText());
            Assert.Equal("8,000", Total("TextNum"));

            // An accepted reply sets the coins to totalJetton, keeps logicSeq, clears the rows and
            // shows "-" for the empty total.
            Reply(1, new SC_SUBS_SEND_BET { isOk = true, totalJetton = 492560, logicSeq = 7, betLists = bets });
            Assert.Equal((492560L, 7, "-"), (LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin, Root.GetLogicSeq(), Total("TextNum")));
            Assert.Equal(string.Empty, rows[0].GetNumberString());
        }

        [Fact]
        public void AKeyHeldOverASecondShowsItsLargeImageUntilItIsReleased()
        {
            Enter4D();
            Press(NumBtn(0, 0));
            // KeyDown presses 7 without releasing it; five frames are not enough for the large
            // image, eleven are.
            var key = KeyDown(7);
            var big = key.transform.Find("ImageBig").gameObject;
            Frames(5);
            Assert.False(big.activeSelf);
            Frames(6);
            Assert.True(big.activeSelf);
            // Releasing types the digit into the slot and hides the large image.
            key.OnPointerUp(new PointerEventData(null) { pointerPress = key.gameObject });
            Assert.Equal(("7", false), (rows[0].GetNumberString(), big.activeSelf));
        }

        [Fact]
        public void TheLuckyKeySpinsTheFocusedDigitToARandomNumberAndTypesIt()
        {
            Enter4D();
            Press(NumBtn(0, 0));
            // The lucky key puts up the root's mask while the focused slot spins.
            Press(Btn(Keys, "luckly"));
            Assert.True(Root.imageMask.activeSelf);
            Type("9");          // the keypad is held while the digit spins
            // After 80 frames the mask is gone and one random digit is in slot 0; typing 234 then
            // completes a 4D.
            Frames(80);
            Assert.False(Root.imageMask.activeSelf);
            Assert.Equal(1, rows[0].GetNumberString().Length);
            Type("234");
            Assert.Equal("4D", Shown(0, "txtType"));
        }

        [Fact]
        public void AfterAnAcceptedBetTheLastAmountRetypesItsStakeAndTheSlipShowsItsBets()
        {
            PlayerPrefs.SetInt("Screen", 2);    // the last-amount key is on the portrait keypad
            Enter4D();
            Press(NumBtn(0, 0));
            Type("56785");
            Confirm();
            Ok();
            // The accepted bet with stake 5 becomes the amount the last-amount key can type again.
            Reply(1, new SC_SUBS_SEND_BET { isOk = true, totalJetton = 495500, betLists = SentBets()[0] });

            Press(NumBtn(1, 0));
            Type("1111");
            Assert.True(Btn(Keys, "LastAmount").enabled && Btn(Keys, "AddSlip").enabled);
            // LastAmount types stake 5 into row 1: 5 x 1000 = 5,000 is the whole total.
            Press(Btn(Keys, "LastAmount"));
            Assert.Equal(("5", "5,000"), (Txt(Stake(1), "TextNum"), Total("TextNum")));
            // AddSlip fills the first slip with the accepted 4D bet 5678 and leaves the second
            // hidden; the slip's clear hides it again.
            Press(Btn(Keys, "AddSlip"));
            var slips = Root.GetComponentsInChildren<GameSlipItem>(true);
            Assert.True(slips[0].gameObject.activeSelf && !slips[1].gameObject.activeSelf);
            Assert.Equal("4D", Field<Text>(slips[0], "typeText").text);
            Assert.Equal("5678", string.Concat(Field<GameObject[]>(slips[0], "itemNum").Select(o => Txt(o.transform, "TextNum"))));
            Press(Btn(slips[0], "clear"));
            Assert.False(slips[0].gameObject.activeSelf);
        }
    }

    /// <summary>The colok games: Colok Jitu (game 3), Colok Bebas (game 4) and Colok Bebas 2D (game 5), typed on the keypad.</summary>
    public class LotteryKindTests : LotteryTest
    {
        /// <summary>
        /// The totals block of the page last entered, set by Enter&lt;T&gt;.
        /// </summary>
        Transform totals;

        /// <summary>The rows of game gameId's page, the room shown and the game entered from the lobby.</summary>
        T[] Enter<T>(int gameId, oneRoom room) where T : Component
        {
            Open(room);
            Enter(gameId);
            var page = Page<GameIDManager>(gameId);
            totals = Field<Transform>(page, "objAllMoney");
            return Rows<T>(page);
        }

        static string Shown(Component row, string field) => Field<Text>(row, field).text;
        void Confirm() => Press(Btn(Keys, "confirm"));

        [Fact]
        public void ColokJituTakesOneDigitInAPositionWhoseTypeAndOddsItShowsAndSendsIt()
        {
            // Room 3: multiple 2000, 5% off, type 101 at 3x and type 102 at 3.5x.
            var rows = Enter<Game5ColokItem>(3, Room(3, 2000, 1000, 500, (101, 30000), (102, 35000)));
            var nums = Field<Button[]>(rows[0], "numsBtn");

            // A digit in position 1 makes the row a Kop at type 102's 3.5x.
            Press(nums[1]);
            Type("7");          // one digit: the stake takes the focus, the other positions are masked
            Assert.Equal(("Kop", "3.5x"), (Shown(rows[0], "txtType"), Shown(rows[0], "txtOdds")));
            Assert.True(nums[0].transform.Find("ImageMask").gameObject.activeSelf && !nums[0].enabled);
            Type("5");
            // 5 x 2000 = 10,000, and 5% off leaves 9,500.
            Assert.Equal(("9,500", "500", "10,000"), (Shown(rows[0], "txtSubtotal"), Shown(rows[0], "txtDiscount"), Txt(totals, "TextNum")));

            // Row 1 gets a stake but no position, which confirm refuses; delete then clears that
            // stake so only row 0 is sent.
            Press(Btn(rows[1], "payBet"));
            Type("5");          // a stake without a position
            Confirm();
            Assert.Equal("Line 2 has the wrong type", TopText());
            Press(Btn(rows[1], "payBet"));
            Press(Btn(Keys, "delete"));

            Confirm();
            Ok();
            var bet = Assert.Single(Assert.Single(SentBets()));
            // Position 1 goes out as bet type 102 with the digit 7 and the 10,000 stake.
            Assert.Equal((1, 3, 102, "7", 10000L), (bet.countryType, bet.roomType, bet.betType, bet.betNumber, bet.betJetton));
        }

        [Fact]
        public void ColokBebasRowsAreTheDigitsWithTheirOddsAndStakesOutsideTheLimitsAreRefused()
        {
            // Room 4: multiple 1000, minimum 5000, 5% off, type 201 at 2x, with digit 7 at the
            // special 1.5x.
            var room = Room(4, 1000, 5000, 500, (201, 20000));
            room.specailOdds = new[] { new specalNumRoomOdds { betType = 201, detail = new[] { new specalNumRoomOddsDetail { specalNum = "7", odds = 15000 } } } };
            var rows = Enter<Game6Item>(4, room);
            // Each row is one digit in order, so row 7 is digit 7.
            Assert.Equal(("2x", "1.5x", "7"), (Shown(rows[0], "txtOdds"), Shown(rows[7], "txtOdds"), Shown(rows[7], "numsBtn")));

            Press(Btn(rows[7], "payBet"));
            Type("3");
            // Stake 3 x 1000 = 3,000 with 150 off, under the 5,000 minimum.
            Assert.Equal(("2,850", "150", "3,000"), (Shown(rows[7], "txtSubtotal"), Shown(rows[7], "txtDiscount"), Txt(totals, "TextNum")));
            Confirm();
            Assert.StartsWith("The bet Number must be >= 5000 and <= 100000", TopText());

            // An appended 0 makes the stake 30, so 30,000 goes out within the limits.
            Type("0");
            Confirm();
            Ok();
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((4, 201, "7", 30000L), (bet.roomType, bet.betType, bet.betNumber, bet.betJetton));
        }

        [Fact]
        public void ColokBebas2DTakesTwoDigitsThenShowsItsThreeOddsAndSendsThePair()
        {
            // Three odds for each pair: 70x, 6x and 3x for types 301 to 303.
            var rows = Enter<Game7Item>(5, Room(5, 1000, 1000, 500, (301, 700000), (302, 60000), (303, 30000)));
            string Odds() => string.Join(" ", Field<Text[]>(rows[0], "txtOdds").Select(t => t.text));

            Press(Field<Button[]>(rows[0], "numsBtn")[0]);
            Type("4");          // the second digit takes the focus; no odds for one digit
            Assert.Equal("- - -", Odds());
            Type("2");
            Assert.Equal("70x 6x 3x", Odds());
            Type("5");
            // Stake 5 x 1000 = 5,000 with 5% (250) off leaves 4,750; the pair goes out as 42 on
            // type 301.
            Assert.Equal(("4,750", "5,000", "250"), (Shown(rows[0], "txtSubtotal"), Txt(totals, "TextNum"), Txt(totals, "TextDis")));

            Confirm();
            Ok();
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((5, 301, "42", 5000L), (bet.roomType, bet.betType, bet.betNumber, bet.betJetton));
        }

        [Fact]
        public void AnAcceptedBetClearsTheRowsWhileAnEmptyFieldFlashesWithoutError()
        {
            var rows = Enter<Game7Item>(5, Room(5, 1000, 1000, 500, (301, 700000), (302, 60000), (303, 30000)));
            Press(Field<Button[]>(rows[0], "numsBtn")[0]);
            Type("425");
            // After the accepted bet clears the rows, the test expects 30 frames of the flashing
            // empty field to log no null reference.
            Press(Field<Button[]>(rows[1], "numsBtn")[0]);     // an empty field: it flashes
            Confirm();
            Ok();
            Reply(1, new SC_SUBS_SEND_BET { isOk = true, totalJetton = 495000, betLists = SentBets()[0] });
            Assert.DoesNotContain("NullReferenceException", LogOf(() => Frames(30)));
        }
    }

    /// <summary>The other number games: quick bet, kombinasi, kembang kempis, and the rows no page hosts (4D v1, naga).</summary>
    public class LotteryGameTests : LotteryTest
    {
        [Fact]
        public void QuickBetTakesOneOptionAndAStakeShowsPayAndPayoutAndSendsWithTheLatestRoomData()
        {
            // Room 10's odds: 801 at 1.95, 802 at 2.1, 803 at 1.9 and 804 at 2.0; option 0 of item
            // 0 shows type 803 as 1.900.
            var room = Room(10, 1000, 1000, 500, (801, 19500), (802, 21000), (803, 19000), (804, 20000));
            Open(room);
            Enter(14);
            var items = Rows<Game16Item1>(Page<Game16QuickBet>(14));
            var toggles = Field<Button[]>(items[0], "toogleType");

            Assert.Equal("1.900", Field<Text[]>(items[0], "oddsT")[0].text);
            Press(toggles[2]);
            Press(toggles[0]);      // a later option picked before: its mark goes
            Assert.False(toggles[2].transform.Find("Image").gameObject.activeSelf);
            // GetRoomId returns the picked option's bet type: 803 for option 0, and 0 when nothing
            // is picked.
            int first = items[0].GetRoomId();
            Press(toggles[3]);      // option 3 (type 802) is picked, not taken as option 0 (mapped 3) clicked again
            int other = items[0].GetRoomId();
            Press(toggles[3]);      // picked again: dropped
            Assert.Equal((803, 802, 0), (first, other, items[0].GetRoomId()));
            Press(toggles[3]);
            Type("5");              // pay 5 x 1000 less 5%; payout adds 5 x 1000 x 2.1
            Assert.Equal(("4,750", "15,250"), (Txt(Keys, "GameObjectPay/TextPay"), Txt(Keys, "GameObjectPay/TextPayOut")));

            // The room comes again with a new multiple (re-entry): the bet is made with it.
            room.multiple = 2000;
            Receive(RoomEnter(room));
            Press(Btn(Keys, "confirm"));
            var bet = Assert.Single(Assert.Single(SentBets()));
            // The re-sent room data has multiple 2000, so the stake of 5 goes out as 10,000.
            Assert.Equal((10, 802, "0", 10000L), (bet.roomType, bet.betType, bet.betNumber, bet.betJetton));
            Reply(1, new SC_SUBS_SEND_BET { isOk = true, totalJetton = 490000, betLists = new[] { bet } });
            // The accepted reply puts the bet in the details page, typed AS at 10,000.
            var row = Assert.Single(Object.FindObjectOfType<UILotteryDetailsPage>().GetComponentsInChildren<DetailsDataItem5050>());
            Assert.Equal(("AS", "10,000"), (Field<Text>(row, "typeT").text, Field<Text>(row, "betText").text));
        }

        [Fact]
        public void QuickBetShowsTheGroupOfEachRoomOfferedWhoseOptionsBetTheirOwnTypes()
        {
            // Rooms 8, 9, 11 and 12 are offered; the quick bet page shows a group for each.
            Open(Room(8, 1000, 1000, 500, (602, 21000)), Room(9, 1000, 1000, 500), Room(11, 1000, 1000, 500), Room(12, 1000, 1000, 500, (1008, 25000)));
            Enter(14);
            var items = Field<GameObject[]>(Page<Game16QuickBet>(14), "objItem");
            // Item 5 shows room 8's type 602 as 2.100.
            Assert.Equal("2.100", Field<Text[]>(items[5].GetComponent<Game16Item3>(), "oddsT")[1].text);

            // Item 11's second option bets room 12's type 1008 at 5 x 1000 = 5,000.
            Press(Field<Button[]>(items[11].GetComponent<Game16Item5>(), "toogleType")[1]);
            Type("5");
            Press(Btn(Keys, "confirm"));
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((12, 1008, 5000L), (bet.roomType, bet.betType, bet.betJetton));
        }

        [Fact]
        public void KombinasiPairsTwoPositionsInTheOrderPickedEvenWhenOneIsPickedAgain()
        {
            // Room 13: multiple 2000, 10% off, type 2001 at 3.5x.
            Open(Room(13, 2000, 1000, 1000, (2001, 35000)));
            Enter(13);
            var komb = Page<Game15Kombinasi>(13);
            var row = Rows<Game15Item>(komb)[0];
            var lists = Field<Dropdown[]>(row, "typeObj");
            Press(Field<Button[]>(Root, "returnButtons")[0]);
            Enter(13);
            // Leaving and entering again leaves a single target on the row's writeOdds.
            Assert.Single(row.writeOdds.GetInvocationList());
            var loc = LMMonoSingleton<LocManager>.GetInstance();
            Assert.Equal(new[] { loc.GetText(GameTextKey.KEY_GAMETYPE_Big), loc.GetText(GameTextKey.KEY_GAMETYPE_Even) }, new[] { lists[3].options[0].text, lists[3].options[3].text });
            Assert.Equal("(x2000)", Field<Text>(komb, "txtMultiple").text);

            // List 0 is picked, then list 2, then list 0 again; the test expects list 0 to stay
            // first, sent as betType 2003 with betType_2 2012.
            lists[0].value = 1;
            lists[2].value = 3;
            lists[0].value = 2;
            Assert.Equal("3.5x", Field<Text>(row, "txtOdds").text);
            Assert.True(lists[1].transform.Find("ImageMask").gameObject.activeSelf);    // no third position
            Press(Field<Button>(row, "payBet"));
            Type("5");
            // 5 x 2000 = 10,000, and 10% off leaves 9,000.
            Assert.Equal(("10,000", "9,000"), (Txt(Field<Transform>(komb, "objAllMoney"), "TextNum"), Field<Text>(row, "txtSubtotal").text));
            Press(Btn(Keys, "confirm"));
            Ok();
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((13, 2003, 2012, 10000L), (bet.roomType, bet.betType, bet.betType_2, bet.betJetton));
        }

        [Fact]
        public void KembangKempisRowsBetTheirOwnTypeAtTheRoomsOdds()
        {
            // Room 12: 10% off, type 1001 at 2x and 1009 at 2.5x; row 8 bets type 1009.
            Open(Room(12, 1000, 1000, 1000, (1001, 20000), (1009, 25000)));
            Enter(12);
            var kk = Page<Game14KembangKempis>(12);
            var rows = Rows<Game14Item>(kk);
            Press(Field<Button[]>(Root, "returnButtons")[0]);
            Enter(12);
            // Entering a second time leaves a single target on row 8's writeOdds.
            Assert.Single(rows[8].writeOdds.GetInvocationList());
            Assert.Equal("2.500", Field<Text>(rows[8], "txtOdds").text);

            Press(Btn(rows[8], "payBet"));
            Type("5");
            // 5 x 1000 = 5,000 with 500 off.
            Assert.Equal(("5,000", "500"), (Txt(Field<Transform>(kk, "objAllMoney"), "TextNum"), Txt(Field<Transform>(kk, "objAllMoney"), "TextDis")));
            Press(Btn(Keys, "confirm"));
            Ok();
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((12, 1009, "0", 5000L), (bet.roomType, bet.betType, bet.betNumber, bet.betJetton));
        }

        [Fact]
        public void TheUnhostedRowsSendTheirStakeLessTheDiscount()
        {
            Open(Room4D());
            // Both rows come from Resources prefabs rather than from a page, and are driven
            // through their own methods.
            var v1 = Object.Instantiate(Resources.Load<Game1Item>("Lottery/Game1Item"));
            var naga = Object.Instantiate(Resources.Load<Game8Item>("Lottery/Game8Item"));

            v1.SetMultiple(1000);
            v1.SetRoomDiscount(new roomDisc { disc_4d = 1000 });
            for (int i = 0; i < 4; i++)
            {
                Press(Field<Button[]>(v1, "numsBtn")[i]);
                // Pressing slot i and then setting i + 5 writes 5, 6, 7 and 8.
                v1.SetCurrentNumber(i + 5);
            }
            Press(Field<Button>(v1, "payBet"));
            // Stake 5 x 1000 = 5,000 less disc_4d's 10% is 4,500, sent as type 1.
            v1.HandleKeyInput(5);
            var bet = v1.BuildBetRequest();
            Assert.Equal(("5678", 1, 5000L, 4500L), (bet.betNumber, bet.betType, bet.betJetton, bet.betActualJetton));
            v1.ClearAllBets();      // the row reset: no stake or type is left
            Assert.Equal((0L, 0), (v1.GetTotalBet(), v1.GetNumType()));

            naga.SetMultiple(1000);
            naga.UpdateRoomDiscount(new roomDisc { disc_normal = 1000 });
            Press(Field<Button[]>(naga, "numsBtn")[0]);
            // SetNumberAndAdvance fills slots 0 to 2 with 1, 2 and 3; naga uses disc_normal's 10%
            // and sends type 401.
            foreach (int d in new[] { 1, 2, 3 }) naga.SetNumberAndAdvance(d);
            naga.OnDigitPressed(5);
            bet = naga.BuildBetRequest();
            Assert.Equal(("123", 401, 5000L, 4500L), (bet.betNumber, bet.betType, bet.betJetton, bet.betActualJetton));
        }
    }

    /// <summary>The 4D room's combination generators: the 2D groups (page 2) and the permutations (page 3).</summary>
    public class LotteryComboTests : LotteryTest
    {
        /// <summary>Generator page P, sub-page item of the 4D room, and its ten rows (inactive, as the page holds
        /// them); the room entered from the lobby and the page dropdown set to item.</summary>
        (P page, R[] rows) Generator<P, R>(int item, oneRoom room) where P : GameIDManager where R : Component
        {
            // The dropdown's value change shows the sub-page only after a frame; the page comes
            // from subPagesH, so these tests stay in landscape.
            Open(room);
            Enter(1);
            Field<Dropdown[]>(Root, "subPageDropdowns")[0].value = item;
            Frames(1);
            var page = (P)Field<GameIDManager[]>(Root, "subPagesH")[item];
            return (page, Rows<R>(page));
        }

        /// <summary>
        /// Room4D with only its minimum bet changed.
        /// </summary>
        static oneRoom Room(int minBet)
        {
            var room = Room4D();
            room.minBet = minBet;
            return room;
        }

        /// <summary>
        /// The digit shown in one slot of a generated row.
        /// </summary>
        static string Digit(Component row, int slot) => Txt(Field<Button[]>(row, "numsBtn")[slot], "TextNum");

        [Fact]
        public void The2DGeneratorListsTheGroupsNumbersByFilterAndSendsThoseLeft()
        {
            var (page, rows) = Generator<Game4DDCOMBINATIONS, Game4Item>(2, Room(10000));
            var itemPage = Field<GameObject>(page, "itemPage");

            // Stake 5 with no group picked is refused with the type-or-amount message.
            Press(Btn(page, "betNums"));
            Type("5");
            Press(Btn(page, "Generate"));           // no group picked
            Assert.Equal("has the wrong type or amount", TopText());
            Press(Field<Button[]>(page, "toogleType")[1]);
            Press(Btn(page, "Generate"));           // 5 x 1000 under the room's 10,000
            Assert.False(itemPage.activeSelf);

            // The appended 0 makes the stake 50, which is 50,000 for each number.
            Type("0");
            Press(Field<Button[]>(page, "bigSmall")[1]);
            Press(Field<Button[]>(page, "oddEvent")[0]);
            Press(Btn(page, "Generate"));           // middle group, big and odd: 51, 53 .. 99
            Frames(1);
            Assert.True(itemPage.activeSelf);
            // The 25 odd numbers from 51 to 99 take 50,000 each, less 2% gives 49,000, and 25 x
            // 50,000 = 1,250,000.
            Assert.Equal(("5", "1", "49,000"), (Digit(rows[0], 1), Digit(rows[0], 2), Field<Text>(rows[0], "txtSubtotal").text));
            Assert.Equal("1,250,000", Txt(Field<GameObject>(page, "allMoney").transform, "TextBet"));

            Press(Btn(rows[0], "btnClear"));         // 51 dropped
            Press(Btn(Keys, "confirm"));
            Ok();
            var bets = Assert.Single(SentBets());
            // 24 numbers are left once 51 is dropped: 53 first and 99 last, each as bet type 4.
            Assert.Equal(24, bets.Length);
            Assert.Equal((1, 1, 4, "53", 50000L), (bets[0].countryType, bets[0].roomType, bets[0].betType, bets[0].betNumber, bets[0].betJetton));
            Assert.Equal("99", bets[23].betNumber);
        }

        [Fact]
        public void ThePermutationGeneratorListsEachPickedKindRefusesWhatTheDigitsCannotMakeAndBlockedNumbers()
        {
            var room = Room(10000);
            // 321 is blocked for type 2 (3D), and 12 has special odds of 123000, shown as 12.3x,
            // for type 5 (2D rear).
            room.blockNum = new[] { new specalNumRoomOdds { betType = 2, detail = new[] { new specalNumRoomOddsDetail { specalNum = "321" } } } };
            room.specailOdds = new[] { new specalNumRoomOdds { betType = 5, detail = new[] { new specalNumRoomOddsDetail { specalNum = "12", odds = 123000 } } } };
            var (page, rows) = Generator<Game3Combinations, Game3Item>(3, room);
            var kinds = Field<Toggle[]>(page, "toggleComb");
            var betList = Field<GameObject>(page, "betList");
            void Generate() => Press(Btn(page, "generate"));

            Press(Btn(page, "numCombination"));
            Type("312");
            Press(Btn(page, "curBet"));
            // Stake 5 x 1000 = 5,000 is under the 10,000 minimum.
            Type("5");
            kinds[0].isOn = true;                   // 4D
            Generate();
            Assert.Equal("The bet must be >=10000and less than <=500000", TopText());
            // 50 x 1000 = 50,000 passes the limits, so the digits now decide.
            Type("0");
            Generate();                             // three digits make no 4D
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMENAME_DONT3D), TopText());
            Press(Btn(page, "numCombination"));
            Press(Btn(Keys, "delete"));
            Generate();                             // nor do two digits
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMENAME_DONT4D), TopText());
            Assert.False(betList.activeSelf);
            // The focus is still on the digits, so typing 2 makes them 312 again.
            Type("2");

            kinds[0].isOn = false;
            kinds[4].isOn = true;                   // 2D rear
            kinds[1].isOn = true;                   // 3D
            Generate();                             // 123 132 213 231 312 321, then 12R .. 32R
            Frames(1);
            Assert.True(betList.activeSelf);
            // Each 3D row is 50,000 less 5%, which is 47,500.
            Assert.Equal(("3D", "1", "2", "3", "47,500"), (Field<Text>(rows[0], "txtType").text, Digit(rows[0], 1), Digit(rows[0], 2), Digit(rows[0], 3), Field<Text>(rows[0], "txtSubtotal").text));
            Assert.Equal(("BLOCK", "12.3x", "70x"), (Field<Text>(rows[5], "txtOdds").text, Field<Text>(rows[6], "txtOdds").text, Field<Text>(rows[7], "txtOdds").text));   // 12R at its fixed odds
            // 12 rows x 50,000 = 600,000; six 3D rows at 2,500 off and six 2D rows at 1,000 off
            // make 21,000.
            Assert.Equal(new[] { "600,000", "21,000", "579,000" }, new[] { "TextBet", "TextDis", "TextSub" }.Select(t => Txt(Field<GameObject>(page, "allMoney").transform, t)));   // 5% off 3D, 2% off 2D

            Press(Btn(Keys, "confirm"));
            // Row 5 is the blocked 321, so confirm refuses the whole list.
            Assert.Equal("321 is block", TopText());
            Assert.Empty(SentBets());
            Press(Btn(rows[5], "btnClear"));
            Press(Btn(Keys, "confirm"));
            Ok();
            var bets = Assert.Single(SentBets());
            // Once row 5 is cleared, 11 bets remain: 123 as type 2 first and 32 as type 5 last.
            Assert.Equal(11, bets.Length);
            Assert.Equal((1, 2, "123", 50000L), (bets[0].roomType, bets[0].betType, bets[0].betNumber, bets[0].betJetton));
            Assert.Equal((5, "32"), (bets[10].betType, bets[10].betNumber));
        }
    }
}
