using System.Linq;
using Game7;
using SICBOProto;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Roulette (game "7"): the table kind decides the number colours and the big/small split of its statistic page.</summary>
    public class RouletteTests : DiceTest
    {
        [Fact]
        public void TheStatisticPageColoursTheLastNumbersAndSplitsBigFromSmallByTheTableKind()
        {
            EngineLoop.Scenes.Remove("7");
            EngineLoop.AddScene("7", "Canvas/UIGame7Root", typeof(RectTransform), typeof(UIGame7Root));
            EngineLoop.AddScene("7", "Canvas/Data", typeof(UIGame7DataBase));
            foreach (var (page, type) in new[] { ("Payout", typeof(UIGame7DataPayout)), ("Statistic", typeof(UIGame7DataStatistic)), ("History", typeof(UIGame7DataHistory)), ("Limit", typeof(UIGame7DataPayout)) })
                EngineLoop.AddScene("7", "Canvas/Data/" + page, type);
            UIGame7DataStatistic stat = null;
            SceneManager.sceneLoaded += (s, m) =>
            {
                stat = Object.FindObjectOfType<UIGame7DataStatistic>();
                foreach (var grid in new[] { "mKuangkuangRoot", "mQuanQuanRoot" }) Many(F<GameObject>(stat, grid), "cell", 96, g => { g.AddComponent<Image>(); return Go(g, "n", typeof(Text)); });
                foreach (var last in new[] { "mHistoryTestsH", "mHistoryTextsV" }) Set(stat, last, Many(stat, "last", 3, g => { g.AddComponent<Image>(); return Go(g, "n", typeof(Text)).GetComponent<Text>(); }));
                foreach (var art in new[] { "mTextBgBlack", "mTextBgRed", "mTextBgBlue", "mQuanQuanRed", "mQuanQuanBlue" }) Set(stat, art, Sprites(art, 1)[0]);
            };
            SceneManager.LoadScene("7");
            Frames(1);
            var data = GameObject.Find("Data").GetComponent<UIGame7DataBase>();
            data.MyStart();
            UIGame7Root.Instance.BigballList = new BigBallList { balls = new[] { 0, 29, 30 }, evenLists = new historyBall[0], bigLists = new[] { new historyBall { ball = 20 } } };
            string[] Shown(enTableType kind)
            {
                UIGame7Root.Instance.CurTableType = kind;
                data.ShowDataPage(UIGame7DataBase.enDataPageType.Statistic, false);
                return F<Text[]>(stat, "mHistoryTestsH").Select(t => t.text + " " + t.transform.parent.GetComponent<Image>().sprite.name)
                    .Append(F<GameObject>(stat, "mQuanQuanRoot").transform.GetChild(0).GetComponent<Image>().sprite.name).ToArray();
            }

            // Of 36: 0 is the blue zero, 29 black, 30 red, and 20 is big (above 18). Of 50: 0 is black, 29 red, and 20 small (up to 24).
            Assert.Equal(new[] { "0 mTextBgBlue1", "29 mTextBgBlack1", "30 mTextBgRed1", "mQuanQuanBlue1" }, Shown(enTableType.T36));
            Assert.Equal(new[] { "0 mTextBgBlack1", "29 mTextBgRed1", "30 mTextBgRed1", "mQuanQuanRed1" }, Shown(enTableType.T50));
            UIGame7Root.Instance.BigballList.balls = new[] { 1, 2, 3, 4, 5, 6, 7 };   // more numbers than the strip holds: the newest show
            Assert.Equal(new[] { "5 mTextBgRed1", "6 mTextBgBlack1", "7 mTextBgRed1" }, Shown(enTableType.T36).Take(3));
        }
    }
}
