/*
 * Plays the Prisalix dice table through its root component. The constructor enters game "12" with
 * a room where betting is open and the player holds 20,000. Each test presses chip and spot
 * buttons, feeds replies with ReceiveGame, and then checks what went out with SentGame and what
 * the table shows. A bet goes out as type, start and count and is drawn only once the server
 * echoes it; later replies confirm, clear or pay it. Each test raises logicSeq by one at a time
 * from the room's 10, and a gap makes the table keep its state and ask for the game again.
 */
using System.Linq;
using Game12;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Prisalix (game "12").</summary>
    public class PrisalixTests : DiceTest
    {
        // Singles (type 0) take 100-5,000 a spot, any triple (type 1) 100-1,000; the player holds 20,000; betting is open.
        const string Room = "{'blindMin':100,'blindMax':50000,'blindShow':[100,500,1000,5000,10000,50000,-1],'blindMinLists':[100,100,100,100,100,100]," +
            "'blindMaxLists':[5000,1000,1000,2000,3000,4000],'odds':[1,150,24,8,6,5],'gameStatus':{'gameUniqueId':'G77','gameStatus':1,'logicSeq':10," +
            "'nowPlayer':{'playerid':'p1','playerNickName':'Ann','jetton':20000},'allConfirmBetLists':[],'curOpAllSce':30000,'curOpRemainSec':20000}}";

        readonly UIGame12Root root;

        public PrisalixTests()
        {
            Enter("12", Room);
            root = UIGame12Root.GetInstance();
        }

        static string Loc(Game12TextKey key) => LMMonoSingleton<LocManager>.GetInstance().GetText(key);
        static string Loc(Game7LocKeys key) => LMMonoSingleton<LocManager>.GetInstance().GetText(key);
        /// <summary>
        /// Fills the localized confirm-error text with a spot's limits, for example Limits("100",
        /// "5k") for a single.
        /// </summary>
        static string Limits(string min, string max) => string.Format(Loc(Game12TextKey.KEY_GAME12_PROMPT_CONFIRM_ERROR), min, max);
        /// <summary>
        /// Builds a bet echo. Bet(0, 3, 1000, 19000, 11) is a single on the third face for 1,000
        /// that leaves the player 19,000, at sequence 11.
        /// </summary>
        static string Bet(int type, int start, long count, long total, int seq) =>
            "{'playerid':'p1','bet':{'betType':" + type + ",'betStart':" + start + ",'betCount':" + count + "},'totalJetton':" + total + ",'logicSeq':" + seq + "}";

        [Fact]
        public void EnteringShowsTheRoomAndAChipPutOnASpotIsSentThenDrawnWhenTheServerEchoesIt()
        {
            // Balances use thousands separators and the limit range is shortened, so 50,000 shows
            // as 50k; the -1 in blindShow labels the last chip button "?".
            Assert.Equal(new[] { "20,000", "G77", "100-50k" }, new[] { "mPlayerNumbTextH", "mPeriodeTextH", "mLimitInfoTextH" }.Select(t => Info(root, t)));
            Assert.Equal(new[] { "100", "500", "1k", "5k", "10k", "50k", "?" }, Part<Text[]>(root, "mTableButtonsScp", "mBetChipsButtonsTextK").Select(t => t.text));
            Assert.NotEmpty(SentGame("12", 13));   // the history and payout pages are asked for on entry
            Assert.NotEmpty(SentGame("12", 14));

            // Index 2 of blindShow is 1,000, which is the count sent below.
            Chip(root, 2);
            Press(Spot(root, 2));    // the third face, a single
            Assert.Equal(new[] { "{\"betType\":0,\"betStart\":3,\"betCount\":1000}" }, SentGame("12", 1));
            // Nothing is drawn on the spot until the echo arrives.
            Assert.Equal(string.Empty, SpotText(root, 2, 1));
            ReceiveGame("12", 1, Bet(0, 3, 1000, 19000, 11));
            Frames(10);
            Assert.Equal("1k", SpotText(root, 2, 1));
            Assert.Equal("19,000", Info(root, "mPlayerNumbTextH"));
            // An unconfirmed bet on the table enables the confirm button.
            Assert.True(Part<Button>(root, "mTableButtonsScp", "mConfirmButtonH").enabled);
        }

        [Fact]
        public void InARoomWithFewerChipsThanButtonsATapOnATrailingButtonBreaksNothingAndTheNextChipStillBets()
        {
            // This room has only four chip values, the last being -1, so index 4 has no value
            // while its button still exists.
            Enter("12", Room.Replace("[100,500,1000,5000,10000,50000,-1]", "[100,500,1000,-1]"));
            var table = UIGame12Root.GetInstance();
            // The log of the tap and the five frames that follow must contain no exception.
            Assert.DoesNotContain("Exception", LogOf(() => { Chip(table, 4); Frames(5); }));
            Chip(table, 2);
            Press(Spot(table, 2));
            Assert.Equal(new[] { "{\"betType\":0,\"betStart\":3,\"betCount\":1000}" }, SentGame("12", 1));
        }

        [Fact]
        public void ABetBeyondTheBalanceOrTheSpotsLimitIsRefusedAndAnEchoOutOfLimitIsMarkedAndNotConfirmed()
        {
            Chip(root, 5);                     // 50,000 with 20,000 in hand
            Press(Spot(root, 0));
            // The 50,000 chip is refused with the balance tip, not the limits tip.
            Assert.Equal("Not enough chips.", Tip(root));
            Chip(root, 3);                     // 5,000 on the any-triple spot
            Press(Spot(root, 6));
            Assert.Contains("100-1k", Tip(root));   // the spot's limits
            // Neither refused bet reaches the server.
            Assert.Empty(SentGame("12", 1));

            ReceiveGame("12", 1, Bet(0, 1, 50, 19950, 11));   // below the single's least
            // An echo below the single's minimum of 100 is still drawn, but the spot's second
            // image gets the ErrorBet sprite.
            Assert.Equal("ErrorBet", Spot(root, 0).GetComponentsInChildren<Image>()[1].sprite.name);
            Press(root, "mConfirmButtonH");
            // Confirm is held back while a marked bet is on the table, and the tip names the
            // single's limits, 100-5k.
            Assert.Empty(SentGame("12", 2));
            Assert.Equal(Limits("100", "5k"), Tip(root));
        }

        [Fact]
        public void TheBarSendsConfirmClearUndoRepeatAndDoubleAndTheRepliesRedrawTheTable()
        {
            ReceiveGame("12", 1, Bet(0, 3, 1000, 19000, 11));
            // Each button is enabled by hand so that the press is tested whatever state the bar is
            // in.
            foreach (var b in new[] { "mConfirmButtonH", "mClearButtonV", "mUndoButtonH", "mSameButtonV", "mBet2xButtonH" }) { Part<Button>(root, "mTableButtonsScp", b).enabled = true; Press(root, b); }
            // Confirm, clear, undo, repeat and double go out as sub-commands 2, 4, 3, 5 and 6, one
            // message each.
            Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { 2, 4, 3, 5, 6 }.Select(sub => SentGame("12", sub).Length));

            ReceiveGame("12", 2, "{'playerid':'p1','betConfirm':[{'betType':0,'betStart':3,'betCount':1000}],'logicSeq':12}");
            Frames(10);
            // After the confirm, row 1 of the spot is empty and rows 0 and 2 show the confirmed
            // 1k.
            Assert.Equal(new[] { "1k", "", "1k" }, new[] { 0, 1, 2 }.Select(r => SpotText(root, 2, r)));
            Assert.Equal(new[] { "1,000", "19,000" }, new[] { Info(root, "mConfirmBetTextH"), Info(root, "mPlayerNumbTextH") });   // the chip is taken once
            ReceiveGame("12", 1, Bet(0, 4, 500, 18500, 13));
            // The clear reply at 14 takes back the unconfirmed 500 on face 4: 18,500 + 500 =
            // 19,000.
            ReceiveGame("12", 4, "{'playerid':'p1','logicSeq':14}");
            Frames(10);
            Assert.Equal(new[] { "", "19,000" }, new[] { SpotText(root, 3, 1), Info(root, "mPlayerNumbTextH") });   // the cleared chip is given back
            Assert.False(Part<Button>(root, "mTableButtonsScp", "mClearButtonH").enabled);   // only confirmed chips are left
            ReceiveGame("12", 2, "{'playerid':'p2','betConfirm':[{'betType':1,'betStart':1,'betCount':700}],'logicSeq':15}");
            Assert.Equal("700", SpotText(root, 6, 0));   // another player's confirm only adds to the table total
        }

        [Fact]
        public void TheRoundStartsCountsDownStopsBetsAndDealsAndAMessageOutOfSequenceAsksForTheGameAgain()
        {
            // A start with waitTime 3000 opens round G78 and starts the countdown.
            ReceiveGame("12", 8, "{'gameUniqueId':'G78','waitTime':3000,'logicSeq':11}");
            Assert.Equal(new[] { "G78", Loc(Game7LocKeys.KEY_GAME7_TIME_START) }, new[] { Info(root, "mPeriodeTextH"), Info(root, "mDaojishiInfoTextH") });
            Assert.Equal("PlaceBets", Part<Image>(root, "mTableTipsScp", "mInfoImg").sprite.name);
            Frames(1);
            // After one frame the 3,000 ms shows as (2). Forty more frames bring it to (0) and
            // switch the tip image to ChipsBugou.
            Assert.Equal("(2)", Info(root, "mDaojishiNumTextH"));
            Frames(40);
            Assert.Equal("(0)", Info(root, "mDaojishiNumTextH"));
            Assert.Equal("ChipsBugou", Part<Image>(root, "mTableTipsScp", "mInfoImg").sprite.name);

            // Stop (sub 9, status 2) and deal (sub 10, status 3) each replace the countdown with
            // their own localized text.
            ReceiveGame("12", 9, "{'gameStatus':2,'gameUniqueId':'G78','logicSeq':12}");
            Assert.Equal(Loc(Game7LocKeys.KEY_GAME7_TIME_STOP), Info(root, "mDaojishiStopTextH"));
            Chip(root, 0);
            Press(Spot(root, 0));
            Assert.Empty(SentGame("12", 1));       // no chips once betting stopped
            ReceiveGame("12", 10, "{'gameStatus':3,'gameUniqueId':'G78','logicSeq':13}");
            Assert.Equal(Loc(Game7LocKeys.KEY_GAME7_TIME_DEALING), Info(root, "mDaojishiStopTextH"));

            ReceiveGame("12", 8, "{'gameUniqueId':'G90','waitTime':3000,'logicSeq':16}");   // 14 and 15 were missed
            // The out-of-sequence start is not applied, so the round id stays G78, and a
            // {"cmd":51} message goes out.
            Assert.Equal("G78", Info(root, "mPeriodeTextH"));
            Assert.Contains(NativeSocket.Sent, m => m == "{\"cmd\":51}");
        }

        [Fact]
        public void TheResultShowsTheDiceLightsTheWinningSpotsAndPaysTheWinWithAFlyingChip()
        {
            // One confirmed 1,000 on face 1 is in place before the result arrives.
            ReceiveGame("12", 2, "{'playerid':'p1','betConfirm':[{'betType':0,'betStart':1,'betCount':1000}],'logicSeq':11}");
            ReceiveGame("12", 7, "{'nowPlayer':{'playerid':'p1','nickName':'Ann','bet':1000,'confirmBet':1000,'winLose':2000,'totalJetton':19000}," +
                "'ball':[4,1,1],'winBet':[{'betType':0,'betStart':1,'betCount':1000,'winJetton':3000}],'logicSeq':12}");
            var result = Field<UIGame12Resulet>(root, "mResultScp");
            Assert.True(result.gameObject.activeSelf);
            Assert.Equal(new[] { "face4", "face1", "face1" }, Names(Field<Image[]>(result, "m_MidWInImg")));
            // The panel shows winLose (2,000), not winJetton (3,000).
            Assert.Equal("2,000", Field<Text>(result, "m_MidWinValueText").text);
            var chip = Field<Transform>(result, "mFlyChipH");
            Assert.True(chip.gameObject.activeSelf, "the chip flies from the win box");
            Frames(30);
            Assert.False(chip.gameObject.activeSelf);
            // Once the chip has landed, the balance is totalJetton plus winJetton: 19,000 + 3,000
            // = 22,000.
            Assert.Equal("22,000", Info(root, "mPlayerNumbTextH"));
            Assert.Equal(new[] { true, false, true, true }, new[] { 0, 1, 3, 13 }.Select(i => SpotLit(root, i)));   // faces 1 and 4, the pair of 1s
        }

        [Fact]
        public void LeavingWhileTheWinningSpotsPulseReportsNoError()
        {
            // Thirty frames after the result the spots are still pulsing when the Lobby scene
            // replaces the table.
            ReceiveGame("12", 7, "{'nowPlayer':{'playerid':'p1'},'ball':[4,1,1],'winBet':[],'logicSeq':11}");
            Frames(30);
            Assert.DoesNotContain("Exception", LogOf(() => { UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby"); Frames(5); }));
        }

        [Fact]
        public void TheHistoryPaymentAndRulesPagesOpenFillFromTheirRepliesAndARowShowsItsRoundWithOneBasedFaces()
        {
            ReceiveGame("12", 13, "{'his':[{'periode':1,'ball':[1,2,3]},{'periode':2,'ball':[6,6,6]}]}");
            var table = Field<UIGame12DataTableHistory>(root, "m_DataTableHistoryScp");
            var rows = Field<GameObject>(table, "mContentH").transform;
            Assert.Equal(2, rows.childCount);
            // Round 2, the second entry in the reply, is in the first row.
            Assert.Equal(new[] { "face6", "face6", "face6" }, Names(rows.GetChild(0).GetComponentsInChildren<Image>()));
            // Percentages count each face over all six dice and drop the fraction. Faces 1 to 3
            // appear once each, 1/6 = 16%, and face 6 appears three times, 3/6 = 50%.
            Assert.Equal(new[] { "16%", "16%", "16%", "0%", "0%", "50%" }, Field<Text[]>(table, "m_PercentageTextH").Select(t => t.text));

            Press(root, "m_PaymentButton");
            // Opening the payment page hides the table history.
            Assert.False(table.gameObject.activeSelf);
            ReceiveGame("12", 14, "{'his':[{'periode':5,'type':'WIN','amount':1000,'finalJetton':3000,'gameId':'12','historyUniqueId':42}]}");
            var row = Part<GameObject>(root, "m_DataHishtoryScp", "mContentH").transform.GetChild(0);
            // The columns are round, type, amount, final balance and the game's name for id '12'.
            Assert.Equal(new[] { "5", "WIN", "1,000", "3,000", "Prisalix" }, row.GetComponentsInChildren<Text>().Select(t => t.text));
            Press(row.GetComponent<Button>());
            // Pressing a row asks sub-command 15 for that entry by its history id.
            Assert.Equal(new[] { "{\"historyUniqueId\":42}" }, SentGame("12", 15));
            ReceiveGame("12", 15, "{'betLists':[{'win':2000,'odds':1,'bet':{'betType':0,'betStart':1,'betCount':1000}}],'ball':[1,2,6],'gameId':'12'}");
            var detail = Field<UIGame12DataHistroyItem>(root, "mHistoryDetail");
            Assert.Equal("Win:", Field<Text>(detail, "mTitleText").text);
            Assert.Equal(new[] { "face1", "face2", "face6" }, Names(Field<Text>(detail, "mTitleText").GetComponentsInChildren<Image>()));
            // betStart 1 shows face1, so the detail's faces are one-based.
            Assert.Equal("face1", Field<GameObject>(detail, "mValueContent").transform.GetChild(0).Find("text_bet").GetComponentInChildren<Image>().sprite.name);
            Press(Field<Button>(detail, "mCloseButton"));
            Press(row.GetComponent<Button>());   // the detail opens again
            Assert.True(detail.gameObject.activeSelf);

            var rule = Field<UIGame12DataRule>(root, "m_DataRuleScp");
            Press(root, "m_RuleButton");
            Assert.True(rule.gameObject.activeSelf);
            // The rules button toggles the page; a second press hides it.
            Press(root, "m_RuleButton");
            Assert.False(rule.gameObject.activeSelf);
        }

        [Fact]
        public void RepliesArrivingWhileTheirPageIsClosedStillFillItInBothLayouts()
        {
            // The payment reply arrives before its page has ever been opened.
            ReceiveGame("12", 14, "{'his':[{'periode':5,'type':'WIN','amount':1000,'finalJetton':3000,'gameId':'12','historyUniqueId':42}]}");
            Press(root, "m_PaymentButton");
            var table = Field<UIGame12DataTableHistory>(root, "m_DataTableHistoryScp");
            Assert.False(table.gameObject.activeSelf);
            ReceiveGame("12", 13, "{'his':[{'periode':2,'ball':[6,6,6]}]}");
            // One roll of 6, 6, 6 gives face 6 all the dice, 100%, read from the vertical layout
            // while the page is hidden.
            Assert.Equal(new[] { "face6", "100%" }, new[] { Field<GameObject>(table, "mContentV").transform.GetChild(0).GetComponentInChildren<Image>(true).sprite.name, Field<Text[]>(table, "m_PercentageTextV")[5].text });
            Assert.Equal("5", Part<GameObject>(root, "m_DataHishtoryScp", "mContentV").transform.GetChild(0).GetComponentInChildren<Text>(true).text);
        }
    }
}
