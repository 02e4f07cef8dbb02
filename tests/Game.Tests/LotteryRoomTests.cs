using System.Linq;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lottery room: entering a game from the country's lobby, the 4D/3D/2D rows typed on the
    /// keypad, the bets confirmed and sent, the reply, the lucky spin, the last amount and the slip.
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

        Button NumBtn(int row, int slot) => Field<Button[]>(rows[row], "numsBtn")[slot];
        string Shown(int row, string field) => Field<Text>(rows[row], field).text;
        string Total(string name) => Txt(Field<Transform>(page, "objAllMoney"), name);
        void Confirm() => Click(Btn(Keys, "confirm"));
        Button Stake(int row) => Btn(rows[row], "payBet");

        [Fact]
        public void TheLobbyButtonOfARoomEntersItsGameWithTheRoomDataAndReturnLeavesIt()
        {
            Enter4D();
            Assert.Equal("1", Field<Button[]>(Lobby, "gameBtn")[1].name);
            Assert.True(!Lobby.gameObject.activeSelf && page.gameObject.activeInHierarchy);
            Assert.Equal(("INDOLOTERE 11.30", "P-100", "(x1000)"), (page.ctry.text, page.idText.text, Field<Text>(page, "txtMultiple").text));
            Assert.Equal(3, Root.betCount);     // stake digits: 500,000 / 1000

            Click(Field<Button[]>(Root, "returnButtons")[0]);
            Assert.True(Lobby.gameObject.activeSelf && !page.gameObject.activeInHierarchy);
        }

        [Fact]
        public void TheLobbysSettingButtonTurnsTheScreenToPortraitWhereTheGameOpensOnItsPanel()
        {
            Open(Room4D());
            Click(Btn(Lobby, "setting"));
            Assert.Equal(2, PlayerPrefs.GetInt("Screen"));
            Assert.True(Root.transform.Find("RootV").gameObject.activeSelf && !Root.transform.Find("RootH").gameObject.activeSelf);
            Enter(1);
            Assert.True(Page<Game2Special>(1).gameObject.activeInHierarchy);
        }

        [Fact]
        public void ACountryWhoseOnly4DRoomIsTheSpecialOneEntersItAndTakesNumbers()
        {
            var special = Room4D();
            special.roomType = 2;
            Enter4D(special);
            Click(NumBtn(0, 0));
            Type("5678");
            Assert.Equal("4D", Shown(0, "txtType"));
        }

        [Fact]
        public void TheTypeFollowsWhichSlotsAreFilled()
        {
            Enter4D();
            var loc = LMMonoSingleton<LocManager>.GetInstance();

            Click(NumBtn(0, 0));
            Type("5678");
            Assert.Equal(("4D", "3000x"), (Shown(0, "txtType"), Shown(0, "txtOdds")));
            Click(NumBtn(1, 1));
            Type("567");
            Assert.Equal("3D", Shown(1, "txtType"));

            Click(NumBtn(2, 2));
            Type("56");
            Assert.Equal(loc.GetText(GameTextKey.KEY_GAMETYPE_2DREAR), Shown(2, "txtType"));
            Click(NumBtn(2, 1));
            Type("7");
            Click(NumBtn(2, 3));
            Click(Btn(Keys, "delete"));
            Assert.Equal(loc.GetText(GameTextKey.KEY_GAMETYPE_2DMIDDLE), Shown(2, "txtType"));
            Click(NumBtn(2, 0));
            Type("1");
            Assert.Equal("N/A", Shown(2, "txtType"));
            Click(NumBtn(2, 2));
            Click(Btn(Keys, "delete"));
            Assert.Equal(loc.GetText(GameTextKey.KEY_GAMETYPE_2DFRONT), Shown(2, "txtType"));
        }

        [Fact]
        public void TheStakeShowsItsDiscountAndTheTotalsAddTheRows()
        {
            var room = Room4D();
            room.multiple = 2000;
            Enter4D(room);

            Click(NumBtn(0, 0));
            Type("5678");       // the stake field takes the focus after the last digit
            Type("0");          // no leading zero
            Type("5");
            Assert.Equal(("9,000", "1,000", "10,000"), (Shown(0, "txtSubtotal"), Shown(0, "txtDiscount"), Total("TextNum")));
            Type("999");        // at most betCount (3) digits: 599
            Click(NumBtn(1, 1));
            Type("5672");
            Assert.Equal(("1,202,000", "120,000", "1,082,000"), (Total("TextNum"), Total("TextDis"), Total("TextSubtotal")));
            Click(Btn(Keys, "delete"));
            Assert.Equal("1,198,000", Total("TextNum"));
        }

        [Fact]
        public void BlockedNumbersRowsWithoutATypeAndStakesOutsideTheRoomLimitsAreRefused()
        {
            var room = Room4D();
            room.minBet = 2000;
            Enter4D(room);
            Click(NumBtn(0, 0));
            Type("12341");
            Assert.Equal("BLOCK", Shown(0, "txtOdds"));
            Confirm();
            Assert.Equal("1234 is block", TopText());
            Click(NumBtn(0, 3));
            Click(Btn(Keys, "delete"));         // 123 blocks no more
            Confirm();
            Assert.Equal("Line 1 has the wrong type", TopText());

            Click(NumBtn(0, 3));
            Type("6");
            Assert.Equal("3000x", Shown(0, "txtOdds"));
            Confirm();
            Assert.Equal("The bet Number must be >= 2000 and <= 500000 in row1", TopText());

            Click(Stake(0));
            Type("01");         // 101 x 1000 is within the limits
            Click(NumBtn(1, 0));
            Type("1");
            Click(NumBtn(1, 2));
            Type("23501");      // 1_23: no type
            Confirm();
            Assert.Equal("Line 2 has the wrong type", TopText());
            Click(NumBtn(1, 0));
            Click(Btn(Keys, "delete"));
            Confirm();
            Assert.Equal("The bet Number must be >= 2000 and <= 500000 in row2", TopText());
            Assert.Empty(SentBets());
        }

        [Fact]
        public void ConfirmedBetsAreSentAndTheAcceptedReplyClearsTheRowsAndPaysFromTheCoins()
        {
            Enter4D();
            Click(NumBtn(0, 0));
            Type("56785");
            Click(NumBtn(1, 2));
            Type("123");

            Confirm();
            Assert.Equal(Root.sendText, TopText());
            Ok();
            var bets = Assert.Single(SentBets());
            Assert.Equal(new[] { (1, 1, 1, "5678", 5000L, 4500L), (1, 1, 5, "12", 3000L, 2940L) },
                bets.Select(b => (b.countryType, b.roomType, b.betType, b.betNumber, b.betJetton, b.betActualJetton)));

            Reply(1, new SC_SUBS_SEND_BET { isOk = false, error = "Market closed" });
            Assert.Equal("Market closed", TopText());
            Assert.Equal("8,000", Total("TextNum"));

            Reply(1, new SC_SUBS_SEND_BET { isOk = true, totalJetton = 492560, logicSeq = 7, betLists = bets });
            Assert.Equal((492560L, 7, "-"), (LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo().coin, Root.GetLogicSeq(), Total("TextNum")));
            Assert.Equal(string.Empty, rows[0].GetNumberString());
        }

        [Fact]
        public void TheLuckyKeySpinsTheFocusedDigitToARandomNumberAndTypesIt()
        {
            Enter4D();
            Click(NumBtn(0, 0));
            Click(Btn(Keys, "luckly"));
            Assert.True(Root.imageMask.activeSelf);
            Type("9");          // the keypad is held while the digit spins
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
            Click(NumBtn(0, 0));
            Type("56785");
            Confirm();
            Ok();
            Reply(1, new SC_SUBS_SEND_BET { isOk = true, totalJetton = 495500, betLists = SentBets()[0] });

            Click(NumBtn(1, 0));
            Type("1111");
            Assert.True(Btn(Keys, "LastAmount").enabled && Btn(Keys, "AddSlip").enabled);
            Click(Btn(Keys, "LastAmount"));
            Assert.Equal(("5", "5,000"), (Txt(Stake(1), "TextNum"), Total("TextNum")));
            Click(Btn(Keys, "AddSlip"));
            var slips = Root.GetComponentsInChildren<GameSlipItem>(true);
            Assert.True(slips[0].gameObject.activeSelf && !slips[1].gameObject.activeSelf);
            Assert.Equal("4D", Field<Text>(slips[0], "typeText").text);
            Assert.Equal("5678", string.Concat(Field<GameObject[]>(slips[0], "itemNum").Select(o => Txt(o.transform, "TextNum"))));
            Click(Btn(slips[0], "clear"));
            Assert.False(slips[0].gameObject.activeSelf);
        }
    }
}
