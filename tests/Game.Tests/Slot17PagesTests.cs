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
        static TableInfo Table() => new TableInfo { gameUniqueId = 55, logicSeq = 3, roomType = 1, lineCnt = 9, betCnt = 10, betArry = new[] { 10, 20, 50 },
            gameStatus = (DragonGameStatus)2, playerState = 1, bOpenGamble = true };

        void Enter17() => Enter("17", Table());

        static Transform PageChild(string name) => PageManager.GetTopPage().transform.Find(name);
        static Button PageButton(string name) => PageChild(name).GetComponent<Button>();

        [Fact]
        public void ASpinThatWinsTheFreeGameOpensTheDragonPageAndTheChosenDragonStartsTheFreeSpins()
        {
            Enter17();

            Press(Find("m_SpinButton"));
            Server("17", 1, new SC_SUBS_GAME_START { iLineBolck = new[] { new SymbolList { row = 0, Symbol = new[] { "A", "B", "A", "A", "B" } } },
                winPayLineInfo = new PayLineData[0], bHaveSmallGame = true, iBet = 10, iLineCnt = 9, curJetton = 4991, periode = 77, logicSeq = 4 }, frames: 60);
            Assert.Equal("UIGame17ChoiceDragonPage", TopPage());

            Click(PageChild("W2").gameObject);
            Click(PageChild("W3").gameObject);   // one choice per turn
            Assert.Equal("{\"SelectWildName\":\"W2\"}", Assert.Single(SentGame("17", 6)));

            Server("17", 6, new SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON { SelectWildName = "W2", curFreeTimes = 0, curTotalFreeTimes = 8, logicSeq = 5 }, frames: 10);
            Assert.Empty(SentGame("17", 2));
            Frames(10);   // the chosen dragon is shown a moment, then the free game begins
            Assert.NotEqual("UIGame17ChoiceDragonPage", TopPage());
            Assert.True(Find("Screens/m_FreeGameRoot").activeSelf);
            Assert.False(Find("Screens/m_MainGameRoot").activeSelf);
            Assert.Single(SentGame("17", 2));
        }

        static void Click(GameObject item)
        {
            var ev = new PointerEventData(null) { pointerPress = item };
            foreach (var h in item.GetComponents<IPointerClickHandler>()) h.OnPointerClick(ev);
        }

        [Fact]
        public void TheGambleButtonOpensTheGambleAGuessTurnsACardAndCollectingEndsIt()
        {
            Enter17();
            Press(Find("m_SpinButton"));   // the gamble is offered after a win
            Server("17", 1, new SC_SUBS_GAME_START { iLineBolck = new[] { new SymbolList { row = 0, Symbol = new[] { "A", "B", "A", "A", "B" } } },
                winPayLineInfo = new[] { new PayLineData { iLineNum = 3, WinSymbol = "A", winScore = 2, SelectMultiplier = 1 } },
                iTotalWinScore = 300, iBet = 10, iLineCnt = 9, curJetton = 5000, periode = 77, logicSeq = 4, bOpenGamble = true }, frames: 40);

            Click("m_GameButtonScp/m_GambleButton");
            Assert.Single(SentGame("17", 12));
            Server("17", 12, new SC_SUBS_GAMBLE_SELECT_START { GambleAmount = 300, cardHistory = new int[0], logicSeq = 5 }, frames: 10);
            Assert.Equal("UIGame17GamblePage", TopPage());
            Assert.Equal(("300", "600", "1,200"), (PageChild("m_WinValueText").GetComponent<Text>().text,
                PageChild("m_DoubleWinValueText").GetComponent<Text>().text, PageChild("m_QuadrupleWinValueText").GetComponent<Text>().text));
            Assert.Equal("4,700", Chips);

            var red = PageButton("m_RedButton");
            Press(red);
            Assert.Equal("{\"selectNextCardSuit\":4}", Assert.Single(SentGame("17", 13)));
            Assert.False(red.interactable, "one guess at a time");

            Server("17", 13, new SC_SUBS_GAMBLE_SELECT { cardHistory = new[] { 5 }, selectNextCardSuit = 4, cardValue = 5, GambleAmount = 600, logicSeq = 6 });
            Assert.Equal("m_CardSprites4", PageChild("m_CardImage").GetComponent<Image>().sprite.name);
            Assert.Equal("600", PageChild("m_WinValueText").GetComponent<Text>().text);
            Assert.True(red.interactable);

            Press(PageButton("m_CollectButton"));
            Assert.Single(SentGame("17", 14));
            Server("17", 14, new SC_SUBS_GAMBLE_SELECT(), frames: 10);
            Assert.NotEqual("UIGame17GamblePage", TopPage());
            Assert.True(Find("Screens/m_MainGameRoot").activeSelf);
            Assert.Equal("5,300", Chips);   // the 600 collected stays
        }
    }
}
