using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
namespace Game.Tests
{
    /// <summary>The lobby's account pages: mailbox, profile, settings and the player header.</summary>
    public class LobbyAccountPageTests : LobbyUITest
    {
        static string TextOn(string page, string part) => Find<Text>(GameObject.Find(page), part).text;
        UIMailPage OpenMailbox()
        {
            GameObject row = Part<UIMailPageItem>(null, "MailItem").gameObject;
            return Open(PageManager.MailPagePath(), typeof(UIMailPage), p => Set(p.GetComponent<UIMailPage>(), "mMailItemPrefab", row)).GetComponent<UIMailPage>();
        }

        [Fact]
        public void TheMailboxListsTheMailThenReadsAndDeletesOne()
        {
            UIMailPage page = OpenMailbox();
            page.RefreshTabs();
            Assert.Contains("\"isInBox\":true", Sent(39).Single());
            Receive("{'cmd':39,'body':{'isInBox':true,'mailList':[{'mailid':'m1','title':'Hello','date':'01-02','information':'Welcome','isReaded':false}," +
                    "{'mailid':'m2','title':'Bonus','date':'01-03','information':'Gift','isReaded':true}]}}");
            Transform list = page.transform.Find("mRootObject");
            UIMailPageItem[] rows = list.GetComponentsInChildren<UIMailPageItem>();
            Assert.Equal(new[] { "Hello", "Bonus" }, rows.Select(r => Find<Text>(r, "mContentDesText").text));
            Assert.Equal(new[] { true, false }, rows.Select(r => Active(r, "mRedImage")));
            Tap(Find<Button>(rows[0], "mButton"));
            Assert.Equal("Welcome", Find<Text>(page, "mReadPageContent").text);
            Assert.Contains("\"mailId\":\"m1\",\"isRead\":true", Sent(40).Single());
            Receive("{'cmd':40,'body':{'result':true,'isRead':true,'mailId':'m1'}}");
            Assert.False(Active(rows[0], "mRedImage"));
            Tap(Find<Button>(page, "mReadPageDeleteBtn"));
            Assert.Contains("\"mailId\":\"m1\",\"isRead\":false", Sent(40).Last());
            Receive("{'cmd':40,'body':{'result':true,'isRead':false,'mailId':'m1'}}");
            Assert.Equal(Loc(LocKeys.KEY_BANK_READ_DELETE_OK), TextOn("TipsPage", "mTipsText"));
            Frames(1);
            Assert.Equal(new[] { "Bonus" }, list.GetComponentsInChildren<UIMailPageItem>().Select(r => Find<Text>(r, "mContentDesText").text));
        }

        [Fact]
        public void AMailIsWrittenAndSentAndARefusedOneKeepsWhatWasTyped()
        {
            UIMailPage page = OpenMailbox();
            Tap(Find<Button>(page, "mSendButton"));
            GameObject write = PageManager.GetTopPage();
            Find<InputField>(write, "mTitleInputField").text = "Bonus";
            Find<InputField>(write, "mContentInputField").text = "Where is it?";
            Tap(Find<Button>(write, "mSendButton"));
            Assert.Contains("\"title\":\"Bonus\",\"message\":\"Where is it?\"", Sent(42).Single());
            Receive("{'cmd':42,'body':{'result':false,'errmsg':'Mailbox full'}}");
            Assert.Equal("Mailbox full", TextOn("MessageBoxPage", "mMessageText"));
            Frames(1);
            Assert.True(write != null && Find<InputField>(write, "mTitleInputField").text == "Bonus");
            Receive("{'cmd':42,'body':{'result':true}}");
            Assert.Equal(Loc(LocKeys.KEY_BANK_SEND_MAIL_OK), TextOn("TipsPage", "mTipsText"));
            Frames(1);
            Assert.True(write == null && page != null, "the compose page closes, the mailbox stays");
            Assert.Single(Sent(39));
        }

        UIProfilePage OpenProfile(int avatars)
        {
            PageManager.HeadAtlas = new UnityEngine.U2D.SpriteAtlas();
            typeof(UnityEngine.U2D.SpriteAtlas).GetProperty("spriteCount").SetValue(PageManager.HeadAtlas, avatars);
            GameObject cell = Part<UIProfilePageItem>(null, "HeadItem").gameObject;
            // Opened as UIPlayerInfo's head button opens it.
            var page = Open(PageManager.ProfilePageAltPath(), typeof(UIProfilePage), p => Set(p.GetComponent<UIProfilePage>(), "mHeadItemPrefab", cell)).GetComponent<UIProfilePage>();
            page.ShowProfile();
            return page;
        }

        [Fact]
        public void TheProfileChangesTheAvatarTheNicknameAndThePassword()
        {
            UIProfilePage page = OpenProfile(3);
            UIProfilePageItem[] cells = page.transform.Find("mRootObject").GetComponentsInChildren<UIProfilePageItem>();
            Assert.Equal(new[] { false, true, false }, cells.Select(c => Active(c, "mMarkImage")));
            Tap(Find<Button>(cells[2], "mHeadItemButton"));
            Assert.Equal(new[] { false, false, true }, cells.Select(c => Active(c, "mMarkImage")));
            Assert.Contains("\"headicon\":\"2\"", Sent(35).Single());
            InputField name = Find<InputField>(page, "mNameInputField");
            Assert.Equal("player", name.text);
            Tap(Find<Button>(page, "mEditButton"));
            Assert.False(name.readOnly);
            name.text = "neo";
            name.onEndEdit.Invoke("neo");
            Assert.True(name.readOnly);
            Assert.Contains("\"nickName\":\"neo\"", Sent(37).Single());
            Find<InputField>(page, "mOldPasswordInputField").text = "old1";
            Find<InputField>(page, "mNewPasswordInputField").text = Find<InputField>(page, "mConfirmPasswordInputField").text = "new2";
            Tap(Find<Button>(page, "mSubmitButton"));
            Assert.Contains("\"oldpasswd\":\"old1\",\"newpasswd\":\"new2\"", Sent(36).Single());
        }

        [Fact]
        public void TheProfileClosedByTheAcceptedPasswordNoLongerHearsTheAccountChanges()
        {
            UIProfilePage page = OpenProfile(0);
            Find<InputField>(page, "mOldPasswordInputField").text = "old1";
            Find<InputField>(page, "mNewPasswordInputField").text = Find<InputField>(page, "mConfirmPasswordInputField").text = "new2";
            Tap(Find<Button>(page, "mSubmitButton"));
            Receive("{'cmd':36,'body':{'result':true}}");
            Frames(1);
            Assert.True(page == null);
            var log = new StringWriter();
            TextWriter console = Console.Out;
            Debug.Quiet = false;
            Console.SetOut(log);
            try { Receive("{'cmd':37,'body':{'result':true,'nickName':'neo'}}"); }
            finally { Console.SetOut(console); Debug.Quiet = true; }
            Assert.DoesNotContain("Exception", log.ToString());
        }

        [Theory]
        [InlineData("", "new2", "new2", LocKeys.KEY_PROFILE_CHECK_OLDPASS)]
        [InlineData("old1", "", "new2", LocKeys.KEY_PROFILE_CHECK_NEWPASS)]
        [InlineData("old1", "new2", "", LocKeys.KEY_PROFILE_CHECK_CONFIRMPASS)]
        [InlineData("old1", "new2", "new3", LocKeys.KEY_PROFILE_CHECK_OLD_AND_NEW)]
        public void ARefusedPasswordChangeSaysWhatIsWrongAndSendsNothing(string old, string typed, string confirm, LocKeys tip)
        {
            UIProfilePage page = OpenProfile(0);
            Find<InputField>(page, "mOldPasswordInputField").text = old;
            Find<InputField>(page, "mNewPasswordInputField").text = typed;
            Find<InputField>(page, "mConfirmPasswordInputField").text = confirm;
            Tap(Find<Button>(page, "mSubmitButton"));
            Assert.Equal(Loc(tip), TextOn("TipsPage", "mTipsText"));
            Assert.Empty(Sent(36));
        }

        UISettingPage OpenSettings()
        {
            var page = Open(PageManager.SettingPageAltPath(), typeof(UISettingPage), p =>
            {
                Set(p.GetComponent<UISettingPage>(), "mOpenSprite", new Sprite { name = "on" });
                Set(p.GetComponent<UISettingPage>(), "mCloseSprite", new Sprite { name = "off" });
                Button row = Part<Button>(null, "Item");
                Part<Image>(row.gameObject, "Item_Checkmark");
                Part<Text>(row.gameObject, "Item_Text");
                Set(Find<UIDropDown>(p, "mSettingDropdown"), "mItemPrefab", row.gameObject);
                p.transform.Find("mSettingDropdown/mListViewGo").gameObject.SetActive(false);
            }).GetComponent<UISettingPage>();
            page.RefreshSettingView();
            return page;
        }

        [Fact]
        public void TheSettingsSwitchSoundAndMusicOffAndOn()
        {
            UISettingPage page = OpenSettings();
            Image sound = Find<Image>(page, "mSoundImage"), music = Find<Image>(page, "mMusicImage");
            Assert.Equal(new[] { "on", "on" }, new[] { sound.sprite.name, music.sprite.name });
            Tap(Find<Button>(page, "mSoundButton"));
            Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey));
            Assert.Equal("off", sound.sprite.name);
            Tap(Find<Button>(page, "mMusicButton"));
            Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey));
            Assert.Equal("off", music.sprite.name);
            Assert.False(SoundManager.GetInstance().IsMusicPlaying());
            Tap(Find<Button>(page, "mMusicButton"));
            Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey));
            Assert.Equal("on", music.sprite.name);
            Assert.True(SoundManager.GetInstance().IsMusicPlaying(), "music turned on plays the lobby track");
        }

        [Fact]
        public void AChosenLanguageIsSavedReadBackAndSentToTheServer()
        {
            Application.systemLanguage = SystemLanguage.Thai;
            try
            {
                UISettingPage page = OpenSettings();
                UIDropDown dropdown = Find<UIDropDown>(page, "mSettingDropdown");
                Tap(Find<Button>(dropdown, "mDropDownBtn"));
                Tap(Find<Button>(dropdown, "mListViewGo/0"));
                Assert.Equal("EN", UIDropDown.LoadLanguageCode());
                Assert.Contains("\"language\":" + (int)eConfigLanguage.enLanguage_EN, Sent(102).Single());
                Assert.Equal(Loc(LocKeys.KEY_SETTING_TITLE), Find<Text>(page, "mTitleText").text);
            }
            finally { Application.systemLanguage = SystemLanguage.English; }
        }

        [Fact]
        public void LoggingOutAsksFirstThenLeavesForTheLoginScreen()
        {
            UISettingPage page = OpenSettings();
            Tap(Find<Button>(page, "mLogoutButton"));
            Tap(Find<Button>(PageManager.GetTopPage(), "mCancelButton"));
            Assert.Empty(Sent(82));
            Assert.Equal("SettingPage", PageManager.GetTopPageName());
            Tap(Find<Button>(page, "mLogoutButton"));
            Tap(Find<Button>(PageManager.GetTopPage(), "mOkButton"));
            Assert.Single(Sent(82));
            Assert.Equal("CStateLogin", GetStatic<string>(typeof(StateManager), "pendingStateName"));
        }

        [Fact]
        public void TheHeaderShowsTheAccountAndFollowsItsChanges()
        {
            Prefab(PageManager.ProfilePageAltPath(), typeof(UIProfilePage));
            GameObject header = Object.Instantiate(Prefab("Test/PlayerInfo", typeof(UIPlayerInfo)));
            Frames(1);
            Assert.Equal("player", Find<Text>(header, "mNameText").text);
            Assert.Equal("500,000", Find<Text>(header, "mChipsText").text);
            Assert.Equal("actor_head_1", Find<Image>(header, "mHeadImage").sprite.name);
            Receive("{'cmd':81,'body':{'balance':750000}}");
            Receive("{'cmd':37,'body':{'result':true,'nickName':'neo'}}");
            Receive("{'cmd':35,'body':{'headicon':'4'}}");
            Assert.Equal("750,000", Find<Text>(header, "mChipsText").text);
            Assert.Equal("neo", Find<Text>(header, "mNameText").text);
            Assert.Equal("actor_head_4", Find<Image>(header, "mHeadImage").sprite.name);
            Tap(Find<Button>(header, "mHeadButton"));
            Assert.Equal("neo", Find<InputField>(PageManager.GetTopPage(), "mNameInputField").text);
        }
    }

    /// <summary>The lobby's game pages and banners: room hall, table pickers, hand history, announcement, marquee,
    /// top notification, coin keypad and the jackpot effects.</summary>
    public class LobbyScreenTests : LobbyUITest
    {
        [Fact]
        public void TheHallListsTheRoomsOfAGameAndEntersTheTappedOne()
        {
            GameObject asset = Prefab("Test/PointGameHall", typeof(UIPointGameHallPage));
            var hall = asset.GetComponent<UIPointGameHallPage>();
            Button[] tabs = Parts<Button>(asset, 2);
            foreach (Button tab in tabs) { Part<Image>(tab.gameObject, "Image"); Part<Text>(tab.gameObject, "Text"); }
            Set(hall, "mRoomTapArray", tabs);
            hall.mItemCache = Parts<UIPointGameHallPageItem>(asset.transform.Find("mTableRootObj").gameObject, 4);
            foreach (var row in hall.mItemCache) row.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 60);
            GameObject page = Object.Instantiate(asset);
            Frames(1);
            Assert.Contains("\"gameid\":\"5\"", Sent(28).Single());
            Receive("{'cmd':28,'body':{'gameid':'5','roomType':2,'allCoin':480000,'roomList':{'roomId':'1-2','fastRoom':'2','maxMemberRoomId':['','1-2']," +
                    "'minMax':[{'room':'1-2','min':1000,'max':50000}],'blind':[{'room':'1-2','small':100,'big':200}]},'playerCount':{'startRoomId':'1','count':'3,5'}}}");
            Frames(1);
            // Most players first: room 2 (5 players) in the top row.
            var rows = page.GetComponentsInChildren<UIPointGameHallPageItem>().OrderByDescending(r => r.GetComponent<RectTransform>().anchoredPosition.y).ToArray();
            Assert.Equal(new[] { "002", "001" }, rows.Select(r => Find<Text>(r, "mIndexText").text));
            Assert.Equal(new[] { "5/1", "3/1" }, rows.Select(r => Find<Text>(r, "mTableMemberCountText").text));
            Assert.Equal(new[] { true, false }, rows.Select(r => Active(r, "mFastImg")));
            Tap(Find<Button>(rows[1], "mRoomPageItemButton"));
            Assert.Contains("\"gameid\":\"5\",\"roomid\":\"1\"", Sent(31).Single());
        }

        [Theory]
        [InlineData(typeof(UIRoomSICBOPage), "13", 4)]
        [InlineData(typeof(UIRoomOGLKPage), "12", 5)]
        public void ATablePageStillAnswersAfterBeingDisabledAndEnabled(Type pageType, string gameId, int roomType)
        {
            GameObject page = Object.Instantiate(Prefab("Test/Room" + gameId, pageType));
            Frames(1);
            page.SetActive(false); page.SetActive(true);
            Frames(1);
            Assert.Contains("\"gameid\":\"" + gameId + "\"", Sent(28).Last());
            ReceiveGame(gameId, 11, "{'roomList':[{'roomType':" + roomType + ",'roomId':7,'playerCount':3,'blindMin':100,'blindMax':500}]}");
            Assert.True(Active(page.transform, "mOklgTableRoot"));
            Tap(Find<Button>(page, "mTableBtn"));
            Assert.Equal("3", Find<Text>(page, "mPlayerNumText").text);
            Tap(Find<Button>(page, "mTable1Btn"));
            Assert.Contains("\"roomid\":\"7\"", Sent(31).Single());
        }

        [Fact]
        public void TheHistoryListsTheHandsNewestFirstAndShowsThePickedOne()
        {
            var page = Open(PageManager.HistoryPagePrefab, typeof(UIHistoryPage), p =>
            {
                var history = p.GetComponent<UIHistoryPage>();
                Set(history, "mHistoryPageItemArray", Parts<UIHistoryPageItem>(p, 3));
                Set(history, "mGame4PlayerAray", Parts<UIGame4Player>(p.transform.Find("mRightRoot").gameObject, 9));
                Set(history, "mTableNum", Parts<Text>(p.transform.Find("mLeftRoot").gameObject, 9));
                Set(history, "mPublicPokerArray", Parts<Image>(p.transform.Find("mRoomInfoIDText").gameObject, 5));
            }).GetComponent<UIHistoryPage>();
            page.OpenHistoryView();
            Assert.Contains("\"gameid\":\"4\"", Sent(49).Single());
            string Hand(int id, int time) => Quoted("{'uniqueId':" + id + ",'roomType':3,'roomId':7,'mxPlayer':2,'selfChair':1,'time':" + time +
                                                    ",'smallBlindCount':1500,'bigBlindCount':3000,'publicCardList':[14,27],'memList':[]}");
            Receive("{'cmd':49,'body':{'hisList':[" + Hand(1, 0) + "," + Hand(2, 3600) + "]}}");
            UIHistoryPageItem[] rows = page.GetComponentsInChildren<UIHistoryPageItem>();
            Assert.Equal(new[] { "1970-01-01  08:00", "1970-01-01  07:00" }, rows.Select(r => Find<Text>(r, "mDateText").text));
            Assert.Equal(Loc(LocKeys.KEY_GAME4_HISTORY_ROOMID_PRE) + "2", Find<Text>(page, "mGameUniqueId").text);
            Tap(rows[1]);
            Assert.Equal(Loc(LocKeys.KEY_GAME4_HISTORY_ROOMID_PRE) + "1", Find<Text>(page, "mGameUniqueId").text);
            Assert.EndsWith(" 007", Find<Text>(page, "mRoomInfoIDText").text);
            Assert.Equal("1.5k/3k", Find<Text>(page, "mRoomInfoValueText").text);
            Assert.Equal(2, page.transform.Find("mRoomInfoIDText").GetComponentsInChildren<Image>().Length); // the public cards
            // Two seats at this table (widgets 0 and 4); the player's own chair (1) is numbered first.
            Text[] numbers = page.transform.Find("mLeftRoot").GetComponentsInChildren<Text>();
            Assert.Equal(new[] { "0:2", "4:1" }, numbers.Select(t => t.name + ":" + t.text));
        }

        UIAnnouncementPage OpenAnnouncement()
        {
            var page = Open(PageManager.AnnouncementPagePrefab, typeof(UIAnnouncementPage)).GetComponent<UIAnnouncementPage>();
            page.RetryAnnouncementLoad(null); // as LoginManager.ShowAnnouncementPage does
            return page;
        }

        [Fact]
        public void TheAnnouncementShowsTheNoticeAndItsYesLeadsToTheLobby()
        {
            UIAnnouncementPage page = OpenAnnouncement();
            Assert.Contains("\"isRules\":true", Sent(66).Single());
            Receive("{'cmd':66,'body':{'result':true,'isRules':true,'content':'Welcome back'}}");
            Assert.Equal("Welcome back", Find<Text>(page, "mContentText").text);
            Tap(Find<Button>(page, "mYesButton"));
            Frames(1);
            Assert.True(page == null);
            Assert.Equal("CStateHome", GetStatic<string>(typeof(StateManager), "pendingStateName"));
        }

        [Fact]
        public void WithoutANoticeTheAnnouncementOffersItsCloseButton()
        {
            UIAnnouncementPage page = OpenAnnouncement();
            Frames(45, 0.1f);
            Assert.False(Active(page, "mCloseButton"));
            Frames(10, 0.1f);
            Assert.True(Active(page, "mCloseButton"), "after five seconds without a reply");
            Tap(Find<Button>(page, "mCloseButton"));
            Frames(1);
            Assert.True(page == null);
            page = OpenAnnouncement();
            Receive("{'cmd':66,'body':{'result':false}}");
            Assert.True(Active(page, "mCloseButton"), "at once when the notice is refused");
        }

        [Fact]
        public void TheMarqueeShowsTheMessagesOfTheCurrentGameOnly()
        {
            EngineLoop.AddScene("5", "Marquee", typeof(RectTransform), typeof(UIBroadcast));
            try
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene("5");
                Frames(1);
                UIBroadcast marquee = Object.FindObjectOfType<UIBroadcast>();
                Receive("{'cmd':118,'body':{'msg':'7Big win at table 7'}}");
                Receive("{'cmd':118,'body':{'msg':'5Jackpot!'}}");
                Frames(20);
                Assert.Equal("Jackpot!", Find<Text>(marquee, "mValueText").text);
                Assert.True(Active(marquee, "showRoot"));
                Frames(300, 0.1f);
                Assert.False(Active(marquee, "showRoot"), "hidden after three passes");
            }
            finally { EngineLoop.Scenes["5"].RemoveAll(e => e.path == "Marquee"); }
        }

        [Fact]
        public void TheTopNotificationSlidesInAndClosesByItsButtonOrByItself()
        {
            GameObject page = Open(PageManager.NotificationTopTipsPagePrefab, typeof(NotificationTopTipsPage));
            page.GetComponent<NotificationTopTipsPage>().ShowMessage("Deposit received");
            Assert.Equal("Deposit received", Find<Text>(page, "mContentText").text);
            Frames(6, 0.1f);
            RectTransform banner = Find<RectTransform>(page, "mRootImage");
            Assert.Equal(-banner.sizeDelta.y, banner.anchoredPosition.y);
            Tap(Find<Button>(page, "mCloseButton"));
            Frames(6, 0.1f);
            Assert.True(page == null);
            page = PageManager.OpenPage(PageManager.NotificationTopTipsPagePrefab, false);
            page.GetComponent<NotificationTopTipsPage>().ShowMessage("Bonus");
            Frames(45, 0.1f);
            Assert.True(page != null);
            Frames(15, 0.1f);
            Assert.True(page == null, "closed five seconds after showing");
        }

        T Keypad<T>() where T : Component
        {
            GameObject asset = Prefab("Test/" + typeof(T).Name, typeof(T));
            Set(asset.GetComponent<T>(), "mNumberButton", Parts<Button>(asset, 10));
            return Object.Instantiate(asset).GetComponent<T>();
        }

        static void Press(Component pad, string keys)
        {
            foreach (char key in keys) Tap(Find<Button>(pad, key == '<' ? "mDeleteBtn" : key.ToString()));
        }

        [Fact]
        public void TheCoinKeypadsGiveBackTheNumberTyped()
        {
            long typed = -1;
            var pad = Keypad<UITakeCoinInputNumPage>();
            pad.onInputOk = n => typed = n; pad.Init();
            Press(pad, "1234<5");
            Assert.Equal("1,235", Find<Text>(pad, "mNumText").text);
            Tap(Find<Button>(pad, "mOkBtn"));
            Assert.Equal(1235, typed);
            Assert.False(pad.gameObject.activeSelf);
            var pads = Keypad<UITakeCoinInputNumPages>();
            pads.onInputOk = n => typed = n; pads.Init();
            Press(pads, new string('9', 16)); // the display stops at 18 characters
            Assert.Equal("99,999,999,999,999", Find<Text>(pads, "mNumText").text);
            Tap(Find<Button>(pads, "mOkBtn"));
            Assert.Equal(99999999999999, typed);
        }

        [Fact]
        public void TheJackpotWinFliesItsDigitsInAndClosesByItselfOrByTwoTaps()
        {
            GameObject asset = Prefab("Test/JackpotWin", typeof(UIPointJackpotWin));
            Text[] parts = Parts<Text>(asset, 3);
            parts[1].transform.localPosition = new Vector3(0, -20, 0);
            Set(asset.GetComponent<UIPointJackpotWin>(), "mJackpotCountText", parts);
            var win = Object.Instantiate(asset).GetComponent<UIPointJackpotWin>();
            Text[] digits = parts.Select(d => Find<Text>(win, d.name)).ToArray();
            win.Init();
            win.Play(345);
            Assert.Equal(new[] { "5", "4", "3" }, digits.Select(d => d.text));
            Frames(1, 0.1f);
            Assert.Equal(new[] { true, false, false }, digits.Select(d => d.gameObject.activeSelf));
            Frames(60, 0.1f);
            Assert.False(win.gameObject.activeSelf);
            Assert.All(digits, d => Assert.True(d.gameObject.activeSelf && d.transform.localPosition.y == 0));
            win.Play(678);
            Tap(Find<Button>(win, "mControlButton"));
            Assert.All(digits, d => Assert.True(d.gameObject.activeSelf));
            Frames(60, 0.1f);
            Assert.True(win.gameObject.activeSelf, "the first tap stops the closing");
            Tap(Find<Button>(win, "mControlButton"));
            Assert.False(win.gameObject.activeSelf);
        }

        [Fact]
        public void TheJackpotRollerReportsTheEndWhenItsFirstDigitStays()
        {
            GameObject asset = Prefab("Test/Game40", typeof(UIGame40Root));
            var roller = Part<LastAmountManager>(asset, "LastAmount");
            Set(roller, "localBouns", Parts<LastAmountAni>(roller.gameObject, 4));
            LastAmountManager shown = Object.Instantiate(asset).GetComponentInChildren<LastAmountManager>();
            Frames(1);
            // As the lottery root rolls its last stake in (SetLastBet), here with the first two digits unchanged.
            shown.gameObject.SetActive(true);
            shown.SetAmount(4, 1234, 1299);
            Frames(20, 0.1f);
            Assert.False(shown.gameObject.activeSelf, "the lottery root hides the roller at the end");
        }
    }
}
