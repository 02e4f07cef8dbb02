using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>The Domino table (game "5"), entered from the lobby by the room-enter reply.</summary>
    public abstract class DominoTest : EngineTest
    {
        protected GameObject Table;

        protected DominoTest()
        {
            LoginManager.IsVerticalMode = false;
            StartOnHostTables();
            LogIn(50000);
        }

        /// <summary>The login reply (cmd 1): account 1001 "me" with these coins, the domino chat shown unless switched off.</summary>
        protected static void LogIn(long coin, bool chat = true) =>
            Receive("{'cmd':1,'body':{'result':true,'gameId':[5],'isShowChat_game5':" + (chat ? "true" : "false") + ",'data':{'id':'1001','name':'me','icon':'1','coin':" + coin + "}}}");

        public override void Dispose()
        {
            LoginManager.IsSkin11 = false;
            Application.identifier = LoginManager.NORMAL_APP_ID[0];
            StateManager.ExitAllStates();
            StateManager.SwitchState("CStateHome", true);
            base.Dispose();
        }

        /// <summary>The 2D table, or on skin 11's build (LoginManager.IsSkin11) its scene "5" holding the 3D table.</summary>
        protected void Open(bool skin11, bool seated = true, string pots = "")
        {
            LoginManager.IsSkin11 = skin11;
            if (skin11) Program.UseBuild("com.example.variant11");
            EnterFromLobby(RoomEnter(seated ? 0 : -1, pots));
            Table = skin11 ? Object.FindObjectOfType<RootForPointGame>().gameObject : Object.FindObjectOfType<UIGame5Root>().gameObject;
        }

        /// <summary>The room-enter (31) reply, with me on this chair (none when negative), bob on chair 1, five seats; Domino's room data with these pots.</summary>
        protected static string RoomEnter(int myChair, string pots = "")
        {
            string fix = "{'minGold':1000,'maxGold':40000,'smallStake':100,'buyjackpot1':500,'buyjackpot2':1000,'buyjackpot3':2000,'royalFlushTimes':100," +
                         "'gameStatus':{'gameStatus':0,'logicSeq':10,'chairStatusList':[],'potShow':[" + pots + "]}}";
            string me = myChair < 0 ? "" : "{'id':'1001','name':'me','icon':'1','chair':" + myChair + ",'jetton':20000},";
            return "{'cmd':31,'body':{'result':true,'gameid':'5','roomid':'7','roomInfo':{'roomId':'7','roomtype':1,'maxmember':5,'fixRoomPrivate':" + Quoted(fix) + "}," +
                   "'memberlist':[" + me + "{'id':'2002','name':'bob','icon':'2','chair':1,'jetton':15000}]}}";
        }

        /// <summary>A hand starts (sub 7): me and bob play, bob deals, both posted the 100 blind.</summary>
        protected static void StartHand()
        {
            string seat = "{'charId':C,'playerNickName':'N','bIsSet':true,'totalJetton':100,'allPacketJetton':J,'betType':7,'iTurnJetton':100,'isPlaying':true}";
            Game(7, "{'button':1,'gameUniqueId':77,'logicSeq':12,'playerIdList':[" + seat.Replace("C", "0").Replace("N", "me").Replace("J", "19900") + "," +
                    seat.Replace("C", "1").Replace("N", "bob").Replace("J", "14900") + "]}");
            Frames(20);
        }

        protected static void Game(int subcmd, string privatedata) => ReceiveGame("5", subcmd, privatedata);

        protected GameObject Part(string path) => Table.transform.Find(path)?.gameObject ?? throw new Exception("no part " + path);

        /// <summary>The page opened from this prefab name (the newest one).</summary>
        protected static Transform Page(string name) =>
            Object.FindObjectsOfType<Transform>().LastOrDefault(t => t.name.StartsWith(name)) ?? throw new Exception("no page " + name);

        protected string TextOf(string path) => Label(Part(path).transform);

        protected static string Label(Transform t) => t.GetComponent<Text>() != null ? t.GetComponent<Text>().text : t.GetComponent<TextMesh>().text;

        /// <summary>A click as the UI delivers it: a Button's or Toggle's, or the event system's on a click relay.</summary>
        protected static void Tap(GameObject target) =>
            target.GetComponent<UnityEngine.EventSystems.IPointerClickHandler>().OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));

        protected static void Tap(Transform page, string button) => Tap(page.Find(button).gameObject);

        protected static string[] SentGame(int subcmd) => SentGame("5", subcmd);

        /// <summary>The bets sent (sub 4) as "type:amount".</summary>
        protected static string[] Bets() => SentGame(4).Select(b => JsonUtility.FromJson<DominoProto.CS_SUBS_SEND_BET>(b))
            .Select(b => b.betType + ":" + b.betCount).ToArray();
    }
}
