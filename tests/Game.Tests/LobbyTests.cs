using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LobbyTests : EngineTest
    {
        /// <summary>
        /// The base constructor has already reset the engine and cleared the sent list. The
        /// managers then start on the host tables, the Lobby scene loads, and one frame runs before
        /// any test feeds messages.
        /// </summary>
        public LobbyTests()
        {
            NativeSocket.Close(); // nothing a live connection of an earlier test sends reaches these tests
            StartOnHostTables();
            SceneManager.LoadScene("Lobby");
            Frames(1);
        }

        /// <summary>What arrives on the channel while the action runs.</summary>
        static List<object> Heard(int channel, Action action)
        {
            // Collects each event's data argument and ignores its id, keeping the order of
            // arrival. The listener is removed in finally, so it never outlives the action, even
            // if the action throws.
            var got = new List<object>();
            GlobalEventHandler listener = (id, data) => got.Add(data);
            GlobalEventNotify.GetInstance().AddEventListener(channel, listener);
            try { action(); }
            finally { GlobalEventNotify.GetInstance().RemoveEventListener(channel, listener); }
            return got;
        }

        [Fact]
        public void LobbyRepliesReachTheirListenersWithTheirPayload()
        {
            var rooms = Heard(1, () => Receive("{\"cmd\":28,\"body\":{\"gameid\":\"4\",\"roomType\":2,\"jackpotCoin\":900}}"));
            // The room list (cmd 28) reaches channel 1 as a RoomListData whose packet body keeps
            // the game id, room type and jackpot.
            var list = Assert.IsType<RoomListData>(Assert.Single(rooms)).packet.body;
            Assert.Equal(("4", 2, 900L), (list.gameid, list.roomType, list.jackpotCoin));

            // A pushed jackpot and a queried one reach the jackpot listeners in the same shape (cmd 44).
            var jackpots = Heard(GameEventType.JackpotPush, () =>
            {
                Receive("{\"cmd\":44,\"body\":{\"coin\":12345,\"name\":\"Ann\"}}");
                Receive("{\"cmd\":38,\"body\":{\"jackpot\":777,\"name\":\"Bob\"}}");
            }).Cast<JackpotEvent>().Select(e => (e.mRefershType.cmd, e.mRefershType.body.coin, e.mRefershType.body.name));
            // The queried jackpot (cmd 38) arrives labelled cmd 44 with its jackpot 777 in coin,
            // so both entries read alike.
            Assert.Equal(new[] { (44, 12345L, "Ann"), (44, 777L, "Bob") }, jackpots);

            // A sit-down comes in a room.
            LobbyManager.GetInstance().SetRoomEnterInfo(new ClientProto.SC_CMD_ROOM_ENTER_body { memberlist = new ClientProto.RoomMember[0] });
            // The room-enter body set above with no members is the room the sit-down (cmd 114)
            // lands in. The sit-down comes out on channel 12 with chair 3 and member p7.
            var seats = Heard(12, () => Receive("{\"cmd\":114,\"body\":{\"result\":true,\"chair\":3,\"member\":{\"id\":\"p7\"},\"logicSeq\":2}}"));
            var seat = Assert.IsType<RoomSitdownEvent>(Assert.Single(seats));
            Assert.Equal((3, "p7"), (seat.chairId, seat.memberInfo.member.id));
        }

        [Fact]
        public void ARoomEnterReplyLoadsTheGameSceneAnotherIsAReentryAndBackToLobbyGoesHome()
        {
            const string enter = "{\"cmd\":31,\"body\":{\"result\":true,\"gameid\":\"4\",\"roomid\":\"r12\"}}";
            // Entering from the lobby raises nothing on channel 14; it switches to the game state
            // and loads scene 4.
            Assert.Empty(Heard(14, () => EnterFromLobby(enter)));
            Assert.Equal("CStateGame", StateManager.GetLastStateName());
            Assert.Equal("4", SceneManager.GetActiveScene().name);

            // A second room-enter while in the game state is a re-entry: it raises one event on
            // channel 14, and the stored body now holds room r13.
            Assert.Single(Heard(14, () => Receive(enter.Replace("r12", "r13"))));
            Assert.Equal("r13", LobbyManager.GetInstance().GetRoomEnterBody().roomid);

            // A fresh account info lets the check see what cmd 32 writes: its jetton 800 becomes
            // the coin, and its reason becomes the status message.
            LoginManager.GetInstance().mAccountBaseInfo = new ClientProto.AccountBaseInfo();
            Receive("{\"cmd\":32,\"body\":{\"result\":true,\"jetton\":800,\"reason\":\"Table closed\"}}");
            Assert.Equal(800, LoginManager.GetInstance().mAccountBaseInfo.coin);
            Assert.Equal("Table closed", LobbyManager.GetInstance().StatusMessage);
            StateManager.Update();
            Assert.Equal("CStateHome", StateManager.GetLastStateName());
            StateManager.ExitAllStates();
        }

        [Fact]
        public void ARoomEnterRefusedOrForAGameNotHeldKeepsTheRoomAndSaysWhy()
        {
            Receive("{\"cmd\":31,\"body\":{\"result\":false,\"errmsg\":\"Room full\",\"gameid\":\"4\"}}");
            // A refused enter shows its errmsg in the top page's tip text and stores no room body.
            Assert.Equal("Room full", PageManager.GetTopPage().transform.Find("mTipsText").GetComponent<Text>().text);
            Assert.Null(LobbyManager.GetInstance().GetRoomEnterBody());

            // The reply for game 99, which is not among the games held, stores no body. It leaves
            // a "You are still in" status and sends the player home on the next update.
            Receive("{\"cmd\":31,\"body\":{\"result\":true,\"gameid\":\"99\",\"roomid\":\"r1\"}}");
            Assert.Null(LobbyManager.GetInstance().GetRoomEnterBody());
            Assert.StartsWith("You are still in ", LobbyManager.GetInstance().StatusMessage);
            StateManager.Update();
            Assert.Equal("CStateHome", StateManager.GetLastStateName());
            StateManager.ExitAllStates();
        }

        [Fact]
        public void EachGamesMessageReachesChannel9AsItsGamesEventWithItsTagAndPayload()
        {
            // Each case gives a game id, a sub-command and private JSON, plus a check on the
            // event's type, its id and one payload field taken from that JSON.
            var cases = new (string game, int sub, string data, Func<object, bool> read)[]
            {
                ("4", 7, "{\"logicSeq\":41}", e => e is TexasEvent t && t.Id == 7 && t.GameStart.logicSeq == 41),
                ("5", 7, "{\"logicSeq\":43}", e => e is DominoEvent t && t.Id == 7 && t.gameStart.logicSeq == 43),
                ("6", 9, "{\"gameUniqueId\":6}", e => e is Poker7Event t && t.Id == 9 && t.gameStart.gameUniqueId == 6),
                // Roulette's history detail is a roulette event (not a Sicbo one).
                ("7", 15, "{\"gameId\":\"g7\"}", e => e is RouletteEvent t && t.Id == 15 && t.scSubsQueryHistoryDetail.gameId == "g7"),
                ("8", 7, "{\"logicSeq\":45}", e => e is DaduEvent t && t.Id == 7 && t.gameStart.logicSeq == 45),
                ("9", 7, "{\"logicSeq\":47}", e => e is BandarQEvent t && t.Id == 7 && t.GameStart.logicSeq == 47),
                ("10", 7, "{\"gameUniqueId\":10}", e => e is AduQEvent t && t.Id == 7 && t.gameStart.gameUniqueId == 10),
                ("11", 7, "{\"logicSeq\":49}", e => e is SakongEvent t && t.Id == 7 && t.GameStart.logicSeq == 49),
                ("12", 8, "{\"gameUniqueId\":\"p12\"}", e => e is PrisalixEvent2 t && t.Id == 8 && t.SC_SUBS_GAME_START.gameUniqueId == "p12"),
                ("13", 8, "{\"gameUniqueId\":\"s13\"}", e => e is SicboEvent t && t.Id == 8 && t.gameStart.gameUniqueId == "s13"),
                ("14", 5, "{\"logicSeq\":51}", e => e is Big2Event t && t.Id == 5 && t.gameStart.logicSeq == 51),
                // Dragons5's gamble result in its own field (not in gameDealing).
                ("17", 13, "{\"cardValue\":11}", e => e is Dragons5Event t && t.Id == 13 && t.GambleSelect.cardValue == 11),
                ("18", 1, "{\"curJetton\":1800}", e => e is TelriVexEvent t && t.Id == 1 && t.GameStart.curJetton == 1800),
                // SuperDragon's bet change as a SuperDragon event (not a Deluxe one).
                ("19", 10, "{\"bet\":19}", e => e is SuperDragonEvent2 t && t.m_iGame_MSG_ID == 10 && t.changeBet.bet == 19),
                ("20", 1, "{\"iTotalWinScore\":2000}", e => e is SuperDragonDeluxeEvent t && t.Id == 1 && t.gameBegin.iTotalWinScore == 2000),
                ("30", 1, "{\"iBet\":30}", e => e is JokerEventData t && t.Id == 1 && t.gameStart.iBet == 30),
                ("40", 1, "{\"totalJetton\":4000,\"isOk\":true}", e => e is GameCommand t && t.eventtype == 1 && t.sendBet.totalJetton == 4000 && t.sendBet.isOk),
            };
            foreach (var c in cases)
            {
                // A fresh Heard for each case, so every case must yield exactly one event; the
                // failure message lists what arrived.
                var got = Heard(GameEventType.GameStatusChange, () => ReceiveGame(c.game, c.sub, c.data));
                Assert.True(got.Count == 1 && c.read(got[0]), $"game {c.game} sub {c.sub}: {string.Join(",", got)}");
            }
        }

        [Fact]
        public void InABandarGameTheHeartbeatCarriesTheSequenceOfTheRoomDataThenOfItsLastMessage()
        {
            // For each game the room data's logicSeq is 5 followed by the game id, and the game
            // message's is 6 followed by it (for game 10, 510 then 610). The heartbeat must carry
            // the first value after entering and the second after the message.
            foreach (var game in new[] { "8", "9", "10", "11" })
            {
                EnterFromLobby("{'cmd':31,'body':{'result':true,'gameid':'" + game + "','roomid':'r1','roomInfo':{'fixRoomPrivate':" + Quoted("{'gameStatus':{'logicSeq':5" + game + "}}") + "}}}");
                // The trailing comma pins the whole number, so a longer number that starts with
                // the same digits would not match.
                Assert.Contains("\"logicSeq\":5" + game + ",", HeartBeat());
                ReceiveGame(game, 2, "{'logicSeq':6" + game + "}");
                Assert.Contains("\"logicSeq\":6" + game + ",", HeartBeat());
            }
        }

        [Fact]
        public void AMessageOutOfLogicSequenceIsReportedYetDeliveredAndTheSequenceGoesOnFromIt()
        {
            List<object> got = null;
            // Each step is expected 2 above the last (a new lobby starts at 0): 7 is out of step.
            string log = LogOf(() => got = Heard(9, () =>
            {
                // Counting from 0 in steps of 2, the values 2 and 4 are in step. 7 arrives where 6
                // is expected and is reported together with the last value, 4. 9 then passes
                // because the count goes on from 7.
                foreach (int seq in new[] { 2, 4, 7, 9 })
                    ReceiveGame("4", 7, "{\"logicSeq\":" + seq + "}");
            }));
            Assert.Equal(new[] { 2, 4, 7, 9 }, got.Cast<TexasEvent>().Select(e => e.GameStart.logicSeq));
            // Only the report lines are kept from the captured console output, and exactly one
            // must be there.
            var reports = log.Split('\n').Where(l => l.StartsWith("Error: ===========")).Select(l => l.Trim());
            Assert.Equal(new[] { "Error: ===========:7:4" }, reports);
        }

        [Fact]
        public void TheMarqueeTextOfABigWinOrAJackpotIsBuiltFromItsTemplate()
        {
            // Template 208 takes a name, room, amount and hand code; for game 4 the code 2 comes
            // out as One Pair.
            Receive("{\"cmd\":117,\"body\":{\"tmpId\":208,\"gameid\":\"4\",\"szParamList\":[\"Ann\",\"12\",\"5,000\",\"2\"]}}");
            Receive("{\"cmd\":117,\"body\":{\"tmpId\":209,\"gameid\":\"6\",\"szParamList\":[\"Bob\",\"7\",\"9,000\",\"x\",\"Royal\"]}}");
            Receive("{\"cmd\":117,\"body\":{\"tmpId\":208,\"gameid\":\"8\",\"szParamList\":[\"Cy\",\"3\",\"100\"]}}");
            Receive("{\"cmd\":117,\"body\":{\"tmpId\":-1,\"gameid\":\"7\",\"szParamList\":[\"Zero!\",\"0\"]}}");

            // Each entry starts with the game id and ends with ^ followed by any trailing text.
            // Template 209 puts its fifth parameter there, the three-parameter 208 leaves the hand
            // empty, and the unknown template -1 still yields an entry.
            Assert.Equal(new[]
            {
                "4Ann won 5,000 in room 12 with One Pair!^",
                "6Bob won the jackpot of 9,000 in room 7 with Royal!^Royal",
                "8Cy won 100 in room 3 with !^",
                "700Zero!^",
            }, LobbyManager.GetInstance().MarqueeQueue());
        }

        [Fact]
        public void LobbyRequestsGoOutWithTheirCommandAndBody()
        {
            LobbyManager lobby = LobbyManager.GetInstance();
            lobby.EnterRoom("4", "r12", 5000);
            lobby.SendChatMessage(true, "smile");
            lobby.SendMail("Hello", "Body text");
            lobby.QueryBank(1);
            lobby.RequestDoingBankDeposit(3000000000L, "2024-05-01");
            lobby.RequestDoingWithdraw(200);
            lobby.SendAddChips("5", 700);

            string[] sent;
            lock (NativeSocket.Sent) sent = NativeSocket.Sent.ToArray();
            Assert.Equal(7, sent.Length);
            void Has(int i, params string[] parts) { foreach (var p in parts) Assert.Contains(p, sent[i]); }
            Has(0, "\"cmd\":31", "\"gameid\":\"4\"", "\"roomid\":\"r12\"", "\"takeInJetton\":5000");
            Has(1, "\"cmd\":17", "\"type\":3", "\"tent\":\"smile\"");
            Has(2, "\"cmd\":42", "\"title\":\"Hello\"", "\"message\":\"Body text\"");
            Has(3, "\"cmd\":58", "\"queryType\":1", "\"isLobby\":true");
            // 3,000,000,000 is beyond int's range, so the deposit amount must go out as a 64-bit
            // value.
            Has(4, "\"cmd\":63", "\"depositAmount\":3000000000", "\"date\":\"2024-05-01\"");
            Has(5, "\"cmd\":64", "\"withdrawAmount\":200");
            // Add-chips travels as a game message (cmd 113) for game 5, sub 14. Its own JSON is
            // quoted inside privatedata, so the key name and the amount are matched separately.
            Has(6, "\"cmd\":113", "\"gameid\":\"5\"", "\"subcmd\":14", "addToJetton", "700");
        }

        [Fact]
        public void TheMendedRegistrations_PasswordSavedOnSuccessAndTeardownClearsTheHistoryReplies()
        {
            LobbyManager lobby = LobbyManager.GetInstance();
            lobby.RequestChangePassword("old-pw", "new-pw");
            // A failed reply leaves the saved password empty; the success reply then stores the
            // new password from the request.
            Receive("{\"cmd\":36,\"body\":{\"result\":false,\"errmsg\":\"bad\"}}");
            Assert.Equal("", PlayerPrefs.GetString(PlayerPrefKeys.LoginPasswordKey, ""));
            Receive("{\"cmd\":36,\"body\":{\"result\":true}}");
            Assert.Equal("new-pw", PlayerPrefs.GetString(PlayerPrefKeys.LoginPasswordKey, ""));

            const string winLose = "{\"cmd\":89,\"body\":{}}", aduQHistory = "{\"cmd\":133,\"body\":{\"hisList\":[\"a\"]}}";
            // Before teardown, the win-lose reply (cmd 89) reaches channel 23 once and the AduQ
            // history (cmd 133) reaches channel 11 once.
            Assert.Single(Heard(23, () => Receive(winLose)));
            Assert.Single(Heard(11, () => Receive(aduQHistory)));

            // Once the lobby instance is destroyed and a frame runs, the same replies reach
            // neither channel.
            LMMonoSingleton<LobbyManager>.DestroyInstance();
            Frames(1);
            Assert.Empty(Heard(23, () => Receive(winLose)));
            Assert.Empty(Heard(11, () => Receive(aduQHistory)));
        }
    }
}
