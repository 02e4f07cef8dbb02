/*
 * Drives the lottery game's lobby pages through the LotteryTest helpers. Each test opens the game
 * with one 4D room, presses a button or calls a page method, and checks the single request sent on
 * a command number. It then feeds a reply through Receive or Reply and reads the pages' private
 * fields to check what they show. The tests cover transaction history paging, the bet list,
 * winning numbers and winners, rules, mail, the transactions wait page, the settings page and the
 * live stream.
 */
using System.Linq;
using ClientProto;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class LotteryPageTests : LotteryTest
    {
        /// <summary>
        /// Builds n records whose refs run "R0" to "R(n-1)", each with one 5,000 bet, so a test can
        /// count rows and find a record by its ref text.
        /// </summary>
        static oneMoveListHistory_Lottery[] Records(int n) => Enumerable.Range(0, n).Select(i => new oneMoveListHistory_Lottery
        {
            date = 20180816, strRef = "R" + i, countryType = 1, roomType = 1,
            betDetail = new[] { new oneBetHistory_Lottery { betType = 1, betNumber = "1234", betJetton = 5000, win = 100 } },
        }).ToArray();

        /// <summary>A page of the lottery's bundle, opened as the game opens it.</summary>
        static T OpenPage<T>(string name) where T : Component => PageManager.OpenPage(name, PlayerPrefKeys.LotteryName).GetComponent<T>();

        /// <summary>
        /// Finds the button by child name under the lobby page, where Btn reads a field.
        /// </summary>
        Button LobbyButton(string name) => Lobby.transform.Find(name).GetComponent<Button>();

        [Fact]
        public void TheHistoryAsksForTheBetsAndShowsThemFivePerPage()
        {
            Open(Room4D());
            var his = OpenPage<UIGame40HisTrans>(PageManager.LotteryTransctionPrefab);
            his.RequestHistory();
            // Assert.Single also checks that exactly one request went out on 106; the history asks
            // for country 0 and the transaction list, not the bet list.
            Assert.Contains("\"countryType\":0,\"isBetList\":false", Assert.Single(Sent(106)));
            Receive(106, new SC_SUBS_QUERY_LOTTERY_HISTORY { isOK = true, betList = Records(7) });

            // obj holds the five row slots that every page reuses.
            var rows = Field<GameObject[]>(his, "obj");
            string Ref(int i) => Field<Text>(rows[i].GetComponent<UIGame40HisTransItem>(), "refText").text;
            // Seven records at five per page make two pages, so page 1 reads "1/2", row 4 holds
            // R4, and the 5,000 stake shows a group separator.
            Assert.Equal(("1/2", "R4", "5,000"), (Field<Text>(his, "txtTab").text, Ref(4), Field<Text>(rows[0].GetComponent<UIGame40HisTransItem>(), "betText").text));
            // The second press on the last page leaves it at page 2, whose two records R5 and R6
            // fill rows 0 and 1 and hide the other three.
            Press(Btn(his, "nextBtn"));
            Press(Btn(his, "nextBtn"));
            Assert.Equal(("2/2", "R5"), (Field<Text>(his, "txtTabS").text, Ref(0)));
            Assert.Equal(new[] { true, true, false, false, false }, rows.Select(r => r.activeSelf));
            // Going back to page 1 refills row 0 with R0.
            Press(Btn(his, "lastBtn"));
            Assert.Equal("R0", Ref(0));

            // A new reply with fewer records while on page 2 must drop back to "1/1" without
            // logging an exception.
            Press(Btn(his, "nextBtn"));
            his.RequestHistory();                   // asked again on page 2: fewer records come back
            Assert.DoesNotContain("Exception", LogOf(() => Receive(106, new SC_SUBS_QUERY_LOTTERY_HISTORY { isOK = true, betList = Records(2) })));
            Assert.Equal(("1/1", "R1"), (Field<Text>(his, "txtTab").text, Ref(1)));
        }

        [Fact]
        public void TheBetListAsksForTheCountrysBetsAndListsOneTitleRowPerTransaction()
        {
            Open(Room4D());
            Press(Btn(Lobby, "betList"));
            var list = Object.FindObjectOfType<UIGame40HisBetList>();
            // The bet list asks for the room's country, 1, and for the bet list itself.
            Assert.Contains("\"countryType\":1,\"isBetList\":true", Assert.Single(Sent(106)));
            // A reply flagged as not a bet list adds no rows, since only the two records of the
            // next reply are shown.
            Receive(106, new SC_SUBS_QUERY_LOTTERY_HISTORY { isOK = true, isBetList = false, betList = Records(1) });
            var records = Records(2);
            // Bet type 505 on the second record yields the single SHIO detail item checked below,
            // whose guess text is the localized dragon text.
            records[1].betDetail[0].betType = 505;
            Receive(106, new SC_SUBS_QUERY_LOTTERY_HISTORY { isOK = true, isBetList = true, countryType = 1, betList = records });

            var shown = list.GetComponentsInChildren<UIGame40HisTransItem>();
            Assert.Equal(new[] { "R0", "R1" }, shown.Select(r => Field<Text>(r, "refText").text));
            Assert.Equal("INDOLOTERE 11.30", Field<Text>(shown[0], "countryText").text);
            var shio = Assert.Single(list.GetComponentsInChildren<DetailsDataItemSHIO>());
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_DRAGON), Txt(Field<GameObject>(shio, "guessZ").transform, "Text"));

            // A failed reply clears the rows and shows its error text on the tips page or message
            // box on top.
            Receive(106, new SC_SUBS_QUERY_LOTTERY_HISTORY { isOK = false, isBetList = true, error = "Try later", betList = Records(0) });
            Assert.Empty(list.GetComponentsInChildren<UIGame40HisTransItem>());
            Assert.Equal("Try later", TopText());
        }

        [Fact]
        public void TheWinningNumbersOfTheCountryAreShownAndTheWinnersOfTheDrawListed()
        {
            Open(Room4D());
            Press(Btn(Lobby, "prizeNum"));
            var numbers = Object.FindObjectOfType<UIGame40LotteryNumber>();
            // The winning-number request on 135 carries the room's country, 1.
            Assert.Contains("\"countryType\":1", Assert.Single(Sent(135)));
            // A reply for another country comes first; the texts checked next are those of the
            // country-1 reply.
            Receive(135, new SC_WIN_NUMBER_LOTTERY { countryType = 2, periode = "K-1", winNumber = new winNumber_Lottery { number1st = "0000" } });
            Receive(135, new SC_WIN_NUMBER_LOTTERY { countryType = 1, periode = "P-99", winNumber = new winNumber_Lottery { number1st = "1234", number2st = "5678", number3st = "9012", jitu = true } });
            Assert.Equal(("INDOLOTERE 11.30", "P-99"), (Field<Text>(numbers, "countryText").text, Field<Text>(numbers, "periodeText").text));
            Assert.Equal(new[] { "1234", "5678", "9012" }, Field<Text[]>(numbers, "numberTexts").Select(t => t.text));

            Press(Btn(numbers, "dataButton"));      // the kinds of bet the draw settles
            var data = Object.FindObjectOfType<UIGame40LotteryNumberData>();
            var kinds = Field<GameObject[]>(data, "objS");
            // With jitu set, entry 2 is the only one of objS entries 1 to 3 that is shown, and it
            // carries the first-prize number.
            Assert.Equal(new[] { false, true, false }, kinds.Skip(1).Take(3).Select(k => k.activeSelf));
            Assert.Equal(("COLOK JITU", "1234"), (Field<Text>(kinds[2].GetComponent<NumberDataItem>(), "titleText").text, Field<Text>(kinds[2].GetComponent<NumberDataItem>(), "numberText").text));
            Press(Btn(data, "close"));

            Press(Btn(numbers, "winnersButton"));
            var winners = Object.FindObjectOfType<UIGame40LotteryNumberDetails>();
            // The winners request on 108 names the country and the draw on screen.
            Assert.Contains("\"countryType\":1,\"periode\":\"P-99\"", Assert.Single(Sent(108)));
            Receive(108, new SC_WIN_WINNER_LOTTERY
            {
                countryType = 1, periode = "P-99",
                detail = new[] { new oneWinnerDetail_Lottery { gameShow = "2D_FRONT", winner = "ana" }, new oneWinnerDetail_Lottery { gameShow = "2D_REAR", winner = "budi" } },
            });
            // Two winners fill the first two of five row slots; row 1's type is the localized 2D
            // rear text.
            var rows = Field<GameObject[]>(winners, "winner");
            Assert.Equal("INDOLOTERE 11.30-P-99 Winner", Field<Text>(winners, "txtTitle").text);
            Assert.Equal(new[] { "ana", "budi" }, rows.Take(2).Select(r => Txt(r.transform, "TextName")));
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetText(GameTextKey.KEY_GAMETYPE_2DREAR), Txt(rows[1].transform, "TextType"));
            Assert.Equal(new[] { true, true, false, false, false }, rows.Select(r => r.activeSelf));
            // A reply for another draw still replaces the rows, and its "4D" game type appears as
            // sent.
            Receive(108, new SC_WIN_WINNER_LOTTERY { countryType = 1, periode = "P-100", detail = new[] { new oneWinnerDetail_Lottery { gameShow = "4D", winner = "cici" } } });
            Assert.Equal("4D", Txt(rows[0].transform, "TextType"));
        }

        [Fact]
        public void TheRulesButtonOpensTheRulesPageFromTheLotterysBundleAndItsCloseButtonClosesIt()
        {
            Open(Room4D());
            Press(Btn(Lobby, "rules"));
            // The guide page from the lottery's bundle is on top until its close child is pressed.
            Assert.Equal(PageManager.LotteryGameGuidePrefab, PageManager.GetTopPageName());
            Press(PageManager.GetTopPageObject().transform.Find("close").GetComponent<Button>());
            Assert.NotEqual(PageManager.LotteryGameGuidePrefab, PageManager.GetTopPageName());
        }

        [Fact]
        public void TheMailButtonOpensTheMailboxWhichAsksForTheInbox()
        {
            LoginManager.IsVerticalMode = true;   // as LoginManager sets it
            Open(Room4D());
            Press(Btn(Lobby, "mail"));
            // The mailbox sends one request on 39 that asks for the inbox.
            Assert.Contains("\"isInBox\":true", Assert.Single(Sent(39)));
        }

        [Fact]
        public void TheTransactionsButtonAsksForThemAndTheirReplyEndsTheWait()
        {
            Open(Room4D());
            Press(Btn(Lobby, "transaction"));
            // Contains over the sent list means one request was exactly the bare command, with no
            // body.
            Assert.Contains("{\"cmd\":67}", Sent(67));
            Assert.Equal("waitTipsPage", PageManager.GetTopPageName());
            // The reply is queued on the native socket and handled by Update, which takes the wait
            // page off the top.
            NativeSocket.Receive("{\"cmd\":67,\"body\":{}}");
            NativeSocket.Update();
            Assert.NotEqual("waitTipsPage", PageManager.GetTopPageName());
        }

        [Fact]
        public void TheLobbysSettingsSwitchSoundAndMusicPickTheLanguageAndTheOrientationAndClose()
        {
            // A stored 1 means off, so the page opens with music off and sound on; each press
            // flips the stored value and the sprite.
            PlayerPrefs.SetInt(PlayerPrefKeys.SettingMusicKey, 1);
            Open(Room4D());
            var whirl = Root.GetComponent<UIWhirlSet>();
            Press(LobbyButton("settingPage"));
            var set = Object.FindObjectOfType<UISettingGame40Page>();
            Sprite open = Field<Sprite>(set, "mOpenSprite"), close = Field<Sprite>(set, "mCloseSprite");
            var group = Field<ToggleGroup>(set, "toggleG");
            Image sound = Field<Image>(set, "mSoundImage"), music = Field<Image>(set, "mMusicImage");
            Assert.True(sound.sprite == open && music.sprite == close);

            Press(Btn(set, "mSoundButton"));
            Assert.True(PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey) == 1 && sound.sprite == close);
            // Music back on plays the lottery's own loop.
            Press(Btn(set, "mMusicButton"));
            var sounds = LMMonoSingleton<SoundManager>.GetInstance();
            Assert.True(PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey) == 0 && music.sprite == open && sounds.IsMusicPlaying());
            // The first AudioSource plays the clip named by the lottery's lost-background sound
            // id.
            Assert.Equal(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds3.Lottery_LOST_BG), sounds.gameObject.GetComponents<AudioSource>()[0].clip.name);
            Press(Btn(set, "mMusicButton"));
            Assert.False(sounds.IsMusicPlaying());

            var languages = Field<UIDropDown>(set, "mSettingDropdown");
            Press(Btn(languages, "mDropDownBtn"));
            // The first list entry stores "EN" and retitles the page in that language.
            Press(languages.transform.Find("mListViewGo/0").GetComponent<Button>());
            Assert.Equal(("EN", "Settings"), (PlayerPrefs.GetString(PlayerPrefKeys.LanguageTagKey, ""), Field<Text>(set, "mTitleText").text));

            // With the second toggle on, OnClickHorizatol stores Screen 2 and the whirl set shows
            // its vertical root.
            group.transform.GetChild(1).GetComponent<Toggle>().isOn = true;
            set.OnClickHorizatol();
            Assert.Equal(2, PlayerPrefs.GetInt("Screen"));
            Assert.True(Field<GameObject>(whirl, "m_VerticalGo").activeSelf && !Field<GameObject>(whirl, "m_HorizontalGo").activeSelf);
            Press(Btn(set, "mBackButton"));
            // The page is gone only after a frame, since Unity destroys objects at the end of the
            // frame.
            Frames(1);
            Assert.Null(Object.FindObjectOfType<UISettingGame40Page>());
        }

        [Fact]
        public void TheLobbysLiveStreamPlaysTheChosenCountrysVideoAndItsButtonsStopPlayRefreshAndCloseIt()
        {
            Open(Room4D());
            var live = Root.transform.Find("LotteryPage").GetComponent<UILotteryPage>();
            var stream = Field<UILotteryLiveStream>(live, "liveStream");
            var init = live.GetComponentInChildren<UILotteryLiveInit>(true);
            // The country list with two video addresses is replied on sub 11 before the live view
            // opens.
            Reply(11, new SC_SUBS_QUERY_COUNTRYLIST
            {
                result = true,
                vidioShow = new[] { new oneVeido { countryName = "KOREA", timeVedioAddress = "rtmp://korea" }, new oneVeido { countryName = "CHINA4D", timeVedioAddress = "rtmp://china" } },
            });
            Press(LobbyButton("liveDraw"));
            Frames(1);

            var player = stream.GetComponent<UniversalMediaPlayer>();
            var image = stream.GetComponent<RawImage>();
            GameObject tips = Field<GameObject>(stream, "m_NetTipsRootGo");
            // The first country button is labelled with the first country, and the player starts
            // on its address.
            Assert.Equal(("KOREA", "rtmp://korea", true), (Txt(Btn(init, "cn1"), "Text"), player.path, player.isPlaying));
            Press(Btn(init, "cn2"));
            // Picking the second country switches the player's path and shows that button's check
            // mark.
            Assert.Equal(("rtmp://china", true), (player.path, Btn(init, "cn2").transform.Find("ImageCheck").gameObject.activeSelf));

            // The play button toggles between stopped with the image hidden and playing with it
            // shown.
            Press(Btn(stream, "m_VedioPlayButton"));
            Assert.False(player.isPlaying || image.enabled);
            Press(Btn(stream, "m_VedioPlayButton"));
            Assert.True(player.isPlaying && image.enabled);
            Frames(35);             // the "connecting" tip goes after 3 s
            Assert.False(tips.activeSelf);
            Press(Btn(stream, "m_VedioRefreshButton"));
            // Refresh keeps playing but shows the connecting tip and the wait texture again.
            Assert.True(player.isPlaying && tips.activeSelf && image.texture == Field<Texture2D>(stream, "m_WaiteTexture"));
            // Closing from the country picker hides the whole live page.
            Press(Btn(init, "close"));
            Assert.False(live.gameObject.activeSelf);
        }
    }
}
