using System.Linq;
using ClientProto;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The lottery's pages beside the games: the transaction history and the bet list, the winning
    /// numbers and the winners, the settings and the live stream.
    /// </summary>
    public class LotteryPageTests : LotteryTest
    {
        static oneMoveListHistory_Lottery Record(int i) => new oneMoveListHistory_Lottery
        {
            date = 20180816, strRef = "R" + i, countryType = 1, roomType = 1,
            betDetail = new[] { new oneBetHistory_Lottery { betType = 1, betNumber = "1234", betJetton = 5000, win = 100 } },
        };

        static GameObject[] Rows(Transform parent, string name) =>
            Many(5, i => Part<UIGame40HisTransItem>(parent, name + i).gameObject);

        [Fact]
        public void TheHistoryAsksForTheBetsAndShowsThemFivePerPage()
        {
            var his = Part<UIGame40HisTrans>(null, "LotteryTransction");
            his.gameObject.SetActive(false);
            Set(his, "obj", Rows(his.transform, "Row"));
            Set(his, "objS", Rows(his.transform, "RowS"));
            his.gameObject.SetActive(true);

            his.RequestHistory();
            Assert.Contains("\"countryType\":0,\"isBetList\":false", Assert.Single(SentCmd(106)));
            Receive(106, new SC_SUBS_QUERY_LOTTERY_HISTORY { isOK = true, betList = Many(7, Record) });

            var rows = Get<GameObject[]>(his, "obj");
            string Ref(int i) => Get<Text>(rows[i].GetComponent<UIGame40HisTransItem>(), "refText").text;
            Assert.Equal(("1/2", "R4", "5,000"), (Get<Text>(his, "txtTab").text, Ref(4), Get<Text>(rows[0].GetComponent<UIGame40HisTransItem>(), "betText").text));
            Click(Btn(his, "nextBtn"));
            Click(Btn(his, "nextBtn"));
            Assert.Equal(("2/2", "R5"), (Get<Text>(his, "txtTabS").text, Ref(0)));
            Assert.Equal(new[] { true, true, false, false, false }, rows.Select(r => r.activeSelf));
            Click(Btn(his, "lastBtn"));
            Assert.Equal("R0", Ref(0));
        }

        [Fact]
        public void TheBetListAsksForTheCountrysBetsAndListsOneTitleRowPerTransaction()
        {
            var list = Part<UIGame40HisBetList>(null, "LotteryBetList");
            var title = Part<UIGame40HisTransItem>(list.transform, "Title");
            title.gameObject.SetActive(false);
            Set(list, "titleItem", title.gameObject);

            list.initBetInfo(3, true);
            Assert.Contains("\"countryType\":3,\"isBetList\":true", Assert.Single(SentCmd(106)));
            Receive(106, new SC_SUBS_QUERY_LOTTERY_HISTORY { isOK = true, isBetList = false, betList = Many(1, Record) });
            Receive(106, new SC_SUBS_QUERY_LOTTERY_HISTORY { isOK = true, isBetList = true, countryType = 3, betList = Many(2, Record) });

            var shown = list.GetComponentsInChildren<UIGame40HisTransItem>();
            Assert.Equal(new[] { "R0", "R1" }, shown.Select(r => Get<Text>(r, "refText").text));
            Assert.Equal("INDOLOTERE 11.30", Get<Text>(shown[0], "countryText").text);

            Receive(106, new SC_SUBS_QUERY_LOTTERY_HISTORY { isOK = false, isBetList = true, error = "Try later", betList = Many(0, Record) });
            Assert.Empty(list.GetComponentsInChildren<UIGame40HisTransItem>());
            Assert.Equal("Try later", TopText());
        }

        [Fact]
        public void TheWinningNumbersOfTheCountryAreShownAndTheWinnersOfTheDrawListed()
        {
            var numbers = Part<UIGame40LotteryNumber>(null, "LotteryNumbar");
            Set(numbers, "numberTexts", Many(3, i => Part<Text>(numbers.transform, "Number" + i)));
            numbers.initLotteryInfo(1, true);
            Assert.Contains("\"countryType\":1", Assert.Single(SentCmd(135)));
            Receive(135, new SC_WIN_NUMBER_LOTTERY { countryType = 2, periode = "K-1", winNumber = new winNumber_Lottery { number1st = "0000" } });
            Receive(135, new SC_WIN_NUMBER_LOTTERY { countryType = 1, periode = "P-99", winNumber = new winNumber_Lottery { number1st = "1234", number2st = "5678", number3st = "9012" } });
            Assert.Equal(("INDOLOTERE 11.30", "P-99"), (Get<Text>(numbers, "countryText").text, Get<Text>(numbers, "periodeText").text));
            Assert.Equal(new[] { "1234", "5678", "9012" }, Get<Text[]>(numbers, "numberTexts").Select(t => t.text));

            var winners = Part<UIGame40LotteryNumberDetails>(null, "LotteryNumbarDetails");
            foreach (var field in new[] { "winner", "winnerS" })
                Set(winners, field, Many(5, i => Kids(Part<Image>(winners.transform, field + i), "TextName", "TextType").gameObject));
            winners.RequestWinnerList("P-99", 1);
            Assert.Contains("\"countryType\":1,\"periode\":\"P-99\"", Assert.Single(SentCmd(108)));
            Receive(108, new SC_WIN_WINNER_LOTTERY
            {
                countryType = 1, periode = "P-99",
                detail = new[] { new oneWinnerDetail_Lottery { gameShow = "2D_FRONT", winner = "ana" }, new oneWinnerDetail_Lottery { gameShow = "2D_REAR", winner = "budi" } },
            });
            var rows = Get<GameObject[]>(winners, "winner");
            Assert.Equal("INDOLOTERE 11.30-P-99 Winner", Get<Text>(winners, "txtTitle").text);
            Assert.Equal(new[] { "ana", "budi" }, rows.Take(2).Select(r => Txt(r.transform, "TextName")));
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DREAR), Txt(rows[1].transform, "TextType"));
            Assert.Equal(new[] { true, true, false, false, false }, rows.Select(r => r.activeSelf));
            Receive(108, new SC_WIN_WINNER_LOTTERY { countryType = 1, periode = "P-100", detail = new[] { new oneWinnerDetail_Lottery { gameShow = "4D", winner = "cici" } } });
            Assert.Equal("4D", Txt(rows[0].transform, "TextType"));
        }

        [Fact]
        public void TheMailButtonOpensTheMailboxWhichAsksForTheInbox()
        {
            LoginManager.IsVerticalMode = true;   // as LoginManager sets it
            EngineLoop.Prefabs[PageManager.MailPagePath()] = new[] { typeof(UIMailPageForVertical) };
            Build();
            Open(Room4D());
            Click(Btn(Lobby, "mail"));
            Assert.Contains("\"isInBox\":true", Assert.Single(SentCmd(39)));
        }

        [Fact]
        public void TheTransactionsButtonAsksForThemAndTheirReplyEndsTheWait()
        {
            EngineLoop.Prefabs[PageManager.WaitTipsPagePrefab] = new System.Type[0];
            EngineLoop.Prefabs[PageManager.BankRecordPagePath()] = new[] { typeof(UIBankRecordPage) };
            Build();
            Open(Room4D());
            Click(Btn(Lobby, "transaction"));
            lock (NativeSocket.Sent) Assert.Contains("{\"cmd\":67}", NativeSocket.Sent);
            Assert.Equal("waitTipsPage", PageManager.GetTopPageName());
            NativeSocket.Receive("{\"cmd\":67,\"body\":{}}");
            NativeSocket.Update();
            Assert.NotEqual("waitTipsPage", PageManager.GetTopPageName());
        }

        [Fact]
        public void TheSettingsSwitchSoundAndMusicPickTheLanguageAndTheOrientation()
        {
            PlayerPrefs.SetInt(PlayerPrefKeys.SettingMusicKey, 1);
            var whirl = Part<UIWhirlSet>(null, "Lottery");
            var set = Part<UISettingGame40Page>(null, "SettingGame40Page");
            set.gameObject.SetActive(false);
            Sprite open = Resources.Load<Sprite>("open"), close = Resources.Load<Sprite>("close");
            Set(set, "mOpenSprite", open);
            Set(set, "mCloseSprite", close);
            var group = Get<ToggleGroup>(set, "toggleG");
            foreach (var name in new[] { "Horizontal", "Vertical" }) Part<Toggle>(group.transform, name).group = group;
            set.gameObject.SetActive(true);
            set.InitSettingView();
            Image sound = Get<Image>(set, "mSoundImage"), music = Get<Image>(set, "mMusicImage");
            Assert.True(sound.sprite == open && music.sprite == close);

            Click(Btn(set, "mSoundButton"));
            Assert.True(PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey) == 1 && sound.sprite == close);
            // Music back on plays the lottery's own loop.
            Click(Btn(set, "mMusicButton"));
            var sounds = LMMonoSingleton<SoundManager>.GetInstance();
            Assert.True(PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey) == 0 && music.sprite == open && sounds.IsMusicPlaying());
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_LOST_BG), sounds.gameObject.GetComponents<AudioSource>()[0].clip.name);
            Click(Btn(set, "mMusicButton"));
            Assert.False(sounds.IsMusicPlaying());

            Get<UIDropDown>(set, "mSettingDropdown").onItemEvent(0);
            Assert.Equal(("EN", "Settings"), (PlayerPrefs.GetString(PlayerPrefKeys.LanguageTagKey, ""), Get<Text>(set, "mTitleText").text));

            group.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
            set.OnClickHorizatol();
            Assert.Equal(2, PlayerPrefs.GetInt("Screen"));
            Assert.True(Get<GameObject>(whirl, "m_VerticalGo").activeSelf && !Get<GameObject>(whirl, "m_HorizontalGo").activeSelf);
        }

        [Fact]
        public void TheLiveStreamPlaysTheChosenCountrysVideoAndItsButtonsStopPlayAndRefreshIt()
        {
            Build();
            var live = Part<UILotteryPage>(Root.transform, "LotteryPage");
            live.gameObject.SetActive(false);
            var stream = Get<UILotteryLiveStream>(live, "liveStream");
            stream.gameObject.AddComponent<RawImage>();
            Set(stream, "m_WaiteTexture", new Texture2D(2, 2));
            var init = Part<UILotteryLiveInit>(live.transform, "Init");
            Set(init, "lp", live);
            foreach (var name in new[] { "cn1", "cn2" }) Kids(Btn(init, name), "ImageCheck", "Text");
            Open(Room4D());
            Reply(11, new SC_SUBS_QUERY_COUNTRYLIST
            {
                result = true,
                vidioShow = new[] { new oneVeido { countryName = "KOREA", timeVedioAddress = "rtmp://korea" }, new oneVeido { countryName = "CHINA4D", timeVedioAddress = "rtmp://china" } },
            });
            live.gameObject.SetActive(true);
            Frames(1);

            var player = stream.GetComponent<UniversalMediaPlayer>();
            var image = stream.GetComponent<RawImage>();
            GameObject tips = Get<GameObject>(stream, "m_NetTipsRootGo");
            Assert.Equal(("KOREA", "rtmp://korea", true), (Txt(Btn(init, "cn1"), "Text"), player.path, player.isPlaying));
            Click(Btn(init, "cn2"));
            Assert.Equal(("rtmp://china", true), (player.path, Btn(init, "cn2").transform.Find("ImageCheck").gameObject.activeSelf));

            Click(Btn(stream, "m_VedioPlayButton"));
            Assert.False(player.isPlaying || image.enabled);
            Click(Btn(stream, "m_VedioPlayButton"));
            Assert.True(player.isPlaying && image.enabled);
            Frames(35);             // the "connecting" tip goes after 3 s
            Assert.False(tips.activeSelf);
            Click(Btn(stream, "m_VedioRefreshButton"));
            Assert.True(player.isPlaying && tips.activeSelf && image.texture == Get<Texture2D>(stream, "m_WaiteTexture"));
        }
    }
}
