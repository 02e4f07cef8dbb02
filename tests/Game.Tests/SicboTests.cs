/*
 * Plays the Sicbo table, game "13", with the same dice-table helpers as Prisalix, but with 21 bet
 * types and its own sub-command numbers. Here 16 is the ball history, 14 the payments, 13 the
 * record road map and 17 a bet error. The constructor enters a room with betting open and 20,000
 * in hand. Each test then presses chips and areas, feeds replies with ReceiveGame and checks
 * texts, sprites and what was sent.
 */
using System.Linq;
using Game13;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Sicbo (game "13").</summary>
    public class SicboTests : DiceTest
    {
        // Every area takes 100-5,000 but small/big (type 4) at most 500; the player holds 20,000; betting is open.
        static readonly string Room = "{'blindMin':100,'blindMax':5000,'blindShow':[100,500,1000,5000,10000,50000,-1],'blindMinLists':[" +
            string.Join(",", Enumerable.Repeat(100, 21)) + "],'blindMaxLists':[" + string.Join(",", Enumerable.Range(0, 21).Select(t => t == 4 ? 500 : 5000)) +
            "],'odds':[1,30,180,5,1,1,10,50,30,18,12,8,6,6,6,6,8,12,18,30,50],'gameStatus':{'gameUniqueId':'S1','gameStatus':1,'logicSeq':10," +
            "'nowPlayer':{'playerid':'p1','playerNickName':'Ann','jetton':20000,'confirmBetLists':[]},'allConfirmBetLists':[],'curOpAllSce':30000,'curOpRemainSec':20000}}";

        readonly UIGame13Root root;

        public SicboTests()
        {
            // The room gives all 21 bet types a minimum of 100; their maximum is 5,000, except
            // index 4, which gets 500.
            Enter("13", Room);
            root = UIGame13Root.Instance();
        }

        [Fact]
        public void AChipOnASumAreaIsSentWithItsOddsTypeTheAreasLimitIsKeptTheClearTakesItOffAndBetErrorsAreShown()
        {
            Assert.Equal("20,000", Info(root, "mPlayerNumbTextH"));
            Assert.NotEmpty(SentGame("13", 16));   // the ball history is asked for on entry
            Chip(root, 1);
            Press(Spot(root, 20));   // the sum of 7
            // Chip 1 is 500, and area 20 is sent as type 10 with the sum, 7, as its start.
            Assert.Equal(new[] { "{\"betType\":10,\"betStart\":7,\"betCount\":500}" }, SentGame("13", 1));
            Chip(root, 2);
            Press(Spot(root, 0));    // 1,000 on small
            // 1,000 on small is over its 500 cap, so nothing more is sent.
            Assert.Single(SentGame("13", 1));
            Assert.Contains("100-500", Tip(root));   // the area's limits

            ReceiveGame("13", 1, "{'playerid':'p1','bet':{'betType':10,'betStart':7,'betCount':500},'totalJetton':19500,'logicSeq':11}");
            // The echo draws 500 in the area's row 1, the row that the clear below empties.
            Assert.Equal("500", SpotText(root, 20, 1));
            ReceiveGame("13", 4, "{'playerid':'p1','logicSeq':12}");   // the clear reply takes the unconfirmed chip off and gives it back
            Frames(10);
            // The 19,500 left after the echo plus the 500 given back makes 20,000.
            Assert.Equal(new[] { "", "20,000" }, new[] { SpotText(root, 20, 1), Info(root, "mPlayerNumbTextH") });
            ReceiveGame("13", 17, "{'errorMsg':'Table closed','logicSeq':13}");   // 17 is the bet error here; 16 is the ball history
            Assert.Equal("Table closed", Tip(root));
        }

        [Fact]
        public void AResultWithoutWinningBetsShowsTheDiceAndBalanceLightsTheAreasAndAsksForTheHistory()
        {
            ReceiveGame("13", 2, "{'playerid':'p1','betConfirm':[{'betType':0,'betStart':1,'betCount':1000}],'logicSeq':11}");
            ReceiveGame("13", 9, "{'gameStatus':2,'gameUniqueId':'S1','logicSeq':12}");
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_STOP), Info(root, "mDaojishiStopTextH"));
            // The sent log is emptied so that the counts below cover only requests made after the
            // result.
            lock (NativeSocket.Sent) NativeSocket.Sent.Clear();

            // winBet is null here, and a losing result must still be shown.
            ReceiveGame("13", 7, "{'nowPlayer':{'playerid':'p1','nickName':'Ann','bet':1000,'confirmBet':1000,'winLose':-1000,'totalJetton':19000},'ball':[4,1,1],'winBet':null,'logicSeq':13}");
            var result = Field<Component>(root, "mResultScp");
            Assert.Equal(new[] { "face4", "face1", "face1" }, Names(Field<Image[]>(result, "m_MidWInImg")));
            // The panel shows winLose with its sign, -1,000.
            Assert.Equal("-1,000", Field<Text>(result, "m_MidWinValueText").text);
            Frames(20);
            // After 20 frames the balance is the reply's totalJetton, 19,000.
            Assert.Equal("19,000", Info(root, "mPlayerNumbTextH"));
            Assert.True(SpotLit(root, 46), "the face 1 area");
            // The result asks once each for the ball history (16) and the payments (14).
            Assert.Equal(new[] { 1, 1 }, new[] { SentGame("13", 16).Length, SentGame("13", 14).Length });
        }

        [Fact]
        public void TheRecordTabDrawsTheRoadMapOfTheRoomEnteredOnly()
        {
            Press(root, "m_RecordButton");
            // Opening the record tab asks for the road map once.
            Assert.Single(SentGame("13", 13));
            ReceiveGame("13", 13, "{'bigBallList':{'balls':[7],'evenLists':[{'row':0,'column':0,'ball':7}],'bigLists':[{'row':1,'column':0,'ball':12}]}}");
            var record = Field<Component>(root, "m_DataRecordScp");
            var odd = Field<GameObject>(record, "mKuangkuangRoot").transform.GetChild(0);
            var big = Field<GameObject>(record, "mQuanQuanRoot").transform.GetChild(1);
            // In column 0, row r is child r: ball 7 at row 0 is child 0 of the odd grid, and ball
            // 12 at row 1 is child 1 of the big grid.
            Assert.Equal(new[] { "7", "KuangKuangRed", "12", "QuanQuanBlue" },
                new[] { odd.GetComponentInChildren<Text>().text, odd.GetComponent<Image>().sprite.name, big.GetComponentInChildren<Text>().text, big.GetComponent<Image>().sprite.name });

            // The lobby has entered another room since: its record is not this table's.
            LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnterInfo(new ClientProto.SC_CMD_ROOM_ENTER_body { gameid = "13", roomid = "r2" });
            ReceiveGame("13", 13, "{'bigBallList':{'balls':[8],'evenLists':[{'row':2,'column':0,'ball':8}],'bigLists':[]}}");
            // The reply that came after the lobby entered another room changes nothing: the first
            // cell stays and the row 2 cell stays hidden.
            Assert.True(odd.gameObject.activeSelf);
            Assert.False(Field<GameObject>(record, "mKuangkuangRoot").transform.GetChild(2).gameObject.activeSelf);
        }

        [Fact]
        public void AnotherPlayersConfirmAddsToTheTableTotalsAndSkipsAnAreaTheTableLacks()
        {
            ReceiveGame("13", 2, "{'playerid':'p2','betConfirm':[{'betType':3,'betStart':11,'betCount':300},{'betType':0,'betStart':2,'betCount':700}],'logicSeq':11}");
            // The area with type 3 and start 11 is skipped, and the 700 of type 0, start 2 lands
            // on area 47's total row.
            Assert.Equal("700", SpotText(root, 47, 0));
        }

        [Fact]
        public void TheHistoryPageShowsTheRollsAndAPaymentRowShowsItsRoundWithGame12FacesOneBased()
        {
            ReceiveGame("13", 16, "{'his':[{'periode':31,'ball':[2,3,6]}]}");
            var row = Part<GameObject>(root, "m_DataHishtoryScp", "mContentH").transform.GetChild(0);
            // The three dice are the row's first three children, and its text is the round, 31.
            Assert.Equal(new[] { "face2", "face3", "face6" }, Names(Enumerable.Range(0, 3).Select(i => row.GetChild(i).GetComponent<Image>()).ToArray()));
            Assert.Equal("31", row.GetComponentInChildren<Text>().text);

            Press(root, "m_PaymentButton");
            ReceiveGame("13", 14, "{'his':[{'periode':5,'type':'WIN','amount':1000,'finalJetton':3000,'gameId':'12','historyUniqueId':42}]}");
            var payment = Part<GameObject>(root, "m_DataHishtorysScp", "mContentH").transform.GetChild(0).GetComponent<Button>();
            Press(payment);
            Assert.Equal(new[] { "{\"historyUniqueId\":42}" }, SentGame("13", 15));
            ReceiveGame("13", 15, "{'betLists':[{'win':2000,'odds':1,'bet':{'betType':0,'betStart':1,'betCount':1000}}],'ball':[1,2,6],'gameId':'12'}");
            // A payment for game '12' opened from this table shows its dice 1, 2, 6 as face1,
            // face2 and face6.
            Assert.Equal(new[] { "face1", "face2", "face6" }, Names(Part<Text>(root, "mHistoryDetail", "mTitleText").GetComponentsInChildren<Image>()));
            Press(Part<Button>(root, "mHistoryDetail", "mCloseButton"));
            Press(payment);   // the detail opens again
            Assert.True(Part<Component>(root, "mHistoryDetail").gameObject.activeSelf);
        }

        [Fact]
        public void RepliesArrivingWhileTheirPageIsClosedStillFillItInBothLayouts()
        {
            ReceiveGame("13", 14, "{'his':[{'periode':5,'type':'WIN','amount':1000,'finalJetton':3000,'gameId':'13','historyUniqueId':42}]}");
            Press(root, "m_RecordButton");
            // The record tab hides the history page before the history reply arrives.
            Assert.False(Part<Component>(root, "m_DataHishtoryScp").gameObject.activeSelf);
            ReceiveGame("13", 16, "{'his':[{'periode':31,'ball':[2,3,6]}]}");
            // Reads the first row's text and also searches inactive objects, because the pages are
            // closed.
            string Label(string page, string content) => Part<GameObject>(root, page, content).transform.GetChild(0).GetComponentInChildren<Text>(true).text;
            Assert.Equal(new[] { "31", "31", "5", "5" }, new[] { ("m_DataHishtoryScp", "mContentH"), ("m_DataHishtoryScp", "mContentV"),
                ("m_DataHishtorysScp", "mContentH"), ("m_DataHishtorysScp", "mContentV") }.Select(p => Label(p.Item1, p.Item2)));
        }

        [Fact]
        public void AMarqueeMessageForThisGameScrollsAcrossTheTable()
        {
            // A cmd 117 message addressed to game 13 reaches the marquee, which shows the text
            // after ten frames.
            Receive("{'cmd':117,'body':{'tmpId':-1,'gameid':'13','szParamList':['Ann won 9,000']}}");
            Frames(10);
            var marquee = Object.FindObjectOfType<UIBroadcast>();
            Assert.True(Field<GameObject>(marquee, "showRoot").activeSelf);
            Assert.Equal("Ann won 9,000", Field<Text>(marquee, "mValueText").text);
        }
    }
}
