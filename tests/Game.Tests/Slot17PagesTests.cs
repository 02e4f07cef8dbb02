using System.Collections.Generic;
using System.Linq;
using Dragons5Proto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Five Dragons (game 17): the free game with its choose-dragon page, and the gamble, both pages from the SlotMachine bundle.</summary>
    public class Slot17PagesTests : SlotTest
    {
        static Dictionary<string, Object> BundleAssets => (Dictionary<string, Object>)typeof(u.AssetBundleManager)
            .GetField("loadedAssets", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        readonly List<string> bundled = new List<string>();

        /// <summary>A prefab that ships in a downloaded bundle, as the bundle manager holds it once loaded.</summary>
        Component Bundled(string name, string type)
        {
            EngineLoop.Prefabs["Tests/Bundle/" + name] = new[] { GameType(type) };
            var prefab = Resources.Load<GameObject>("Tests/Bundle/" + name);
            prefab.name = name;
            BundleAssets[name.ToLower()] = prefab;
            bundled.Add(name.ToLower());
            return Part(prefab, GameType(type).Name);
        }

        public override void Dispose()
        {
            foreach (var name in bundled) BundleAssets.Remove(name);
            base.Dispose();
        }

        static TableInfo Table() => new TableInfo { gameUniqueId = 55, logicSeq = 3, roomType = 1, lineCnt = 9, betCnt = 10, betArry = new[] { 10, 20, 50 },
            gameStatus = (DragonGameStatus)2, playerState = 1, bOpenGamble = true };

        /// <summary>The scene holds the base and free game screens in a panel of their own, which the root shows and hides with them.</summary>
        void Enter17() => Enter("17", "Evrolia.UIGame17Root", Table(), dress: root =>
        {
            var screens = new GameObject("Screens").transform;
            screens.SetParent(root.transform, false);
            foreach (var name in new[] { "m_MainGameRoot", "m_MainGameRootV", "m_FreeGameRoot", "m_FreeGameRootV" }) root.transform.Find(name).SetParent(screens, false);
        });

        static Transform PageChild(string name) => PageManager.GetTopPage().transform.Find(name);
        static Button PageButton(string name) => PageChild(name).GetComponent<Button>();

        [Fact]
        public void ASpinThatWinsTheFreeGameOpensTheDragonPageAndTheChosenDragonStartsTheFreeSpins()
        {
            var page = Bundled("UIGame17ChoiceDragonPage", "Evrolia.UIGame17ChoiceDragonPage");
            var dragons = new[] { "W1", "W2", "W3" }.Select(n =>
            {
                var item = new GameObject(n, typeof(RectTransform), GameType("Evrolia.ViewForDragonsItem"));
                item.transform.SetParent(page.transform, false);
                return Part(item, "ViewForDragonsItem");
            }).ToArray();
            var items = System.Array.CreateInstance(GameType("Evrolia.ViewForDragonsItem"), 3);
            for (int i = 0; i < 3; i++) items.SetValue(dragons[i], i);
            page.GetType().GetField("m_DragonItems", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(page, items);
            Enter17();

            Press(Find("m_SpinButton"));
            Server("17", 1, new SC_SUBS_GAME_START { iLineBolck = new[] { new SymbolList { row = 0, Symbol = new[] { "A", "B", "A", "A", "B" } } },
                winPayLineInfo = new PayLineData[0], bHaveSmallGame = true, iBet = 10, iLineCnt = 9, curJetton = 4991, periode = 77, logicSeq = 4 }, frames: 60);
            Assert.Equal("UIGame17ChoiceDragonPage", TopPage());

            Click(PageChild("W2").gameObject);
            Click(PageChild("W3").gameObject);   // one choice per turn
            Assert.Contains("{\\\"SelectWildName\\\":\\\"W2\\\"}", Assert.Single(SentSub(6)));

            Server("17", 6, new SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON { SelectWildName = "W2", curFreeTimes = 0, curTotalFreeTimes = 8, logicSeq = 5 }, frames: 10);
            Assert.Empty(SentSub(2));
            Frames(10);   // the chosen dragon is shown a moment, then the free game begins
            Assert.NotEqual("UIGame17ChoiceDragonPage", TopPage());
            Assert.True(Find("Screens/m_FreeGameRoot").activeSelf);
            Assert.False(Find("Screens/m_MainGameRoot").activeSelf);
            Assert.Single(SentSub(2));
        }

        static void Click(GameObject item)
        {
            var ev = new PointerEventData(null) { pointerPress = item };
            foreach (var h in item.GetComponents<IPointerClickHandler>()) h.OnPointerClick(ev);
        }

        [Fact]
        public void TheGambleButtonOpensTheGambleAGuessTurnsACardAndCollectingEndsIt()
        {
            var gamble = Bundled("UIGame17GamblePage", "Evrolia.UIGame17Gamble");
            Array<Sprite>(gamble, "m_CardSprites", 13);
            Enter17();

            Click("m_GameButtonScp/m_GambleButton");
            Assert.Single(SentSub(12));
            Server("17", 12, new SC_SUBS_GAMBLE_SELECT_START { GambleAmount = 300, cardHistory = new int[0], logicSeq = 4 }, frames: 10);
            Assert.Equal("UIGame17GamblePage", TopPage());
            Assert.Equal(("300", "600", "1,200"), (PageChild("m_WinValueText").GetComponent<Text>().text,
                PageChild("m_DoubleWinValueText").GetComponent<Text>().text, PageChild("m_QuadrupleWinValueText").GetComponent<Text>().text));
            Assert.Equal("4,700", Chips);

            var red = PageButton("m_RedButton");
            red.onClick.Invoke();
            Assert.Contains("{\\\"selectNextCardSuit\\\":4}", Assert.Single(SentSub(13)));
            Assert.False(red.interactable, "one guess at a time");

            Server("17", 13, new SC_SUBS_GAMBLE_SELECT { cardHistory = new[] { 5 }, selectNextCardSuit = 4, cardValue = 5, GambleAmount = 600, logicSeq = 5 });
            Assert.Equal("m_CardSprites4", PageChild("m_CardImage").GetComponent<Image>().sprite.name);
            Assert.Equal("600", PageChild("m_WinValueText").GetComponent<Text>().text);
            Assert.True(red.interactable);

            PageButton("m_CollectButton").onClick.Invoke();
            Assert.Single(SentSub(14));
            Server("17", 14, new SC_SUBS_GAMBLE_SELECT(), frames: 10);
            Assert.NotEqual("UIGame17GamblePage", TopPage());
            Assert.True(Find("Screens/m_MainGameRoot").activeSelf);
            Assert.Equal("5,300", Chips);   // the 600 collected stays
        }
    }
}
