using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Big Two (game "14"): the options page (stand up, sit down, back to the room list) and the result row.</summary>
    public class BigTwoTests : CardGameTest
    {
        UIGame14Root root;

        void Enter(params (string id, int chair)[] members)
        {
            Bundled(PageManager.Game14OptionsPrefab, typeof(UIGame14Options));
            Bundled(PageManager.Game14BuyPrefab, typeof(UIGame14BuyIn));
            LogIn(5000);
            Seat(members);
            Scene("14");
            root = Place<UIGame14Root>(r => r.Arrows = Sprites("Arrows", 2));
        }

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
            Assert.True(options == null);

            Press(Options(), "mBackToRoomButton");
            Assert.Equal(L.GetText(LocKeys.KEY_BACKPAGE_BACK_MAKESURE), Text(Top<UIMessageBoxPage>(), "mMessageText"));
            Press(Top<UIMessageBoxPage>(), "mCancelButton");
            Assert.Empty(SentGame("14", 7));
            Press(Options(), "mBackToRoomButton");
            Press(Top<UIMessageBoxPage>(), "mOkButton");
            Assert.Contains("\"betType\":1,\"playCardType\":1", SentGame("14", 7).Single()); // a PASS bet
        }

        [Fact]
        public void AWatcherSitsDownAtTheFirstFreeChairUnlessTheTableIsFull()
        {
            Enter(("p2", 0), ("p3", 1), ("p4", 2), ("p5", 3));
            Press(Options(), "mStandOprButton");
            Assert.Equal(L.GetText(LocKeys.KEY_GAME4_SITDOWN_FAIL_FULL), Tip());

            Seat(("p2", 0), ("p3", 1), ("p5", 3));
            var options = Options();
            Assert.Equal(L.GetText(LocKeys.KEY_GAME4_SIT_DOWN), Text(options, "mStandOprText"));
            Press(options, "mStandOprButton");
            var buyIn = Top<UIGame14BuyIn>();
            Assert.Equal(("5,000", "100"), (Text(buyIn, "mCoinText"), Text(buyIn, "mStakeText")));
            Press(buyIn, "mConfirmButton");
            var sit = JsonUtility.FromJson<SitDown>(SentCmd((int)CommandCodes.CMD_ROOM_SITDOWN).Single()).body;
            Assert.Equal(("14", "1401", 2, 5000L), (sit.gameid, sit.roomid, sit.chair, sit.coin));
        }

        [System.Serializable] class SitDown { public SitDownBody body; }
        [System.Serializable] class SitDownBody { public string gameid, roomid; public int chair; public long coin; }

        [Fact]
        public void AResultRowShowsTheLossArrowTheAmountsAndTheHandWithAcesAndTwosLast()
        {
            Enter((Me, 0));
            // The row as the result page holds it: the bet badge's parts, thirteen card slots, the seat numbers.
            var row = Place<HistoryMy>(h =>
            {
                var jetton = Field<GameObject>(h, "jetton");
                jetton.AddComponent<RectTransform>();
                foreach (var part in new[] { "TextBet", "Image", "ImgArrow" }) Child(jetton.transform, part, part == "TextBet" ? typeof(Text) : typeof(Image));
                for (int i = 1; i <= 13; i++) Child(Field<Transform>(h, "cardNormal"), i.ToString(), typeof(Image));
                Wire(h, "numImg", Sprites("Seat", 4));
            });

            row.SetPlayerInfo(2, new[] { 2, 1, 19, 33, 49, 17 }, -200, 5000, "bob");
            Assert.Same(root.Arrows[1], Field<Image>(row, "Arrow").sprite);
            Assert.Equal("-200", Field<GameObject>(row, "jetton").transform.Find("TextBet").GetComponent<Text>().text);
            Assert.Equal(("5,000", "bob", "2"), (Text(row, "myCoin"), Text(row, "myName"), Field<Image>(row, "sitNum").sprite.name));
            var slots = Field<Transform>(row, "cardNormal");
            Assert.Equal(new[] { "3_red", "1_square", "1_blossom", "1_red", "1_black", "2_square", "-" }, Enumerable.Range(1, 7).Select(i => slots.Find(i.ToString()))
                .Select(s => s.gameObject.activeSelf ? s.GetComponent<Image>().sprite.name : "-"));
        }
    }
}
