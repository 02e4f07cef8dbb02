using System.Collections.Generic;
using System.Linq;
using FenbeNex;
using Xunit;

namespace Game.Tests
{
    public class LocTests : EngineTest
    {
        [Fact]
        public void GivesTheTableTextForAKeyAndForAServerReasonCode()
        {
            LocManager loc = LMMonoSingleton<LocManager>.GetInstance();

            Assert.Equal("Settings", loc.GetText(LocKeys.KEY_SETTING_TITLE));
            // The login error code 329 and the kick / room-enter reason codes are numbers of the
            // same table, cast as LobbyManager does.
            Assert.Equal(loc.GetText(LocKeys.KEY_VERSION_IS_OLD), loc.GetText((LocKeys)int.Parse("329")));
            // The lobby's card-type names: 153 + type - 1 (type 2 is one pair).
            Assert.Equal("One Pair", loc.GetText((LocKeys)(153 + 2 - 1)));
            // Each key enum reads its own table; an unknown number gives an empty text.
            Assert.Equal("Big Series", loc.GetText((LocKeys2)78));
            Assert.Contains("{GAMENAME}", loc.GetText(LocKeys.KEY_LOAD_SCENE_ERROR));
            Assert.Equal(string.Empty, loc.GetText((LocKeys)9999));
            // The profile page shows it when the confirmation differs from the new password.
            Assert.Equal("The confirmation does not match the new password.", loc.GetText(LocKeys.KEY_PROFILE_CHECK_OLD_AND_NEW));
        }

        [Fact]
        public void GivesSoundNames()
        {
            LocManager loc = LocManager.GetInstance();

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

            List<ChadraviVelItem> phrases = lobby.GetItemsByGameId("4");
            Assert.Equal(4, phrases.Count);
            Assert.Equal("Hello!", LocManager.GetInstance().GetText((LocKeys)phrases[0].mLocID));
        }
    }
}
