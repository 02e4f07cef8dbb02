using System.Linq;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The colok games: Colok Jitu (game 3), Colok Bebas (game 4) and Colok Bebas 2D (game 5), typed on the keypad.</summary>
    public class LotteryKindTests : LotteryTest
    {
        Transform totals;

        static oneRoom Room(int type, int minBet, params (int betType, int odds)[] odds) => new oneRoom
        {
            roomType = type, multiple = 1000, minBet = minBet, maxBet = 100000, disc = new roomDisc { disc_normal = 500 },
            odds = odds.Select(o => new roomOdds { betType = o.betType, odds = o.odds }).ToArray(),
            blockNum = new specalNumRoomOdds[0], specailOdds = new specalNumRoomOdds[0],
        };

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
        void Confirm() => Click(Btn(Keys, "confirm"));

        [Fact]
        public void ColokJituTakesOneDigitInAPositionWhoseTypeAndOddsItShowsAndSendsIt()
        {
            var room = Room(3, 1000, (101, 30000), (102, 35000));
            room.multiple = 2000;
            var rows = Enter<Game5ColokItem>(3, room);
            var nums = Field<Button[]>(rows[0], "numsBtn");

            Click(nums[1]);
            Type("7");          // one digit: the stake takes the focus, the other positions are masked
            Assert.Equal(("Kop", "3.5x"), (Shown(rows[0], "txtType"), Shown(rows[0], "txtOdds")));
            Assert.True(nums[0].transform.Find("ImageMask").gameObject.activeSelf && !nums[0].enabled);
            Type("5");
            Assert.Equal(("9,500", "500", "10,000"), (Shown(rows[0], "txtSubtotal"), Shown(rows[0], "txtDiscount"), Txt(totals, "TextNum")));

            Click(Btn(rows[1], "payBet"));
            Type("5");          // a stake without a position
            Confirm();
            Assert.Equal("Line 2 has the wrong type", TopText());
            Click(Btn(rows[1], "payBet"));
            Click(Btn(Keys, "delete"));

            Confirm();
            Ok();
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((1, 3, 102, "7", 10000L), (bet.countryType, bet.roomType, bet.betType, bet.betNumber, bet.betJetton));
        }

        [Fact]
        public void ColokBebasRowsAreTheDigitsWithTheirOddsAndStakesOutsideTheLimitsAreRefused()
        {
            var room = Room(4, 5000, (201, 20000));
            room.specailOdds = new[] { new specalNumRoomOdds { betType = 201, detail = new[] { new specalNumRoomOddsDetail { specalNum = "7", odds = 15000 } } } };
            var rows = Enter<Game6Item>(4, room);
            Assert.Equal(("2x", "1.5x", "7"), (Shown(rows[0], "txtOdds"), Shown(rows[7], "txtOdds"), Shown(rows[7], "numsBtn")));

            Click(Btn(rows[7], "payBet"));
            Type("3");
            Assert.Equal(("2,850", "150", "3,000"), (Shown(rows[7], "txtSubtotal"), Shown(rows[7], "txtDiscount"), Txt(totals, "TextNum")));
            Confirm();
            Assert.StartsWith("The bet Number must be >= 5000 and <= 100000", TopText());

            Type("0");
            Confirm();
            Ok();
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((4, 201, "7", 30000L), (bet.roomType, bet.betType, bet.betNumber, bet.betJetton));
        }

        [Fact]
        public void ColokBebas2DTakesTwoDigitsThenShowsItsThreeOddsAndSendsThePair()
        {
            var rows = Enter<Game7Item>(5, Room(5, 1000, (301, 700000), (302, 60000), (303, 30000)));
            string Odds() => string.Join(" ", Field<Text[]>(rows[0], "txtOdds").Select(t => t.text));

            Click(Field<Button[]>(rows[0], "numsBtn")[0]);
            Type("4");          // the second digit takes the focus; no odds for one digit
            Assert.Equal("- - -", Odds());
            Type("2");
            Assert.Equal("70x 6x 3x", Odds());
            Type("5");
            Assert.Equal(("4,750", "5,000", "250"), (Shown(rows[0], "txtSubtotal"), Txt(totals, "TextNum"), Txt(totals, "TextDis")));

            Confirm();
            Ok();
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((5, 301, "42", 5000L), (bet.roomType, bet.betType, bet.betNumber, bet.betJetton));
        }
    }
}
