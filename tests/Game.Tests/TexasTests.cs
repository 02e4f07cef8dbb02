using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Texas poker (game "4"): the jackpot buy panel, the jackpot page and chat over the seats.</summary>
    public class TexasTests : CardGameTest
    {
        void Enter(long coin)
        {
            LogIn(coin);
            EnterRoom("4", "401", "{\"royalFlushTimes\":500,\"straightFlushTimes\":100,\"fourKindTimes\":50,\"fullHouseTimes\":10}",
                "[{\"id\":\"p1\",\"name\":\"me\",\"chair\":0,\"jetton\":300},{\"id\":\"p2\",\"name\":\"bob\",\"chair\":1,\"jetton\":700}]");
            Scene("4");
        }

        [Fact]
        public void BuyingAJackpotChecksTheBalanceAndMarksOnlyWhatTheServerConfirms()
        {
            Enter(800);
            // The panel as the table holds it: each tier a button with its image, the marks of held tiers hidden, no twin panel.
            var buy = Place<UIGame4BuyJackpot>(b =>
            {
                Object.DestroyImmediate(Field<UIGame4BuyJackpot>(b, "mSyncAnotherBuyScript").gameObject);
                foreach (var tier in new[] { "500", "1000", "2000" })
                {
                    Field<Button>(b, "m" + tier + "Button").gameObject.AddComponent<Image>();
                    Field<Image>(b, "m" + tier + "CheckImg").gameObject.SetActive(false);
                }
            });
            buy.SetJackpotAmounts(500, 1000, 2000);

            Press(buy, "m1000Button");
            Assert.Equal(L.GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_0), Tip());
            Press(buy, "m500Button");
            Assert.Equal("{\"jackpotVal\":500}", SentGame("4", 6).Single());
            Assert.False(Shown(buy, "m500CheckImg"));

            GameMessage("4", 6, "{\"result\":true,\"jackpotVal\":500}");
            Assert.True(Shown(buy, "m500CheckImg"));
            Assert.Equal(string.Format(L.GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_1), 500), Tip());
            GameMessage("4", 6, "{\"result\":false,\"jackpotVal\":2000}");
            Assert.Equal(string.Format(L.GetText(LocKeys.KEY_GAME4_BUY_JACKPOT_TIPS_2), 2000), Tip());
            Assert.True(Shown(buy, "m500CheckImg") && !Shown(buy, "m2000CheckImg"));

            // A tier already held may be pressed again whatever the balance.
            GameMessage("4", 6, "{\"result\":true,\"jackpotVal\":1000}");
            Press(buy, "m1000Button");
            Assert.Equal("{\"jackpotVal\":1000}", SentGame("4", 6).Last());
        }

        [Fact]
        public void TheJackpotButtonOpensThePageWithTheRoomsMultipliers()
        {
            EngineLoop.Prefabs[PageManager.Game4JackpotPagePrefab] = new[] { typeof(UIGame4JackpotPage) };
            var prefab = Resources.Load<GameObject>(PageManager.Game4JackpotPagePrefab);
            Wire(prefab.GetComponent<UIGame4JackpotPage>(), "mTimesValuesWord", Enumerable.Range(0, 4).Select(i => Part<Text>(prefab, "Times" + i)).ToArray());
            Enter(800);
            var root = Place<UIGame4Root>();

            Press(root, "mJackpotButton");
            var page = Top<UIGame4JackpotPage>();
            Assert.Equal(new[] { "= 500x", "= 100x", "= 50x", "= 10x" }, Field<Text[]>(page, "mTimesValuesWord").Select(t => t.text));
            Press(page, "mCloseButton");
            Frames(1);
            Assert.True(page == null);
        }

        /// <summary>The table with its nine seat widgets.</summary>
        static UIGame4Root Table() =>
            Place<UIGame4Root>(r => Wire(r, "mGame4PlayerArray", Enumerable.Range(0, 9).Select(i => Filled<UIGame4Player>(r.transform)).ToArray()));

        [Fact]
        public void TheMembersSitAtTheirSeatsAndAChatLineShowsOverTheSendersSeatForAWhile()
        {
            Enter(800);
            var root = Table();
            var seats = Field<UIGame4Player[]>(root, "mGame4PlayerArray");
            // A table of four uses the widgets 0, 2, 4 and 7; chair 1 sits at widget 2.
            Assert.Equal(new[] { true, false, true, false, true, false, false, true, false }, seats.Select(s => s.gameObject.activeSelf));
            Assert.Equal(("bob", "700", "401"), (Text(seats[2], "mNameText"), Text(seats[2], "mChipText"), Text(root, "mRoomIdText")));

            Receive("{\"cmd\":17,\"body\":{\"playerId\":\"p2\",\"content\":{\"type\":2,\"tent\":\"Nice hand\"}}}");
            Assert.True(Shown(seats[2], "mTalkRoot") && !Shown(seats[0], "mTalkRoot"));
            Assert.Equal("Nice hand", Text(seats[2], "mTalkText"));
            Frames(31);
            Assert.False(Shown(seats[2], "mTalkRoot"));
        }

        [Fact]
        public void AnotherPlayerSittingDownOrStandingUpChangesTheSeats()
        {
            Enter(800);
            var seats = Field<UIGame4Player[]>(Table(), "mGame4PlayerArray");
            Receive("{\"cmd\":114,\"body\":{\"result\":true,\"chair\":2,\"logicSeq\":1,\"member\":{\"id\":\"p3\",\"name\":\"ann\",\"chair\":2,\"jetton\":900}}}");
            Assert.Equal(("ann", "900"), (Text(seats[4], "mNameText"), Text(seats[4], "mChipText")));
            Receive("{\"cmd\":30,\"body\":{\"result\":true,\"chair\":1,\"logicSeq\":2}}");
            Assert.False(Shown(seats[2], "mPlayerRoot"));
            Assert.True(Shown(seats[0], "mPlayerRoot") && Shown(seats[4], "mPlayerRoot"));
        }
    }
}
