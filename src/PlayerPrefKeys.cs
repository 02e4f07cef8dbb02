/*
 * Holds shared static lookups: a fifteen-entry palette returned either as Unity Color values or as
 * hex strings, rich-text wrapping built on the hex form, preference key strings, game-type enum
 * names and localized game titles. Each lookup is a switch, so nothing must be set up or called
 * first, and no state is shared between calls except the public key and name fields. Indices or
 * ids outside the handled cases fall back to opaque white or to an empty string rather than
 * throwing. The localized title methods fetch the LocManager singleton on every request.
 */
using UnityEngine;
using System;

/// <summary>
/// Has only static members and no instance state, but it is not declared static, so it can still be
/// instantiated.
/// </summary>
public class PlayerPrefKeys
{


    /// <summary>
    /// Maps index 1 through 15 to a fixed opaque palette color with channels in Unity's 0 to 1
    /// range. Every other index, including 0 and negatives, keeps the white start value because the
    /// switch has no default. Returns the same values as GetColorByIndex, so a palette change has
    /// to be made in both.
    /// </summary>
    public static Color GetColor(int index)
    {
        Color result = new Color(1f, 1f, 1f, 1f);

        switch (index)
        {
            case 1:
                result = new Color(0.9019608f, 0.80784315f, 0.5803922f, 1f);//cream
                break;
            case 2:
                result = new Color(1, 0.8745098f, 0.23921569f, 1);//yellow
                break;
            case 3:
                result = new Color(0.047058824f, 0.38039216f, 0.23921569f, 1f);//forest
                break;
            case 4:
                result = new Color(0.54901963f, 0.16470589f, 0.03137255f, 1f);
                break;
            case 5:
                result = new Color(0.58431375f, 0.4f, 0.043137256f, 1f);
                break;
            case 6:
                result = new Color(0.99215686f, 0.95686275f, 0.62352943f, 1f);
                break;
            case 7:
                result = new Color(0.53333336f, 0.53333336f, 0.53333336f, 1f);
                break;
            case 8:
                result = new Color(0.84705883f, 0.14509805f, 0.11764706f, 1f);
                break;
            case 9:
                result = new Color(0.24313726f, 0.7529412f, 0.039215688f, 1f);
                break;
            case 10:
                result = new Color(0.3372549f, 0.26666668f, 0.16078432f, 1f);
                break;
            case 11:
                result = new Color(0.8352941f, 0.54509807f, 0.16862746f, 1f);
                break;
            case 12:
                result = new Color(1f, 0.72156864f, 0.32156864f, 1f);
                break;
            case 13:
                result = new Color(0.99607843f, 0.9254902f, 0.43137255f, 1f);
                break;
            case 14:
                result = new Color(0.36862746f, 0.047058824f, 0.03529412f, 1f);
                break;
            case 15:
                result = new Color(0.09019608f, 0.27058825f, 0.019607844f, 1f);
                break;

        }

        return result;
    }

    /// <summary>
    /// String form of the palette as #rrggbbaa, which Unity rich text accepts. Unmatched indices
    /// return "#FFFFFFFF". GetHexColorByIndex holds the same table, and the colorize helpers read
    /// that one, not this.
    /// </summary>
    public static string GetHexColor(int index)
    {
        string result = "#FFFFFFFF";

        switch (index)
        {
            case 1:
                result = "#e6ce94ff";
                break;
            case 2:
                result = "#ffdf3dff";
                break;
            case 3:
                result = "#0c6105ff";
                break;
            case 4:
                result = "#8c2a08ff";
                break;
            case 5:
                result = "#95660bff";
                break;
            case 6:
                result = "#fdf49fff";
                break;
            case 7:
                result = "#888888ff";
                break;
            case 8:
                result = "#d8231eff";
                break;
            case 9:
                result = "#3ec00aff";
                break;
            case 10:
                result = "#564429ff";
                break;
            case 11:
                result = "#d58b2bff";
                break;
            case 12:
                result = "#ffb852ff";
                break;
            case 13:
                result = "#feec6eff";
                break;
            case 14:
                result = "#5e0c09ff";
                break;
            case 15:
                result = "#174505ff";
                break;

        }

        return result;
    }



    /// <summary>
    /// These are plain static fields, not readonly or const, so an assignment anywhere changes the
    /// key that every later caller reads. Editing a value changes which stored entry any lookup
    /// made with it addresses.
    /// </summary>
    public static string SettingSoundKey = "_SETTING_SOUND_";
    public static string SettingMusicKey = "_SETTING_MUSIC_";
    public static string LoginUsernameKey = "_LOGIN_USERNAME_";
    public static string LoginPasswordKey = "_LOGIN_PASSWORD_";
    public static string LanguageTagKey = "_LANGUAGE_TAG_";
    public static string LoginLogoUrlKey = "_LOGIN_LOGOURL_";

    /// <summary>
    /// The explicit numbers leave gaps (6, 7, 8, 14, 17 and so on), so values cannot serve as dense
    /// array indices. End is 41, one above Lottery, and is the largest member.
    /// </summary>
    internal enum GameTypeKeys
    {
        None = 0,
        SevenPoker=6,
        NumberGame = 7,
        BandarDaDu = 8,
        Big2 = 14,
        SlotMachine = 17,
        TelriVex = 18,
        SuperDragon = 19,
        SuperDragonDeluxe = 20,
        FiveJoker = 30,
        Lottery = 40,
        End = 41,
    }

    /// <summary>
    /// Unlike the key fields above, these are readonly, so they stay fixed after type
    /// initialization. Each value equals its field name without the Name suffix.
    /// </summary>
    public static readonly string NumberGameName = "NumberGame";
    public static readonly string SevenPokerName = "SevenPoker";
    public static readonly string BandarDaDuName = "BandarDaDu";
    public static readonly string Big2Name = "Big2";
    public static readonly string SlotMachineName = "SlotMachine";
    public static readonly string TestName = "Test";
    public static readonly string FiveJokerName = "FiveJoker";
    public static readonly string LotteryName = "Lottery";


    /// <summary>
    /// Holds the same table as GetColor. For example, index 4 yields (0.549, 0.165, 0.031, 1), and
    /// index 16 falls through to white.
    /// </summary>
    public static Color GetColorByIndex(int index)
    {
        Color result = new Color(1f, 1f, 1f, 1f);

        switch (index)
        {
            case 1:
                result = new Color(0.9019608f, 0.80784315f, 0.5803922f, 1f);//cream
                break;
            case 2:
                result = new Color(1, 0.8745098f, 0.23921569f, 1);//yellow
                break;
            case 3:
                result = new Color(0.047058824f, 0.38039216f, 0.23921569f, 1f);//forest
                break;
            case 4:
                result = new Color(0.54901963f, 0.16470589f, 0.03137255f, 1f);
                break;
            case 5:
                result = new Color(0.58431375f, 0.4f, 0.043137256f, 1f);
                break;
            case 6:
                result = new Color(0.99215686f, 0.95686275f, 0.62352943f, 1f);
                break;
            case 7:
                result = new Color(0.53333336f, 0.53333336f, 0.53333336f, 1f);
                break;
            case 8:
                result = new Color(0.84705883f, 0.14509805f, 0.11764706f, 1f);
                break;
            case 9:
                result = new Color(0.24313726f, 0.7529412f, 0.039215688f, 1f);
                break;
            case 10:
                result = new Color(0.3372549f, 0.26666668f, 0.16078432f, 1f);
                break;
            case 11:
                result = new Color(0.8352941f, 0.54509807f, 0.16862746f, 1f);
                break;
            case 12:
                result = new Color(1f, 0.72156864f, 0.32156864f, 1f);
                break;
            case 13:
                result = new Color(0.99607843f, 0.9254902f, 0.43137255f, 1f);
                break;
            case 14:
                result = new Color(0.36862746f, 0.047058824f, 0.03529412f, 1f);
                break;
            case 15:
                result = new Color(0.09019608f, 0.27058825f, 0.019607844f, 1f);
                break;

        }

        return result;
    }

    /// <summary>
    /// Both colorize helpers read this table. For example, index 8 gives "#d8231eff", while index 0
    /// or 16 gives the white default.
    /// </summary>
    public static string GetHexColorByIndex(int index)
    {
        string result = "#FFFFFFFF";

        switch (index)
        {
            case 1:
                result = "#e6ce94ff";
                break;
            case 2:
                result = "#ffdf3dff";
                break;
            case 3:
                result = "#0c6105ff";
                break;
            case 4:
                result = "#8c2a08ff";
                break;
            case 5:
                result = "#95660bff";
                break;
            case 6:
                result = "#fdf49fff";
                break;
            case 7:
                result = "#888888ff";
                break;
            case 8:
                result = "#d8231eff";
                break;
            case 9:
                result = "#3ec00aff";
                break;
            case 10:
                result = "#564429ff";
                break;
            case 11:
                result = "#d58b2bff";
                break;
            case 12:
                result = "#ffb852ff";
                break;
            case 13:
                result = "#feec6eff";
                break;
            case 14:
                result = "#5e0c09ff";
                break;
            case 15:
                result = "#174505ff";
                break;

        }

        return result;
    }


    /// <summary>
    /// Wraps text in a Unity rich-text color tag, so (2, "Win") becomes
    /// "&lt;color=#ffdf3dff&gt;Win&lt;/color&gt;". Text is inserted unescaped, so tags inside it
    /// stay active, and a null text puts nothing between the tags because string concatenation
    /// treats null as empty.
    /// </summary>
    public static string ColorizeText(int index, string text)
    {
        return "<color="+GetHexColorByIndex(index)+">"+text+"</color>";
    }

    /// <summary>
    /// Gives the same output as ColorizeText for every input, since both build the tag from
    /// GetHexColorByIndex.
    /// </summary>
    public static string ColorizeTextByIndex(int index, string text)
    {
        return "<color="+GetHexColorByIndex(index)+">"+text+"</color>";
    }

    /// <summary>
    /// Takes the game id as a decimal string and matches it exactly, so "04" or " 4" finds no case.
    /// Unknown ids and null return string.Empty, since a switch on a null string matches no case.
    /// Ids 4 and 6 join two localized texts, and the rest use one key.
    /// </summary>
    public static string GetLocalizedGameName(string gameId)
    {
        string result = string.Empty;

        switch (gameId)
        {
            case "4":
                // The two lookups are joined with a single space. If either lookup returns an
                // empty string, the space still remains in the result.
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_LOBBY_POKERITEM_TITLE) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_LOBBY_POKERITEM_VALUE);
                break;
            case "5":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME5_GAME_NAME_UP);
                break;
            case "6":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME6_GAMENAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME6_GAMENAME_DOWN);
                break;
            case "7":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME7_GAME_NAME);
                break;
            case "17":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_GAMENAME_FIVEDRAGON);
                break;
            case "18":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_NAME);
                break;
            case "19":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysGame19.KEY_GAME19_GAMENAME);
                break;
            case "20":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(Game20TextKey.KEY_GAME20_GAMENAME);
                break;
        }

        return result;
    }

    /// <summary>
    /// Has the same cases and results as GetLocalizedGameName. The argument is compared against the
    /// same numeric id strings, not against GameTypeKeys names, so "SevenPoker" returns
    /// string.Empty.
    /// </summary>
    public static string GetLocalizedGameNameFromKey(string gameKey)
    {
        string result = string.Empty;

        switch (gameKey)
        {
            case "4":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_LOBBY_POKERITEM_TITLE) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_LOBBY_POKERITEM_VALUE);
                break;
            case "5":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME5_GAME_NAME_UP);
                break;
            case "6":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME6_GAMENAME) + " " + LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME6_GAMENAME_DOWN);
                break;
            case "7":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys.KEY_GAME7_GAME_NAME);
                break;
            case "17":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(Game17TextKey.KEY_EVROLIA_GAMENAME_FIVEDRAGON);
                break;
            case "18":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysLorvivio.KEY_LORVIVIO_NAME);
                break;
            case "19":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeysGame19.KEY_GAME19_GAMENAME);
                break;
            case "20":
                result = LMMonoSingleton<LocManager>.GetInstance().GetText(Game20TextKey.KEY_GAME20_GAMENAME);
                break;
        }

        return result;
    }

    /// <summary>
    /// Returns member names ordered by underlying value: None, SevenPoker, NumberGame, BandarDaDu,
    /// Big2, SlotMachine, TelriVex, SuperDragon, SuperDragonDeluxe, FiveJoker, Lottery, End, twelve
    /// in all. A name's array position is not its enum value: SevenPoker sits at position 1 but
    /// equals 6, so converting back needs Enum.Parse, not the index.
    /// </summary>
    public static string[] GetGameIdNames()
    {
        return Enum.GetNames(typeof(GameTypeKeys));
    }

    /// <summary>
    /// Gives the same result as GetGameIdNames, including None and End, so a caller that lists
    /// games must filter those two itself if they should not appear.
    /// </summary>
    public static string[] GetGameIdNamesList()
    {
        return Enum.GetNames(typeof(GameTypeKeys));
    }
}
