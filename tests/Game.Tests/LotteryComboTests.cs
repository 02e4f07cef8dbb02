using System.Linq;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The combination generators of the 4D room, reached through its page dropdown: the 2D group
    /// generator (Game4DDCOMBINATIONS, page 2) and the 4D/3D/2D permutations (Game3Combinations, page 3).
    /// </summary>
    public class LotteryComboTests : LotteryTest
    {
        /// <summary>Generator page P, sub-page item of the 4D room, and its ten rows (inactive, as the page holds
        /// them); the room entered from the lobby and the page dropdown set to item.</summary>
        (P page, R[] rows) Generator<P, R>(int item, oneRoom room) where P : GameIDManager where R : Component
        {
            Open(room);
            Enter(1);
            Field<Dropdown[]>(Root, "subPageDropdowns")[0].value = item;
            Frames(1);
            var page = (P)Field<GameIDManager[]>(Root, "subPagesH")[item];
            return (page, Rows<R>(page));
        }

        static oneRoom Room(int minBet)
        {
            var room = Room4D();
            room.minBet = minBet;
            return room;
        }

        static string Digit(Component row, int slot) => Txt(Field<Button[]>(row, "numsBtn")[slot], "TextNum");

        [Fact]
        public void The2DGeneratorListsTheGroupsNumbersByFilterAndSendsThoseLeft()
        {
            var (page, rows) = Generator<Game4DDCOMBINATIONS, Game4Item>(2, Room(10000));
            var itemPage = Field<GameObject>(page, "itemPage");

            Click(Btn(page, "betNums"));
            Type("5");
            Click(Btn(page, "Generate"));           // no group picked
            Assert.Equal("has the wrong type or amount", TopText());
            Click(Field<Button[]>(page, "toogleType")[1]);
            Click(Btn(page, "Generate"));           // 5 x 1000 under the room's 10,000
            Assert.False(itemPage.activeSelf);

            Type("0");
            Click(Field<Button[]>(page, "bigSmall")[1]);
            Click(Field<Button[]>(page, "oddEvent")[0]);
            Click(Btn(page, "Generate"));           // middle group, big and odd: 51, 53 .. 99
            Frames(1);
            Assert.True(itemPage.activeSelf);
            Assert.Equal(("5", "1", "49,000"), (Digit(rows[0], 1), Digit(rows[0], 2), Field<Text>(rows[0], "txtSubtotal").text));
            Assert.Equal("1,250,000", Txt(Field<GameObject>(page, "allMoney").transform, "TextBet"));

            Click(Btn(rows[0], "btnClear"));         // 51 dropped
            Click(Btn(Keys, "confirm"));
            Ok();
            var bets = Assert.Single(SentBets());
            Assert.Equal(24, bets.Length);
            Assert.Equal((1, 1, 4, "53", 50000L), (bets[0].countryType, bets[0].roomType, bets[0].betType, bets[0].betNumber, bets[0].betJetton));
            Assert.Equal("99", bets[23].betNumber);
        }

        [Fact]
        public void ThePermutationGeneratorListsEachPickedKindRefusesWhatTheDigitsCannotMakeAndBlockedNumbers()
        {
            var room = Room(10000);
            room.blockNum = new[] { new specalNumRoomOdds { betType = 2, detail = new[] { new specalNumRoomOddsDetail { specalNum = "321" } } } };
            var (page, rows) = Generator<Game3Combinations, Game3Item>(3, room);
            var kinds = Field<Toggle[]>(page, "toggleComb");
            var betList = Field<GameObject>(page, "betList");
            void Generate() => Click(Btn(page, "generate"));

            Click(Btn(page, "numCombination"));
            Type("312");
            Click(Btn(page, "curBet"));
            Type("5");
            kinds[0].isOn = true;                   // 4D
            Generate();
            Assert.Equal("The bet must be >=10000and less than <=500000", TopText());
            Type("0");
            Generate();                             // three digits make no 4D
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMENAME_DONT3D), TopText());
            Click(Btn(page, "numCombination"));
            Click(Btn(Keys, "delete"));
            Generate();                             // nor do two digits
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMENAME_DONT4D), TopText());
            Assert.False(betList.activeSelf);
            Type("2");

            kinds[0].isOn = false;
            kinds[4].isOn = true;                   // 2D rear
            kinds[1].isOn = true;                   // 3D
            Generate();                             // 123 132 213 231 312 321, then 12R .. 32R
            Frames(1);
            Assert.True(betList.activeSelf);
            Assert.Equal(("3D", "1", "2", "3", "47,500"), (Field<Text>(rows[0], "txtType").text, Digit(rows[0], 1), Digit(rows[0], 2), Digit(rows[0], 3), Field<Text>(rows[0], "txtSubtotal").text));
            Assert.Equal("BLOCK", Field<Text>(rows[5], "txtOdds").text);
            Assert.Equal(new[] { "600,000", "21,000", "579,000" }, new[] { "TextBet", "TextDis", "TextSub" }.Select(t => Txt(Field<GameObject>(page, "allMoney").transform, t)));   // 5% off 3D, 2% off 2D

            Click(Btn(Keys, "confirm"));
            Assert.Equal("321 is block", TopText());
            Assert.Empty(SentBets());
            Click(Btn(rows[5], "btnClear"));
            Click(Btn(Keys, "confirm"));
            Ok();
            var bets = Assert.Single(SentBets());
            Assert.Equal(11, bets.Length);
            Assert.Equal((1, 2, "123", 50000L), (bets[0].roomType, bets[0].betType, bets[0].betNumber, bets[0].betJetton));
            Assert.Equal((5, "32"), (bets[10].betType, bets[10].betNumber));
        }
    }
}
