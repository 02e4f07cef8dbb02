/*
 * Tests for the roulette room's data pages and table kind. Each test enters room "7" through the
 * DiceTest helpers, feeds room messages, presses the data page buttons and reads private members
 * by name. The asserts then compare label texts and sprite names with what the message and the
 * table kind should yield.
 */
using System.Linq;
using Game7;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Roulette (game "7"): the data pages its buttons open, filled from the room's messages; the table kind decides the number colours and the big/small split of its statistic page.</summary>
    public class RouletteTests : DiceTest
    {
        [Fact]
        public void TheStatisticPageDrawsTheRoadMapColouringTheLastNumbersAndSplittingBigFromSmallByTheTableKind()
        {
            Enter("7", "{}");
            var stat = UIGame7Root.Instance.GetComponentInChildren<UIGame7DataStatistic>(true);
            string[] Shown(enTableType kind, string balls)
            {
                UIGame7Root.Instance.CurTableType = kind;
                ReceiveGame("7", 13, "{'bigBallList':{'balls':" + balls + ",'evenLists':[{'ball':29}],'bigLists':[{'ball':20}]}}");
                // The page button toggles the page, so it is pressed only while the page is
                // closed; otherwise the later calls of Shown would close the page again.
                if (!stat.gameObject.activeSelf) Press(Field<Button[]>(UIGame7Root.Instance, "mDataPageButtons")[1]);   // the first while the page is closed
                // Each strip label becomes its number plus the sprite of its parent background,
                // e.g. "29 TextBgBlack". The sprite of the first ring cell is appended last.
                return Field<Text[]>(stat, "mHistoryTestsH").Select(t => t.text + " " + t.transform.parent.GetComponent<Image>().sprite.name)
                    .Append(Field<GameObject>(stat, "mQuanQuanRoot").transform.GetChild(0).GetComponent<Image>().sprite.name).ToArray();
            }

            // Of 36: 0 is the blue zero, 29 black, 30 red, and 20 is big (above 18). Of 50: 0 is black, 29 red, and 20 small (up to 24).
            Assert.Equal(new[] { "0 TextBgBlue", "29 TextBgBlack", "30 TextBgRed", "QuanQuanBlue" }, Shown(enTableType.T36, "[0,29,30]"));
            // The 29 from the message also appears as the text of the first cell under this root.
            Assert.Equal("29", Field<GameObject>(stat, "mKuangkuangRoot").transform.GetChild(0).GetComponentInChildren<Text>().text);
            // The same balls sent under the 50 table change every colour and the ring's sprite, so
            // the colours depend on the table kind rather than on the message alone.
            Assert.Equal(new[] { "0 TextBgBlack", "29 TextBgRed", "30 TextBgRed", "QuanQuanRed" }, Shown(enTableType.T50, "[0,29,30]"));
            // more numbers than the strip holds: the newest show
            Assert.Equal(new[] { "5 TextBgRed", "6 TextBgBlack", "7 TextBgRed" }, Shown(enTableType.T36, "[1,2,3,4,5,6,7]").Take(3));
        }

        [Fact]
        public void ThePlayersPastRoundsAskedForOnEntryFillTheHistoryPageItsButtonOpensAndCloses()
        {
            Enter("7", "{}");
            // Entering the room sends exactly one message of code 14, with an empty body.
            Assert.Equal(new[] { "{}" }, SentGame("7", 14));
            var history = UIGame7Root.Instance.GetComponentInChildren<UIGame7DataHistory>(true);
            var button = Field<Button[]>(UIGame7Root.Instance, "mDataPageButtons")[2];
            ReceiveGame("7", 14, "{'his':[{'periode':5,'type':'Big','amount':1000,'finalJetton':0,'roomType':2,'historyUniqueId':51}," +
                                 "{'periode':6,'type':'Red','amount':2000,'finalJetton':4000,'roomType':3,'historyUniqueId':61}]}");
            // Receiving the history fills the page but does not open it.
            Assert.False(history.gameObject.activeSelf);
            Press(button);
            var content = Field<GameObject>(history, "mContent").transform;
            // Rows are named by historyUniqueId and ordered newest first: periode 6 (id 61) comes
            // before periode 5 (id 51).
            Assert.Equal(new[] { "61", "51" }, Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).name));
            // Amounts get thousand separators (2000 becomes "2,000"), and roomType 3 shows the
            // localized title of the 36 table.
            Assert.Equal(new[] { "6", "Red", "2,000", "4,000", L(Game7LocKeys.KEY_GAME7_LOBBY_TABLE_TITLE_36) },
                content.GetChild(0).GetComponentsInChildren<Text>().Select(t => t.text));
            // A second press of the same button closes the page.
            Press(button);
            Assert.False(history.gameObject.activeSelf);
        }

        [Fact]
        public void TheRoomsTypeNamesTheTableAndTheGameStartGivesTheHeartbeatItsSequence()
        {
            // A 36-number room (type 3): 32 is red and 17 small, and a 36 table's broadcast scrolls there.
            Enter("7", "{}", 3);
            var stat = UIGame7Root.Instance.GetComponentInChildren<UIGame7DataStatistic>(true);
            ReceiveGame("7", 13, "{'bigBallList':{'balls':[32],'bigLists':[{'ball':17}]}}");
            Press(Field<Button[]>(UIGame7Root.Instance, "mDataPageButtons")[1]);
            Assert.Equal("TextBgRed", Field<Text[]>(stat, "mHistoryTestsH")[0].transform.parent.GetComponent<Image>().sprite.name);
            Assert.Equal("QuanQuanRed", Field<GameObject>(stat, "mQuanQuanRoot").transform.GetChild(0).GetComponent<Image>().sprite.name);
            Assert.True(Marquee36Shown());
            ReceiveGame("7", 8, "{'logicSeq':7}");
            // After message 8 carries logicSeq 7, the heartbeat's JSON includes that sequence.
            Assert.Contains("\"logicSeq\":7,", HeartBeat());

            // A 24-number room (type 2) shows no broadcast of the 36 table.
            Enter("7", "{}", 2);
            Assert.False(Marquee36Shown());

            static bool Marquee36Shown()
            {
                // A broadcast for game "7" whose last parameter is "36". Ten frames let the
                // broadcast run before its root's visibility is read.
                Receive("{'cmd':117,'body':{'tmpId':-1,'gameid':'7','szParamList':['Ann won 9,000','36']}}");
                Frames(10);
                return Field<GameObject>(Object.FindObjectOfType<UIBroadcast>(), "showRoot").activeSelf;
            }
        }

        /// <summary>
        /// Looks up the localized text for a roulette key, so the asserts follow the current
        /// language.
        /// </summary>
        static string L(Game7LocKeys key) => LMMonoSingleton<LocManager>.GetInstance().GetText(key);
    }
}
