/*
 * Checks that the localization manager turns text keys into strings and sound ids into sound
 * names, and that the lobby's init loads each game's chat phrases, whose loc ids resolve to text.
 */
using System.Collections.Generic;
using System.Linq;
using FenbeNex;
using Xunit;

namespace Game.Tests
{
    public class LocTests : EngineTest
    {
        [Fact]
        public void GivesTextsAndSoundNames()
        {
            LocManager loc = LocManager.GetInstance();

            // A key with no entry gives an empty string rather than an exception.
            Assert.Equal(string.Empty, loc.GetText((LocKeys)9999));
            Assert.Equal("The confirmation does not match the new password.", loc.GetText(LocKeys.KEY_PROFILE_CHECK_OLD_AND_NEW));
            Assert.Equal("domino_click", loc.GetSoundName(SoundIds2.DOMINO_CLICK));
            Assert.Equal("sddeluxe_click_spin", loc.GetSoundName(SE.SDDELUXE_CLICK_SPIN));
            // Game 20's keys are the rows of its own sound table, read as the other games' are.
            Assert.Equal(new[] { 1, 2 }, LMMonoSingleton<GameRes>.GetInstance().GetTableItems<Sound_SDDeluxeItem>().Select(r => r.mSoundID));
        }

        [Fact]
        public void TheLobbyLoadsTheChatPhrasesOfEachGame()
        {
            LobbyManager lobby = LMMonoSingleton<LobbyManager>.GetInstance();
            lobby.Init();

            // Game "4" has four phrases; the first one's mLocID, cast to a key, gives its greeting
            // text.
            List<ChadraviVelItem> phrases = lobby.GetItemsByGameId("4");
            Assert.Equal(4, phrases.Count);
            Assert.Equal("Hello!", LocManager.GetInstance().GetText((LocKeys)phrases[0].mLocID));
        }
    }
}
