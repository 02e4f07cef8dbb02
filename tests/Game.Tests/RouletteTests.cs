using System.Linq;
using Game7;
using SICBOProto;
using UnityEngine;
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
            Enter("7", "{}");
            var data = GameObject.Find("Data").GetComponent<UIGame7DataBase>();
            var stat = data.GetComponentInChildren<UIGame7DataStatistic>();
            data.MyStart();
            UIGame7Root.Instance.BigballList = new BigBallList { balls = new[] { 0, 29, 30 }, evenLists = new historyBall[0], bigLists = new[] { new historyBall { ball = 20 } } };
            string[] Shown(enTableType kind)
            {
                UIGame7Root.Instance.CurTableType = kind;
                data.ShowDataPage(UIGame7DataBase.enDataPageType.Statistic, false);
                return Field<Text[]>(stat, "mHistoryTestsH").Select(t => t.text + " " + t.transform.parent.GetComponent<Image>().sprite.name)
                    .Append(Field<GameObject>(stat, "mQuanQuanRoot").transform.GetChild(0).GetComponent<Image>().sprite.name).ToArray();
            }

            // Of 36: 0 is the blue zero, 29 black, 30 red, and 20 is big (above 18). Of 50: 0 is black, 29 red, and 20 small (up to 24).
            Assert.Equal(new[] { "0 TextBgBlue", "29 TextBgBlack", "30 TextBgRed", "QuanQuanBlue" }, Shown(enTableType.T36));
            Assert.Equal(new[] { "0 TextBgBlack", "29 TextBgRed", "30 TextBgRed", "QuanQuanRed" }, Shown(enTableType.T50));
            UIGame7Root.Instance.BigballList.balls = new[] { 1, 2, 3, 4, 5, 6, 7 };   // more numbers than the strip holds: the newest show
            Assert.Equal(new[] { "5 TextBgRed", "6 TextBgBlack", "7 TextBgRed" }, Shown(enTableType.T36).Take(3));
        }
    }
}
