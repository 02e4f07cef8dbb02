/*
 * Drives the lobby scene's account pages, game halls, banners and keypads as a player would, on
 * top of LobbyUITest, which logs in account 1001 with 500,000 coins and loads the Lobby scene.
 * Each test reaches a part through Press, Tap and Find, plays server replies as JSON through
 * Receive, and checks both the text on screen and the requests Sent records for a command number.
 * Frames advances the engine wherever closing, destroying or a timer needs it. A `page == null`
 * check relies on Unity's overloaded equality, which reports a destroyed object as null.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
namespace Game.Tests
{
    /// <summary>The lobby's account pages.</summary>
    public class LobbyAccountPageTests : LobbyUITest
    {
        /// <summary>
        /// GameObject.Find only finds active objects, so the tips page or message box must still be
        /// showing when this is called.
        /// </summary>
        static string TextOn(string page, string part) => Find<Text>(GameObject.Find(page), part).text;
        static UIMailPageForVertical OpenMailbox()
        {
            // Press taps the lobby's Mail button and then waits one frame, so the mail page exists
            // by the time FindObjectOfType looks for it.
            Press("Mail");
            return Object.FindObjectOfType<UIMailPageForVertical>();
        }

        [Fact]
        public void TheMailboxListsTheMailThenReadsAndDeletesOne()
        {
            UIMailPageForVertical page = OpenMailbox();
            // Opening asks for the inbox exactly once: Single fails on zero or on two mail-list
            // requests (command 39).
            Assert.Contains("\"isInBox\":true", Sent(39).Single());
            // Two mails arrive in this order: m1 unread and m2 already read.
            Receive("{'cmd':39,'body':{'isInBox':true,'mailList':[{'mailid':'m1','title':'Hello','date':'01-02','information':'Welcome','isReaded':false}," +
                    "{'mailid':'m2','title':'Bonus','date':'01-03','information':'Gift','isReaded':true}]}}");
            Transform list = page.transform.Find("m_RootObjectH");
            UIMailPageItemForVertical[] rows = list.GetComponentsInChildren<UIMailPageItemForVertical>();
            Assert.Equal(new[] { "Hello", "Bonus" }, rows.Select(r => Find<Text>(r, "mContentDesText").text));
            // The red mark is the inverse of isReaded: unread m1 shows it and read m2 does not.
            Assert.Equal(new[] { true, false }, rows.Select(r => Active(r, "mRedImage")));
            // Reading m1 shows its information text and reports it read on command 40 with isRead
            // true; the mark only goes once the server's reply arrives.
            Tap(Find<Button>(rows[0], "mButton"));
            Assert.Equal("Welcome", Find<Text>(page, "m_ReadPageContentH").text);
            Assert.Contains("\"mailId\":\"m1\",\"isRead\":true", Sent(40).Single());
            Receive("{'cmd':40,'body':{'result':true,'isRead':true,'mailId':'m1'}}");
            Assert.False(Active(rows[0], "mRedImage"));
            // Deleting uses the same command 40 with isRead false, so Last picks the second
            // request on that command.
            Tap(Find<Button>(page, "m_ReadPageDeleteBtnH"));
            Assert.Contains("\"mailId\":\"m1\",\"isRead\":false", Sent(40).Last());
            Receive("{'cmd':40,'body':{'result':true,'isRead':false,'mailId':'m1'}}");
            Assert.Equal(Loc(LocKeys.KEY_BANK_READ_DELETE_OK), TextOn("TipsPageVertical", "mTipsText"));
            // The deleted row is destroyed, and Unity carries out Destroy at the end of the frame,
            // so the list is counted again only after a frame.
            Frames(1);
            Assert.Equal(new[] { "Bonus" }, list.GetComponentsInChildren<UIMailPageItemForVertical>().Select(r => Find<Text>(r, "mContentDesText").text));
        }

        [Fact]
        public void AMailIsWrittenAndSentAndARefusedOneKeepsWhatWasTyped()
        {
            UIMailPageForVertical page = OpenMailbox();
            // The send button opens a compose page over the mailbox, which makes it the page
            // GetTopPage returns.
            Tap(Find<Button>(page, "m_SendButtonH"));
            GameObject write = PageManager.GetTopPage();
            Find<InputField>(write, "mTitleInputField").text = "Bonus";
            Find<InputField>(write, "mContentInputField").text = "Where is it?";
            Tap(Find<Button>(write, "mSendButton"));
            Assert.Contains("\"title\":\"Bonus\",\"message\":\"Where is it?\"", Sent(42).Single());
            // A refused send shows the server's errmsg in the message box rather than a tip.
            Receive("{'cmd':42,'body':{'result':false,'errmsg':'Mailbox full'}}");
            Assert.Equal("Mailbox full", TextOn("MessageBoxPageVertical", "mMessageText"));
            // A frame later the compose page still exists and keeps the title as typed, so a
            // refusal does not close it.
            Frames(1);
            Assert.True(write != null && Find<InputField>(write, "mTitleInputField").text == "Bonus");
            Receive("{'cmd':42,'body':{'result':true}}");
            Assert.Equal(Loc(LocKeys.KEY_BANK_SEND_MAIL_OK), TextOn("TipsPageVertical", "mTipsText"));
            Frames(1);
            Assert.True(write == null && page != null, "the compose page closes, the mailbox stays");
            Assert.Equal(2, Sent(39).Length); // the list, asked for on opening and again after the send
        }

        static UIProfilePage OpenProfile()
        {
            // The header's avatar button opens the profile page, which becomes the top page.
            Tap(Find<Button>(Object.FindObjectOfType<UIPlayerInfo>(), "mHeadButton"));
            return PageManager.GetTopPage().GetComponent<UIProfilePage>();
        }

        [Fact]
        public void TheProfileChangesTheAvatarTheNicknameAndThePasswordWhichClosesIt()
        {
            UIProfilePage page = OpenProfile();
            UIProfilePageItem[] cells = page.transform.Find("mRootObject").GetComponentsInChildren<UIProfilePageItem>();
            // Cells are indexed like the icon ids: the account's icon '1' marks cell 1 and no
            // other cell.
            Assert.Equal(new[] { 1 }, Enumerable.Range(0, cells.Length).Where(i => Active(cells[i], "mMarkImage")));
            // Tapping cell 2 moves the mark and sends the avatar change (command 35) with headicon
            // '2' without waiting for any reply.
            Tap(Find<Button>(cells[2], "mHeadItemButton"));
            Assert.Equal(new[] { 2 }, Enumerable.Range(0, cells.Length).Where(i => Active(cells[i], "mMarkImage")));
            Assert.Contains("\"headicon\":\"2\"", Sent(35).Single());
            InputField name = Find<InputField>(page, "mNameInputField");
            Assert.Equal("player", name.text);
            // The edit button makes the nickname writable; invoking onEndEdit ends the edit, which
            // locks the field again and sends the name on command 37.
            Tap(Find<Button>(page, "mEditButton"));
            Assert.False(name.readOnly);
            name.text = "neo";
            name.onEndEdit.Invoke("neo");
            Assert.True(name.readOnly);
            Assert.Contains("\"nickName\":\"neo\"", Sent(37).Single());
            Find<InputField>(page, "mOldPasswordInputField").text = "old1";
            // New and confirm get the same value, so the match check passes and the change goes
            // out on command 36.
            Find<InputField>(page, "mNewPasswordInputField").text = Find<InputField>(page, "mConfirmPasswordInputField").text = "new2";
            Tap(Find<Button>(page, "mSubmitButton"));
            Assert.Contains("\"oldpasswd\":\"old1\",\"newpasswd\":\"new2\"", Sent(36).Single());
            // The accepted password closes the page, which no longer hears the account changes.
            Receive("{'cmd':36,'body':{'result':true}}");
            Frames(1);
            Assert.True(page == null);
            // LogOf captures the log while a later nickname reply (37) arrives; the test expects
            // no exception once the page is gone.
            Assert.DoesNotContain("Exception", LogOf(() => Receive("{'cmd':37,'body':{'result':true,'nickName':'neo2'}}")));
        }

        /// <summary>
        /// Each case leaves one thing wrong: an empty old, new or confirm field, or a confirm that
        /// differs from the new password; each case has its own tip.
        /// </summary>
        [Theory]
        [InlineData("", "new2", "new2", LocKeys.KEY_PROFILE_CHECK_OLDPASS)]
        [InlineData("old1", "", "new2", LocKeys.KEY_PROFILE_CHECK_NEWPASS)]
        [InlineData("old1", "new2", "", LocKeys.KEY_PROFILE_CHECK_CONFIRMPASS)]
        [InlineData("old1", "new2", "new3", LocKeys.KEY_PROFILE_CHECK_OLD_AND_NEW)]
        public void ARefusedPasswordChangeSaysWhatIsWrongAndSendsNothing(string old, string typed, string confirm, LocKeys tip)
        {
            UIProfilePage page = OpenProfile();
            Find<InputField>(page, "mOldPasswordInputField").text = old;
            Find<InputField>(page, "mNewPasswordInputField").text = typed;
            Find<InputField>(page, "mConfirmPasswordInputField").text = confirm;
            Tap(Find<Button>(page, "mSubmitButton"));
            Assert.Equal(Loc(tip), TextOn("TipsPageVertical", "mTipsText"));
            // No case sends anything on command 36.
            Assert.Empty(Sent(36));
        }

        static UISettingPage OpenSettings()
        {
            Press("Setting");
            return PageManager.GetTopPage().GetComponent<UISettingPage>();
        }

        [Fact]
        public void TheSettingsSwitchSoundAndMusicOffAndOn()
        {
            UISettingPage page = OpenSettings();
            Sprite on = Field<Sprite>(page, "mOpenSprite"), off = Field<Sprite>(page, "mCloseSprite");
            Image sound = Find<Image>(page, "mSoundImage"), music = Find<Image>(page, "mMusicImage");
            // Both switches start on, shown with the open sprite.
            Assert.Equal(new[] { on, on }, new[] { sound.sprite, music.sprite });
            Tap(Find<Button>(page, "mSoundButton"));
            // The stored pref reads 1 once a switch is off and 0 once it is on again, as the music
            // steps below show.
            Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey));
            Assert.Same(off, sound.sprite);
            Tap(Find<Button>(page, "mMusicButton"));
            Assert.Equal(1, PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey));
            Assert.Same(off, music.sprite);
            // Switching music off stops the music; switching it back on starts it again.
            Assert.False(SoundManager.GetInstance().IsMusicPlaying());
            Tap(Find<Button>(page, "mMusicButton"));
            Assert.Equal(0, PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey));
            Assert.Same(on, music.sprite);
            Assert.True(SoundManager.GetInstance().IsMusicPlaying(), "music turned on plays the lobby track");
            Tap(Find<Button>(page, "mBackButton"));
            Frames(1);
            Assert.True(page == null, "closed by its back button");
        }

        [Fact]
        public void AChosenLanguageIsSavedReadBackAndSentToTheServer()
        {
            // With a Thai system language, choosing English is a change rather than the default;
            // finally restores English so later tests start as before.
            Application.systemLanguage = SystemLanguage.Thai;
            try
            {
                UISettingPage page = OpenSettings();
                UIDropDown dropdown = Find<UIDropDown>(page, "mSettingDropdown");
                Tap(Find<Button>(dropdown, "mDropDownBtn"));
                // The first list entry is English: it is saved, read back as "EN" by
                // LoadLanguageCode, and sent on command 102 as enLanguage_EN cast to int.
                Tap(Find<Button>(dropdown, "mListViewGo/0"));
                Assert.Equal("EN", UIDropDown.LoadLanguageCode());
                Assert.Contains("\"language\":" + (int)eConfigLanguage.enLanguage_EN, Sent(102).Single());
                // The expected title is read from the localisation after the switch, so the page
                // must have re-read its own texts.
                Assert.Equal(Loc(LocKeys.KEY_SETTING_TITLE), Find<Text>(page, "mTitleText").text);
            }
            finally { Application.systemLanguage = SystemLanguage.English; }
        }

        [Fact]
        public void LoggingOutAsksFirstThenLeavesForTheLoginScreen()
        {
            UISettingPage page = OpenSettings();
            Tap(Find<Button>(page, "mLogoutButton"));
            // Logout first puts a confirmation on top; its cancel sends no logout (command 82) and
            // leaves the settings page on top.
            Tap(Find<Button>(PageManager.GetTopPage(), "mCancelButton"));
            Assert.Empty(Sent(82));
            Assert.Equal("SettingPageVertical", PageManager.GetTopPageName());
            Tap(Find<Button>(page, "mLogoutButton"));
            // Confirming sends one logout request and queues CStateLogin in StateManager's
            // pendingStateName, which the base class's Dispose resets for the next test.
            Tap(Find<Button>(PageManager.GetTopPage(), "mOkButton"));
            Assert.Single(Sent(82));
            Assert.Equal("CStateLogin", Field<string>(typeof(StateManager), "pendingStateName"));
        }

        [Fact]
        public void TheHeaderShowsTheAccountAndFollowsItsChanges()
        {
            var header = Object.FindObjectOfType<UIPlayerInfo>();
            Assert.Equal("player", Find<Text>(header, "mNameText").text);
            // 500000 coins show with thousands separators as 500,000, and icon '1' loads the
            // sprite named actor_head_1.
            Assert.Equal("500,000", Find<Text>(header, "mChipsText").text);
            Assert.Equal("actor_head_1", Find<Image>(header, "mHeadImage").sprite.name);
            // Balance (81), nickname (37) and avatar (35) replies each update the header with no
            // page open.
            Receive("{'cmd':81,'body':{'balance':750000}}");
            Receive("{'cmd':37,'body':{'result':true,'nickName':'neo'}}");
            Receive("{'cmd':35,'body':{'headicon':'4'}}");
            Assert.Equal("750,000", Find<Text>(header, "mChipsText").text);
            Assert.Equal("neo", Find<Text>(header, "mNameText").text);
            Assert.Equal("actor_head_4", Find<Image>(header, "mHeadImage").sprite.name);
            Tap(Find<Button>(header, "mHeadButton"));
            // A profile page opened afterwards starts from the changed nickname, not the one from
            // login.
            Assert.Equal("neo", Find<InputField>(PageManager.GetTopPage(), "mNameInputField").text);
        }
    }

    /// <summary>The lobby's game pages and banners.</summary>
    public class LobbyScreenTests : LobbyUITest
    {
        [Fact]
        public void TheHallListsTheRoomsOfAGameAndEntersTheTappedOne()
        {
            // The hall's button asks for the rooms of game 5 once, on command 28.
            Press("PointGameHall");
            Frames(1);
            var page = Page<UIPointGameHallPage>("PointGameHall");
            Assert.Contains("\"gameid\":\"5\"", Sent(28).Single());
            // roomId '1-2' spans rooms 1 and 2, and count gives their players from startRoomId on:
            // room 1 has 3 and room 2 has 5; fastRoom '2' marks room 2.
            Receive("{'cmd':28,'body':{'gameid':'5','roomType':2,'allCoin':480000,'roomList':{'roomId':'1-2','fastRoom':'2','maxMemberRoomId':['','1-2']," +
                    "'minMax':[{'room':'1-2','min':1000,'max':50000}],'blind':[{'room':'1-2','small':100,'big':200}]},'playerCount':{'startRoomId':'1','count':'3,5'}}}");
            Frames(1);
            // Most players first: room 2 (5 players) in the top row.
            var rows = page.GetComponentsInChildren<UIPointGameHallPageItem>().OrderByDescending(r => r.GetComponent<RectTransform>().anchoredPosition.y).ToArray();
            Assert.Equal(new[] { "002", "001" }, rows.Select(r => Find<Text>(r, "mIndexText").text));
            Assert.Equal(new[] { "5/1", "3/1" }, rows.Select(r => Find<Text>(r, "mTableMemberCountText").text));
            // Only room 2, the fastRoom, shows the fast mark.
            Assert.Equal(new[] { true, false }, rows.Select(r => Active(r, "mFastImg")));
            // rows[1] is room 1, so entering it sends command 31 with roomid "1".
            Tap(Find<Button>(rows[1], "mRoomPageItemButton"));
            Assert.Contains("\"gameid\":\"5\",\"roomid\":\"1\"", Sent(31).Single());
            // Home only deactivates the hall; the next press shows the same object again, so the
            // page reference stays valid.
            Tap(Find<Button>(page, "mHomeButton"));
            Assert.False(page.gameObject.activeSelf, "home hides the hall");
            Press("PointGameHall");
            Assert.True(page.gameObject.activeSelf, "the lobby's button shows it again");
        }

        [Fact]
        public void TheHallSortsByItsHeadersAndFindsRoomsByTheirNumber()
        {
            Press("PointGameHall");
            Frames(1);
            var page = Page<UIPointGameHallPage>("PointGameHall");
            // Three rooms with 1, 3 and 2 players; the default order is most players first: 002,
            // 003, 001.
            Receive("{'cmd':28,'body':{'gameid':'5','roomType':2,'roomList':{'roomId':'1-3','fastRoom':'','maxMemberRoomId':[],'minMax':[],'blind':[]}," +
                    "'playerCount':{'startRoomId':'1','count':'1,3,2'}}}");
            // Reads the shown room numbers in on-screen order, top first.
            string[] Shown() => page.GetComponentsInChildren<UIPointGameHallPageItem>().OrderByDescending(r => r.GetComponent<RectTransform>().anchoredPosition.y)
                .Select(r => Find<Text>(r, "mIndexText").text).ToArray();
            Assert.Equal(new[] { "002", "003", "001" }, Shown());
            // The room-number header sorts ascending on the first tap and descending on the
            // second.
            Tap(Find<Button>(page, "mRoomIDSortButton"));
            Assert.Equal(new[] { "001", "002", "003" }, Shown());
            Tap(Find<Button>(page, "mRoomIDSortButton"));
            Assert.Equal(new[] { "003", "002", "001" }, Shown());
            // The player-count header sorts fewest first: 001 (1), 003 (2), 002 (3).
            Tap(Find<Button>(page, "mRoomHumanCountSortButton"));
            Assert.Equal(new[] { "001", "003", "002" }, Shown());
            // Setting the search text takes effect at once: for "3" only room 003 is left.
            Find<InputField>(page, "mSearchInputField").text = "3";
            Assert.Equal(new[] { "003" }, Shown());
        }

        /// <summary>
        /// Each case gives the button, the game id its room request carries, the table's roomType
        /// and the expected title.
        /// </summary>
        [Theory]
        [InlineData("Sicbo", "13", 4, "Sicbo")]
        [InlineData("OGLK", "12", 5, "Prisalix")]
        public void ATablePageStillAnswersAfterBeingHiddenAndShownAgain(string name, string gameId, int roomType, string title)
        {
            Press(name);
            Frames(1);
            // Closing the lobby's child page and pressing the button again shows the page a second
            // time; the test expects it to still answer after that.
            UILobbyForVerticalReal.GetInstance().CloseLobbyChildPage();
            Press(name);
            var page = Page<Transform>(name);
            Assert.Contains("\"gameid\":\"" + gameId + "\"", Sent(28).Last());
            // Sub-command 11 of the game brings the table list; one table, room 7 with 3 players,
            // shows the table root.
            ReceiveGame(gameId, 11, "{'roomList':[{'roomType':" + roomType + ",'roomId':7,'playerCount':3,'blindMin':100,'blindMax':500}]}");
            Assert.True(Active(page, "mOklgTableRoot"));
            Tap(Find<Button>(page, "mTableBtn"));
            Assert.Equal(new[] { "3", title }, new[] { Find<Text>(page, "mPlayerNumText").text, Find<Text>(page, "mTitleText").text });
            // The first table's button enters room 7 on command 31.
            Tap(Find<Button>(page, "mTable1Btn"));
            Assert.Contains("\"roomid\":\"7\"", Sent(31).Single());
            ReceiveGame(gameId, 11, "{'roomList':[{'roomType':" + roomType + ",'roomId':7,'playerCount':3,'blindMin':200,'blindMax':300}]}");
            Assert.Equal("200-300", Find<Text>(page, "mTableIDRValueText").text);   // the new list's range, not folded into the old
        }

        [Fact]
        public void TheHallsCashierOpensTheStoreAndItsQuickStartAsksForASeat()
        {
            Press("PointGameHall");
            var hall = Page<UIPointGameHallPage>("PointGameHall");
            // The hall's cashier opens the store on top, showing the account's 500,000 coins.
            Tap(Find<Button>(hall, "mCashierButton"));
            var store = PageManager.GetTopPage();
            Assert.Equal("500,000", Find<Text>(store, "mCoinText").text);
            // Closing the store destroys it, which shows only after a frame.
            Tap(Find<Button>(store, "mCloseButton"));
            Frames(1);
            Assert.True(store == null);
            Tap(Find<Button>(hall, "mQuickStartButton"));
            var seat = PageManager.GetTopPage();
            Find<Toggle>(seat, "RoomTypes/mRoomTypeToggles1").isOn = true; // ticked as a player ticks them
            Find<Toggle>(seat, "PlayerCounts/4").isOn = true;
            // The ticked toggles give roomType 3 and playerCount 4, sent for game 5 on command 45.
            Tap(Find<Button>(seat, "mOkButton"));
            Assert.Contains("\"gameid\":\"5\",\"roomType\":3,\"playerCount\":4", Sent(45).Single());
        }

        [Fact]
        public void TheLobbysBankRecordAndBonusButtonsOpenTheirPagesWhichCloseByTheirButtons()
        {
            Press("BankRecord");
            var record = Object.FindObjectOfType<UIBankRecordPage>();
            // The bank record button asks for the records once (command 67); an empty reply keeps
            // the record page on top.
            Assert.Single(Sent(67));
            Receive("{'cmd':67,'body':{}}");
            Assert.Same(record.gameObject, PageManager.GetTopPage());
            Tap(Find<Button>(record, "mCloseButton"));
            Press("Bonus");
            var bonus = PageManager.GetTopPage().GetComponent<UIBonusPage>();
            Tap(Find<Button>(bonus, "mBackButton"));
            // One frame lets both the closed record page and the bonus page closed by its back
            // button be destroyed.
            Frames(1);
            Assert.True(record == null && bonus == null);
        }

        /// <summary>
        /// Each slot button with the game id its room-list request on command 28 must carry.
        /// </summary>
        [Theory]
        [InlineData("FiveDragons", "17")]
        [InlineData("TelriVex", "18")]
        [InlineData("SuperDragon", "19")]
        [InlineData("SuperDragonDeluxe", "20")]
        public void EachSlotRoomPageShownByTheLobbyAsksForItsGamesRooms(string button, string gameId)
        {
            Press(button);
            Frames(1);
            Assert.Contains("\"gameid\":\"" + gameId + "\"", Sent(28).Single());
        }

        [Fact]
        public void TheHistoryListsTheHandsNewestFirstAndShowsThePickedOne()
        {
            // The page is opened straight through PageManager, and OpenHistoryView asks for game
            // 4's hands on command 49.
            var page = PageManager.OpenPage(PageManager.HistoryPagePrefab, false).GetComponent<UIHistoryPage>();
            page.OpenHistoryView();
            Assert.Contains("\"gameid\":\"4\"", Sent(49).Single());
            // One hand as quoted JSON that differs only by id and time in seconds: room 7, blinds
            // 1,500/3,000, two public cards and two players.
            string Hand(int id, int time) => Quoted("{'uniqueId':" + id + ",'roomType':3,'roomId':7,'mxPlayer':2,'selfChair':1,'time':" + time +
                                                    ",'smallBlindCount':1500,'bigBlindCount':3000,'publicCardList':[14,27],'memList':[]}");
            Receive("{'cmd':49,'body':{'hisList':[" + Hand(1, 0) + "," + Hand(2, 3600) + "]}}");
            UIHistoryPageItem[] rows = page.GetComponentsInChildren<UIHistoryPageItem>();
            // Hand 2 (time 3600) is listed above hand 1 (time 0); the clock shown runs seven hours
            // ahead of UTC, so 3600 reads 08:00 and 0 reads 07:00.
            Assert.Equal(new[] { "1970-01-01  08:00", "1970-01-01  07:00" }, rows.Select(r => Find<Text>(r, "mDateText").text));
            // The newest hand is picked when the list arrives, so unique id 2 is shown.
            Assert.Equal(Loc(LocKeys.KEY_GAME4_HISTORY_ROOMID_PRE) + "2", Find<Text>(page, "mGameUniqueId").text);
            Tap(rows[1]);
            Assert.Equal(Loc(LocKeys.KEY_GAME4_HISTORY_ROOMID_PRE) + "1", Find<Text>(page, "mGameUniqueId").text);
            // Room 7 is padded to three digits, and the blinds 1500 and 3000 shorten to 1.5k/3k.
            Assert.EndsWith(" 007", Find<Text>(page, "mRoomInfoIDText").text);
            Assert.Equal("1.5k/3k", Find<Text>(page, "mRoomInfoValueText").text);
            Assert.Equal(2, page.transform.Find("mRightRoot/PublicCards").GetComponentsInChildren<Image>().Length);
            // Two seats at this table (widgets 0 and 4); the player's own chair (1) is numbered first.
            Text[] numbers = page.transform.Find("mLeftRoot/Seats").GetComponentsInChildren<Text>();
            Assert.Equal(new[] { "0:2", "4:1" }, numbers.Select(t => t.name + ":" + t.text));
        }

        UIAnnouncementPage OpenAnnouncement()
        {
            var page = PageManager.OpenPage(PageManager.AnnouncementPagePrefab, false).GetComponent<UIAnnouncementPage>();
            page.RetryAnnouncementLoad(null); // as LoginManager.ShowAnnouncementPage does
            return page;
        }

        [Fact]
        public void TheAnnouncementShowsTheNoticeAndItsYesLeadsToTheLobby()
        {
            UIAnnouncementPage page = OpenAnnouncement();
            // The load asks for the rules text on command 66.
            Assert.Contains("\"isRules\":true", Sent(66).Single());
            Receive("{'cmd':66,'body':{'result':true,'isRules':true,'content':'Welcome back'}}");
            Assert.Equal("Welcome back", Find<Text>(page, "mContentText").text);
            // Yes closes the page and queues a switch to CStateHome.
            Tap(Find<Button>(page, "mYesButton"));
            Frames(1);
            Assert.True(page == null);
            Assert.Equal("CStateHome", Field<string>(typeof(StateManager), "pendingStateName"));
        }

        [Fact]
        public void WithoutANoticeTheAnnouncementOffersItsCloseButton()
        {
            UIAnnouncementPage page = OpenAnnouncement();
            // 45 frames of 0.1 seconds are 4.5 seconds, short of the five-second wait; ten more
            // frames reach 5.5 seconds.
            Frames(45, 0.1f);
            Assert.False(Active(page, "mCloseButton"));
            Frames(10, 0.1f);
            Assert.True(Active(page, "mCloseButton"), "after five seconds without a reply");
            Tap(Find<Button>(page, "mCloseButton"));
            Frames(1);
            Assert.True(page == null);
            page = OpenAnnouncement();
            // A refused notice shows the close button with no wait.
            Receive("{'cmd':66,'body':{'result':false}}");
            Assert.True(Active(page, "mCloseButton"), "at once when the notice is refused");
        }

        [Fact]
        public void TheMarqueeShowsTheMessagesOfTheCurrentGameOnly()
        {
            UIBroadcast marquee = Object.FindObjectOfType<UIBroadcast>();
            // In the lobby the test expects the general message (command 117, tmpId -1) to be on
            // screen after twenty frames, rather than the command 118 text prefixed with 5.
            Receive("{'cmd':118,'body':{'msg':'5Jackpot!'}}");
            Receive("{'cmd':117,'body':{'tmpId':-1,'szParamList':['Welcome to all']}}");
            Frames(20);
            Assert.Equal("Welcome to all", Find<Text>(marquee, "mValueText").text);
            // Loading scene "5" brings a new marquee, so it is looked up again.
            UnityEngine.SceneManagement.SceneManager.LoadScene("5");
            Frames(1);
            marquee = Object.FindObjectOfType<UIBroadcast>();
            // Of the two prefixed messages only the one starting with 5 is shown, without its
            // prefix.
            Receive("{'cmd':118,'body':{'msg':'7Big win at table 7'}}");
            Receive("{'cmd':118,'body':{'msg':'5Jackpot!'}}");
            Frames(20);
            Assert.Equal("Jackpot!", Find<Text>(marquee, "mValueText").text);
            Assert.True(Active(marquee, "showRoot"));
            // 300 frames of 0.1 seconds give 30 seconds of scrolling.
            Frames(300, 0.1f);
            Assert.False(Active(marquee, "showRoot"), "hidden after three passes");
        }

        [Fact]
        public void TheTopNotificationSlidesInAndClosesByItsButtonOrByItself()
        {
            GameObject page = PageManager.OpenPage(PageManager.NotificationTopTipsPagePrefab, false);
            page.GetComponent<NotificationTopTipsPage>().ShowMessage("Deposit received");
            Assert.Equal("Deposit received", Find<Text>(page, "mContentText").text);
            // Six frames of 0.1 seconds finish the slide: the banner's anchored y then equals
            // minus its height.
            Frames(6, 0.1f);
            RectTransform banner = Find<RectTransform>(page, "mRootImage");
            Assert.Equal(-banner.sizeDelta.y, banner.anchoredPosition.y);
            // Closing slides the banner out over six more frames before the page is destroyed.
            Tap(Find<Button>(page, "mCloseButton"));
            Frames(6, 0.1f);
            Assert.True(page == null);
            page = PageManager.OpenPage(PageManager.NotificationTopTipsPagePrefab, false);
            page.GetComponent<NotificationTopTipsPage>().ShowMessage("Bonus");
            // At 4.5 seconds the page is still there; at 6 seconds it is gone.
            Frames(45, 0.1f);
            Assert.True(page != null);
            Frames(15, 0.1f);
            Assert.True(page == null, "closed five seconds after showing");
        }

        [Fact]
        public void TheTakeCoinKeypadGivesBackTheNumberTyped()
        {
            // As a table opens it for a seat: 2,000 in the balance, a 1,000 to 5,000 buy-in.
            var page = PageManager.OpenPage(PageManager.TakeCoinPageAltPath(), false).GetComponent<UITakeCoinPage>();
            page.ShowTakeCoinInfo(2000, 1000, 5000, "4", "7", 0, -1, true, 0);
            Tap(Find<Button>(page, "mInputButton"));
            var pad = Find<UITakeCoinInputNumPage>(page, "mInputNumPage");
            // '<' taps the delete key: 1, 2, 3, 4, delete, 5 leaves 1235, shown as 1,235.
            foreach (char key in "1234<5") Tap(Find<Button>(pad, key == '<' ? "mDeleteBtn" : key.ToString()));
            Assert.Equal("1,235", Find<Text>(pad, "mNumText").text);
            // OK hides the pad and copies its number into the take field.
            Tap(Find<Button>(pad, "mOkBtn"));
            Assert.False(pad.gameObject.activeSelf);
            Assert.Equal("1,235", Find<Text>(page, "mTakeText").text);
        }
    }
}
