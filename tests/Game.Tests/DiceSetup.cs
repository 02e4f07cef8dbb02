using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The dice and roulette tables as their scenes hold them: the scene named by the game id with its root,
    /// the serialized arrays and child layouts the prefabs have; the player logged in, LobbyManager's game
    /// handlers in place, server messages handed over as the socket does.
    /// </summary>
    public abstract class DiceTest : EngineTest
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        protected DiceTest()
        {
            LoginManager.IsVerticalMode = false;   // the tables in their horizontal layout
            SocketManager.Init();
            EngineLoop.Assets["SpriteAtlas/headAtlas"] = typeof(UnityEngine.U2D.SpriteAtlas);
            LMMonoSingleton<LobbyManager>.GetInstance().Init();
            LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo = new ClientProto.AccountBaseInfo { id = "p1", name = "Ann" };
        }

        /// <summary>The room entered (the body LobbyManager keeps from the room-enter reply), then its game scene.</summary>
        protected static void Enter<TRoot>(string gameId, string room, Action<TRoot> holds) where TRoot : Component
        {
            EngineLoop.Scenes.Remove(gameId);
            EngineLoop.AddScene(gameId, "Canvas/" + typeof(TRoot).Name, typeof(RectTransform), typeof(TRoot));
            LMMonoSingleton<LobbyManager>.GetInstance().SetRoomEnterInfo(new ClientProto.SC_CMD_ROOM_ENTER_body
            {
                gameid = gameId, roomid = "r1", roomInfo = new ClientProto.FixRoomInfo { fixRoomPrivate = J(room) },
            });
            SceneManager.sceneLoaded += (s, m) => holds(Object.FindObjectOfType<TRoot>());
            SceneManager.LoadScene(gameId);
            Frames(2);
        }

        /// <summary>A game message from the server; single quotes stand for double ones.</summary>
        protected static void Server(string gameId, int sub, string body)
        {
            NativeSocket.Receive("{\"cmd\":113,\"gameid\":\"" + gameId + "\",\"subcmd\":" + sub + ",\"body\":{\"privatedata\":" + JsonSerializer.Serialize(J(body)) + "}}");
            NativeSocket.Update();
            Frames(1);
        }

        static string J(string s) => s.Replace('\'', '"');

        /// <summary>The bodies (single-quoted) of the game messages sent with this sub-command.</summary>
        protected static string[] Sent(string gameId, int sub)
        {
            lock (NativeSocket.Sent)
                return NativeSocket.Sent.Select(m => JsonDocument.Parse(m).RootElement)
                    .Where(m => m.GetProperty("cmd").GetInt32() == 113 && m.GetProperty("gameid").GetString() == gameId && m.GetProperty("subcmd").GetInt32() == sub)
                    .Select(m => m.GetProperty("body").GetProperty("privatedata").GetString().Replace('"', '\'')).ToArray();
        }

        protected static T F<T>(object o, string field) => (T)Field(o, field).GetValue(o);
        protected static void Set(object o, string field, object value) => Field(o, field).SetValue(o, value);
        static FieldInfo Field(object o, string name)
        {
            for (var t = o.GetType(); t != null; t = t.BaseType)
                if (t.GetField(name, All | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
            return null;
        }

        protected static GameObject Go(Object parent, string name, params Type[] types)
        {
            var go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(types).ToArray());
            go.transform.SetParent(parent is GameObject g ? g.transform : ((Component)parent).transform, false);
            return go;
        }

        protected static Sprite[] Sprites(string name, int n) =>
            Enumerable.Range(1, n).Select(i => { var s = Resources.Load<Sprite>(name + i); s.name = name + i; return s; }).ToArray();

        protected static T[] Many<T>(Object parent, string name, int n, Func<GameObject, T> make) =>
            Enumerable.Range(0, n).Select(i => make(Go(parent, name + i))).ToArray();

        /// <summary>An inactive row prefab with the named children (Image, Button or Text by the name's start).</summary>
        protected static GameObject Row(Component parent, params string[] children)
        {
            var row = Go(parent, "row", typeof(Button));
            foreach (var path in children.Select(c => c.Split('/')))
                Go(path.Length > 1 ? row.transform.Find(path[0]) : row.transform, path.Last(),
                    path.Last().StartsWith("image") ? typeof(Image) : path.Last().StartsWith("button") ? typeof(Button) : typeof(Text));
            row.SetActive(false);
            return row;
        }

        /// <summary>A list's content under a viewport under its scroll view.</summary>
        protected static void Scrolled(Component panel, string content, Type scroll)
        {
            var view = Go(panel, content + "Scroll", scroll);
            if (view.GetComponent<UIGame12CustomizeSlide>() is UIGame12CustomizeSlide slide) Set(slide, "m_ScrollBar", Go(view, "bar", typeof(Scrollbar)).GetComponent<Scrollbar>());
            F<GameObject>(panel, content).transform.SetParent(Go(view, "Viewport").transform, false);
        }

        /// <summary>
        /// What both dice tables' prefabs hold under the same names: the faces and art, the tips box, the spots
        /// (button with chip image, three amount texts, light with its yellow image, for each layout), the chip
        /// bar, the result dice, the payout rows and the round-detail popup; the rules page closed.
        /// </summary>
        protected static void Table(Component root, int spots, string payout)
        {
            Set(root, "m_CardTypeSpt", Sprites("face", 6));
            foreach (var art in new[] { "mArtFontBetConfirmSpt", "mArtFontChipsBugouSpt", "mArtFontPlaceBetsSpt", "mArtFontStartdealingSpt" }) Set(root, art, Sprites(art, 1)[0]);
            ((RectTransform)F<Component>(root, "mTableTipsScp").transform).sizeDelta = new Vector2(600, 100);
            var chips = F<Component>(root, "mTableChipsScp");
            Set(chips, "mChipsSprite", Sprites("chip", 6));
            Set(chips, "mErrorBetSprite", Sprites("error", 1)[0]);
            var item = F<Component>(chips, "mTableChipsItem");
            foreach (var side in new[] { "H", "V" })
            {
                var table = Go(Go(item, "Table" + side), "Spots" + side);
                table.transform.parent.SetSiblingIndex(side == "H" ? 0 : 1);
                Set(item, "m_TableButton" + side, Many(table, "spot", spots, g => { g.AddComponent<Image>(); Go(g, "chip", typeof(Image)); return g.AddComponent<Button>(); }));
                Set(item, "m_TableTextRoot" + side, Many(table, "texts", spots, g => { for (int i = 0; i < 3; i++) Go(g, "t" + i, typeof(Text)); return g; }));
                Set(item, "m_TableLightRoot" + side, Many(table, "light", spots, g => { g.AddComponent<Image>(); Go(g, "Image", typeof(Image)); return g; }));
            }
            var bar = F<Component>(root, "mTableButtonsScp");
            Set(bar, "mBetChipsButtonsK", Many(bar, "chip", 7, g => g.AddComponent<Button>()));
            Set(bar, "mBetChipsButtonsTextK", Many(bar, "chipLabel", 7, g => Go(g, "Text", typeof(Text)).GetComponent<Text>()));
            foreach (var b in bar.GetComponentsInChildren<Button>(true)) b.gameObject.AddComponent<Image>();
            var result = F<Component>(root, "mResultScp");
            foreach (var dice in new[] { "m_MidWInImg", "m_LeftWinImg" }) Set(result, dice, Many(result, "die", 3, g => g.AddComponent<Image>()));
            var pay = F<Component>(root, payout);
            foreach (var side in new[] { "H", "V" })
            {
                Scrolled(pay, "mContent" + side, typeof(ScrollRect));
                Set(pay, "mItemPrefab" + side, Row(pay, "text_periode", "text_type", "text_type/button_type", "text_type/image_underline", "text_amount", "text_final", "text_title"));
            }
            var detail = F<Component>(root, "mHistoryDetail");
            Set(detail, "m_CardTypeSpt", Sprites("face", 6));
            Many(F<Text>(detail, "mTitleText"), "die", 3, g => g.AddComponent<Image>());
            Set(detail, "mOneTiaoPrefab", Row(detail, "text_time", "text_periode", "text_odds", "text_amount", "text_bet", "image_bet_prefab", "text_winlose"));
            F<Component>(root, "m_DataRuleScp").gameObject.SetActive(false);
        }

        // ---- what the table shows
        protected static T Part<T>(Component root, params string[] path) => (T)path.Aggregate((object)root, (o, f) => F<object>(o, f));
        protected static Button Spot(Component root, int i) => Part<Button[]>(root, "mTableChipsScp", "mTableChipsItem", "m_TableButtonH")[i];
        protected static string SpotText(Component root, int i, int row) => Part<GameObject[]>(root, "mTableChipsScp", "mTableChipsItem", "m_TableTextRootH")[i].GetComponentsInChildren<Text>()[row].text;
        protected static bool SpotLit(Component root, int i) => Part<GameObject[]>(root, "mTableChipsScp", "mTableChipsItem", "m_TableLightRootH")[i].GetComponent<Image>().enabled;
        protected static string Info(Component root, string text) => Part<Text>(root, "mTextInfoScp", text).text;
        protected static string Tip(Component root) => Part<Text>(root, "mTableTipsScp", "mInfoText").text;
        protected static void Press(Component root, string button) => Part<Button>(root, "mTableButtonsScp", button).onClick.Invoke();
        protected static void Chip(Component root, int i) => Part<Button[]>(root, "mTableButtonsScp", "mBetChipsButtonsK")[i].onClick.Invoke();
        protected static string[] Names(Component[] images) => images.Select(i => ((Image)i).sprite.name).ToArray();
    }
}
