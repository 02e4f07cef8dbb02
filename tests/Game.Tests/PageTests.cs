/*
 * Exercises the page stack and message boxes without a server. The constructor loads the Lobby
 * scene, which supplies the UI root and camera, and steps one frame. Each test opens pages through
 * PageManager, checks which page is on top, presses buttons and steps frames until closed pages
 * are gone. Closed pages are checked with == null because Unity's overloaded equality reports a
 * destroyed object as null while the C# reference still exists. That destruction only lands after
 * the next frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PageTests : EngineTest
    {
        public PageTests()
        {
            // The host's tables; the lobby's scene gives the UI root and camera.
            HostTables();
            LoginManager.IsVerticalMode = false;
            UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
            Frames(1);
        }

        static T Child<T>(GameObject page, string name) where T : Component
        {
            // A plain name makes Transform.Find search only the page's direct children.
            return page.transform.Find(name).GetComponent<T>();
        }

        [Fact]
        public void APageOpenedByPathSitsOnTopAndClosingItByNameRemovesIt()
        {
            GameObject wait = PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
            GameObject box = PageManager.OpenPage(PageManager.MessageBoxPagePath(), false);
            Frames(1);

            Assert.NotNull(box.GetComponent<UIMessageBoxPage>());
            // Opened pages are parented under the DyUIRoot object that the lobby scene provides.
            Assert.Same(GameObject.Find("DyUIRoot").transform, box.transform.parent);
            Assert.Equal("MessageBoxPage", PageManager.GetTopPageName());
            Assert.Same(box, PageManager.GetTopPage());

            // Closed by its path, as the callers do; the page under it is on top again.
            PageManager.ClosePopupByKey(PageManager.MessageBoxPageAltPath());
            // The top name changes at once, before the frame that destroys the closed page.
            Assert.Equal("waitTipsPage", PageManager.GetTopPageName());
            Frames(1);
            Assert.True(box == null, "the closed page is destroyed");

            PageManager.ClosePopupNamed("waitTipsPage");
            Frames(1);
            Assert.True(wait == null);
            // A path with no prefab behind it gives null instead of a page.
            Assert.Null(PageManager.OpenPage("Prefabs/UI/NoSuchPage", false));
        }

        [Fact]
        public void OpeningASinglePageTwiceGivesTheOpenOne()
        {
            GameObject first = PageManager.OpenPage(PageManager.WaitTipsPagePrefab, true);
            // With the single flag, a second open returns the page already shown. Without it, a
            // new copy is made, and one close by key per copy removes both.
            Assert.Same(first, PageManager.OpenPage(PageManager.WaitTipsPagePrefab, true));
            GameObject second = PageManager.OpenPage(PageManager.WaitTipsPagePrefab, false);
            Assert.NotSame(first, second);
            PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
            PageManager.ClosePopupByKey(PageManager.WaitTipsPagePrefab);
            Frames(1);
            Assert.True(first == null && second == null);
        }

        [Fact]
        public void TheMessageBoxHandsThePressedButtonToItsCallback()
        {
            GameObject obj = PageManager.OpenPage(PageManager.MessageBoxPageAltPath(), false);
            UIMessageBoxPage box = obj.GetComponent<UIMessageBoxPage>();
            var answers = new List<MessageBoxResult>();
            box.SetMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, "Notice", "Leave the table?", r => answers.Add(r));
            Frames(1);

            Assert.Equal("Notice", Child<Text>(obj, "mTitleText").text);
            Assert.Equal("Leave the table?", Child<Text>(obj, "mMessageText").text);
            Assert.True(Child<Button>(obj, "mCancelButton").gameObject.activeSelf);

            Press(Child<Button>(obj, "mCancelButton"));
            Press(Child<Button>(obj, "mOkButton"));
            // Each press reaches the callback, and the answers are kept in press order.
            Assert.Equal(new[] { MessageBoxResult.enButton_Cancel, MessageBoxResult.enButton_OK }, answers);
            // With a callback the page waits for the callback to close it.
            Assert.Same(obj, PageManager.GetTopPage());

            // A one-button box without a callback closes itself on OK.
            box.SetMessageBox(MessageBoxType.enMessageBoxType_OK, "Notice", "Saved", null);
            // Switching the same page to the one-button type hides its cancel button.
            Assert.False(Child<Button>(obj, "mCancelButton").gameObject.activeSelf);
            Press(Child<Button>(obj, "mOkButton"));
            Assert.NotEqual("MessageBoxPage", PageManager.GetTopPageName());
            Frames(1);
            Assert.True(obj == null);
        }

        [Fact]
        public void ServerMessagesShowAsTipsOrAsABoxThatItsOkButtonCloses()
        {
            GameManager.ShowErrorTips("Room full", GameManager.MessageBoxKind.enType_Tip, string.Empty);
            GameObject tips = PageManager.GetTopPage();
            Assert.Equal("Room full", Child<Text>(tips, "mTipsText").text);
            // Twelve frames of 0.1 s, 1.2 s of stepped time, are enough for the tip to close by
            // itself.
            Frames(12, 0.1f);
            Assert.True(tips == null);

            GameManager.ShowErrorTips("Mailbox full", GameManager.MessageBoxKind.enType_Box, "Mail");
            GameObject box = PageManager.GetTopPage();
            Assert.Equal("Mail", Child<Text>(box, "mTitleText").text);
            Assert.Equal("Mailbox full", Child<Text>(box, "mMessageText").text);
            // Pressing OK is all it takes to close this box; the next frame destroys it.
            Press(Child<Button>(box, "mOkButton"));
            Frames(1);
            Assert.True(box == null);
        }
    }
}
