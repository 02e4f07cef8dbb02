using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
    /// <summary>The dice and roulette tables, entered from the lobby by the room-enter reply.</summary>
    public abstract class DiceTest : EngineTest
    {
        protected DiceTest()
        {
            LoginManager.IsVerticalMode = false;   // the tables in their horizontal layout
            StartOnHostTables();
            LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo = new ClientProto.AccountBaseInfo { id = "p1", name = "Ann" };
        }

        /// <summary>The room-enter reply with the room's type and own data (single-quoted) while in the lobby, then its game scene.</summary>
        protected static void Enter(string gameId, string room, int roomType = 0)
        {
            EnterFromLobby("{'cmd':31,'body':{'result':true,'gameid':'" + gameId + "','roomid':'r1','roomInfo':{'roomtype':" + roomType + ",'fixRoomPrivate':" + Quoted(room) + "}}}");
        }

        // ---- what the table shows
        protected static T Part<T>(Component root, params string[] path) => (T)path.Aggregate((object)root, (o, f) => Field<object>(o, f));
        protected static Button Spot(Component root, int i) => Part<Button[]>(root, "mTableChipsScp", "mTableChipsItem", "m_TableButtonH")[i];
        protected static string SpotText(Component root, int i, int row) => Part<GameObject[]>(root, "mTableChipsScp", "mTableChipsItem", "m_TableTextRootH")[i].GetComponentsInChildren<Text>()[row].text;
        protected static bool SpotLit(Component root, int i) => Part<GameObject[]>(root, "mTableChipsScp", "mTableChipsItem", "m_TableLightRootH")[i].GetComponent<Image>().enabled;
        protected static string Info(Component root, string text) => Part<Text>(root, "mTextInfoScp", text).text;
        protected static string Tip(Component root) => Part<Text>(root, "mTableTipsScp", "mInfoText").text;
        protected static void Press(Component root, string button) => Press(Part<Button>(root, "mTableButtonsScp", button));
        protected static void Chip(Component root, int i) => Press(Part<Button[]>(root, "mTableButtonsScp", "mBetChipsButtonsK")[i]);
        protected static string[] Names(Component[] images) => images.Select(i => ((Image)i).sprite.name).ToArray();
    }
}
