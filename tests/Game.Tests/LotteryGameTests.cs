using System.Linq;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The other number games: quick bet, kombinasi, kembang kempis, and the rows no page hosts (4D v1, naga).</summary>
    public class LotteryGameTests : LotteryTest
    {
        static oneRoom Room(int type, int multiple, int discNormal, params (int betType, int odds)[] odds) => new oneRoom
        {
            roomType = type, multiple = multiple, minBet = 1000, maxBet = 100000, disc = new roomDisc { disc_normal = discNormal },
            odds = odds.Select(o => new roomOdds { betType = o.betType, odds = o.odds }).ToArray(),
            blockNum = new specalNumRoomOdds[0], specailOdds = new specalNumRoomOdds[0],
        };

        [Fact]
        public void QuickBetTakesOneOptionAndAStakeShowsPayAndPayoutAndSendsWithTheLatestRoomData()
        {
            var room = Room(10, 1000, 500, (801, 19500), (802, 21000), (803, 19000), (804, 20000));
            Open(room);
            Enter(14);
            var items = Rows<Game16Item1>(Page<Game16QuickBet>(14));
            var toggles = Field<Button[]>(items[0], "toogleType");

            Assert.Equal("1.900", Field<Text[]>(items[0], "oddsT")[0].text);
            Click(toggles[0]);
            int first = items[0].GetRoomId();
            Click(toggles[3]);      // option 3 (type 802) is picked, not taken as option 0 (mapped 3) clicked again
            int other = items[0].GetRoomId();
            Click(toggles[3]);      // picked again: dropped
            Assert.Equal((803, 802, 0), (first, other, items[0].GetRoomId()));
            Click(toggles[3]);
            Type("5");              // pay 5 x 1000 less 5%; payout adds 5 x 1000 x 2.1
            Assert.Equal(("4,750", "15,250"), (Txt(Keys, "GameObjectPay/TextPay"), Txt(Keys, "GameObjectPay/TextPayOut")));

            // The room comes again with a new multiple (re-entry): the bet is made with it.
            room.multiple = 2000;
            Receive(RoomEnter(room));
            Click(Btn(Keys, "confirm"));
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((10, 802, "0", 10000L), (bet.roomType, bet.betType, bet.betNumber, bet.betJetton));
        }

        [Fact]
        public void KombinasiPairsTwoPositionsInTheOrderPickedEvenWhenOneIsPickedAgain()
        {
            Open(Room(13, 2000, 1000, (2001, 35000)));
            Enter(13);
            var komb = Page<Game15Kombinasi>(13);
            var row = Rows<Game15Item>(komb)[0];
            var lists = Field<Dropdown[]>(row, "typeObj");
            Click(Field<Button[]>(Root, "returnButtons")[0]);
            Enter(13);
            Assert.Single(row.writeOdds.GetInvocationList());

            lists[0].value = 1;
            lists[2].value = 3;
            lists[0].value = 2;
            Assert.Equal("3.5x", Field<Text>(row, "txtOdds").text);
            Assert.True(lists[1].transform.Find("ImageMask").gameObject.activeSelf);    // no third position
            Click(Field<Button>(row, "payBet"));
            Type("5");
            Assert.Equal(("10,000", "9,000"), (Txt(Field<Transform>(komb, "objAllMoney"), "TextNum"), Field<Text>(row, "txtSubtotal").text));
            Click(Btn(Keys, "confirm"));
            Ok();
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((13, 2003, 2012, 10000L), (bet.roomType, bet.betType, bet.betType_2, bet.betJetton));
        }

        [Fact]
        public void KembangKempisRowsBetTheirOwnTypeAtTheRoomsOdds()
        {
            Open(Room(12, 1000, 1000, (1001, 20000), (1004, 25000)));
            Enter(12);
            var kk = Page<Game14KembangKempis>(12);
            var rows = Rows<Game14Item>(kk);
            Click(Field<Button[]>(Root, "returnButtons")[0]);
            Enter(12);
            Assert.Single(rows[1].writeOdds.GetInvocationList());
            Assert.Equal("2.500", Field<Text>(rows[1], "txtOdds").text);

            Click(Btn(rows[1], "payBet"));
            Type("5");
            Assert.Equal(("5,000", "500"), (Txt(Field<Transform>(kk, "objAllMoney"), "TextNum"), Txt(Field<Transform>(kk, "objAllMoney"), "TextDis")));
            Click(Btn(Keys, "confirm"));
            Ok();
            var bet = Assert.Single(Assert.Single(SentBets()));
            Assert.Equal((12, 1004, "0", 5000L), (bet.roomType, bet.betType, bet.betNumber, bet.betJetton));
        }

        [Fact]
        public void TheUnhostedRowsSendTheirStakeLessTheDiscount()
        {
            Open(Room4D());
            var v1 = Object.Instantiate(Resources.Load<Game1Item>("Lottery/Game1Item"));
            var naga = Object.Instantiate(Resources.Load<Game8Item>("Lottery/Game8Item"));

            v1.SetMultiple(1000);
            v1.SetRoomDiscount(new roomDisc { disc_4d = 1000 });
            for (int i = 0; i < 4; i++)
            {
                Click(Field<Button[]>(v1, "numsBtn")[i]);
                v1.SetCurrentNumber(i + 5);
            }
            Click(Field<Button>(v1, "payBet"));
            v1.HandleKeyInput(5);
            var bet = v1.BuildBetRequest();
            Assert.Equal(("5678", 1, 5000L, 4500L), (bet.betNumber, bet.betType, bet.betJetton, bet.betActualJetton));

            naga.SetMultiple(1000);
            naga.UpdateRoomDiscount(new roomDisc { disc_normal = 1000 });
            Click(Field<Button[]>(naga, "numsBtn")[0]);
            foreach (int d in new[] { 1, 2, 3 }) naga.SetNumberAndAdvance(d);
            naga.OnDigitPressed(5);
            bet = naga.BuildBetRequest();
            Assert.Equal(("123", 401, 5000L, 4500L), (bet.betNumber, bet.betType, bet.betJetton, bet.betActualJetton));
        }
    }
}
