/*
 * Maps integer card ids to card images, suit sign sprites and rank text. An id puts the suit in a
 * band of 16: 1–13, 17–29, 33–45 and 49–61. The rank is the offset inside that band. Each method
 * first finds the band the id falls in. The loaders then subtract the band base to get a rank from
 * 1 to 13 and build a Resources path from the rank plus a suit suffix. The suit sign methods pick
 * one sprite per band, and the rank methods turn the rank into A, 2–10, J, Q or K. Every method is
 * static and keeps no state, so calls can come in any order.
 */
using UnityEngine;

public class CardResources
{
    /// <summary>
    /// Chooses the sign sprite from the Color folder by the id's band alone, so ids 3 and 13 give
    /// the same sprite.
    /// </summary>
    public static Sprite GetSuitSignSprite(int poker)
    {
        string bg = string.Empty;

        // Bands sit 16 apart with three unused ids between them (14–16, 30–32, 46–48). Those ids,
        // and any id below 1 or above 61, match no branch.
        if (poker >= 1 && poker <= 13)          //方片
        {
            bg = "tips_sign_flush3";
        }
        else if (poker >= 17 && poker <= 29)    //红桃
        {
            bg = "tips_sign_flush";
        }
        else if (poker >= 33 && poker <= 45)     // 梅花
        {
            bg = "tips_sign_flush4";
        }
        else if (poker >= 49 && poker <= 61)     // 黑桃
        {
            bg = "tips_sign_flush2";
        }

        // Resources.Load gives null when no asset exists at the path, and the as cast gives null
        // for a non-Sprite asset, so callers must handle a null result.
        return Resources.Load("Color/" + bg, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Loads the large card face from the PokerBig folder. The asset name is the rank followed by
    /// the suit suffix.
    /// </summary>
    public static Texture LoadBigCardTexture(int poker)
    {
        Texture result = null;
        int pokerType = 0;
        string pokerTypeIndex = string.Empty;

        if (poker >= 1 && poker <= 13)          //方片
        {
            pokerType = poker;
            pokerTypeIndex = "_square";
        }
        else if (poker >= 17 && poker <= 29)    //红桃
        {
            // Subtracting the band base gives a rank from 1 to 13. For example, id 20 gives 20 -
            // 16 = 4 with suffix _red, so the path becomes PokerBig/4_red.
            pokerType = poker - 16;
            pokerTypeIndex = "_red";
        }
        else if (poker >= 33 && poker <= 45)     // 梅花
        {
            pokerType = poker - 32;
            pokerTypeIndex = "_blossom";
        }
        else if (poker >= 49 && poker <= 61)     // 黑桃
        {
            pokerType = poker - 48;
            pokerTypeIndex = "_black";
        }

        // Both values are set only inside a matching band. An id such as 0, 14 or 62 therefore
        // returns null here before any load is tried.
        if (pokerType == 0 || pokerTypeIndex.Length == 0)
        {
            return null;
        }

        // The int joins the string with default formatting, so id 42 gives rank 10 and the path
        // PokerBig/10_blossom.
        result = Resources.Load("PokerBig/" + pokerType + pokerTypeIndex, typeof(Texture)) as Texture;

        return result;
    }

    /// <summary>
    /// Uses the same mapping and folder as LoadBigCardTexture and gives the same result for every
    /// id.
    /// </summary>
    public static Texture LoadBigCardTextureById(int poker)
    {
        Texture result = null;
        int pokerType = 0;
        string pokerTypeIndex = string.Empty;

        if (poker >= 1 && poker <= 13)          //方片
        {
            pokerType = poker;
            pokerTypeIndex = "_square";
        }
        else if (poker >= 17 && poker <= 29)    //红桃
        {
            pokerType = poker - 16;
            pokerTypeIndex = "_red";
        }
        else if (poker >= 33 && poker <= 45)     // 梅花
        {
            pokerType = poker - 32;
            pokerTypeIndex = "_blossom";
        }
        else if (poker >= 49 && poker <= 61)     // 黑桃
        {
            pokerType = poker - 48;
            pokerTypeIndex = "_black";
        }

        if (pokerType == 0 || pokerTypeIndex.Length == 0)
        {
            return null;
        }

        result = Resources.Load("PokerBig/" + pokerType + pokerTypeIndex, typeof(Texture)) as Texture;

        return result;
    }

    /// <summary>
    /// Uses the same mapping as the big-card loaders but reads from the Poker folder and asks for a
    /// Sprite. For example, id 49 gives 49 - 48 = 1 and the path Poker/1_black.
    /// </summary>
    public static Sprite LoadCardSprite(int poker)
    {
        Sprite result = null;
        int pokerType = 0;
        string pokerTypeIndex = string.Empty;

        if (poker >= 1 && poker <= 13)          //方片
        {
            pokerType = poker;
            pokerTypeIndex = "_square";
        }
        else if (poker >= 17 && poker <= 29)    //红桃
        {
            pokerType = poker - 16;
            pokerTypeIndex = "_red";
        }
        else if (poker >= 33 && poker <= 45)     // 梅花
        {
            pokerType = poker - 32;
            pokerTypeIndex = "_blossom";
        }
        else if (poker >= 49 && poker <= 61)     // 黑桃
        {
            pokerType = poker - 48;
            pokerTypeIndex = "_black";
        }

        if (pokerType == 0 || pokerTypeIndex.Length == 0)
        {
            return null;
        }

        result = Resources.Load("Poker/" + pokerType + pokerTypeIndex, typeof(Sprite)) as Sprite;

        return result;
    }

    /// <summary>
    /// Reads the same Poker folder path as LoadCardSprite but asks for a Texture. If the asset
    /// there is not a Texture, the cast gives null.
    /// </summary>
    public static Texture LoadCardTexture(int poker)
    {
        Texture result = null;
        int pokerType = 0;
        string pokerTypeIndex = string.Empty;

        if (poker >= 1 && poker <= 13)          //方片
        {
            pokerType = poker;
            pokerTypeIndex = "_square";
        }
        else if (poker >= 17 && poker <= 29)    //红桃
        {
            pokerType = poker - 16;
            pokerTypeIndex = "_red";
        }
        else if (poker >= 33 && poker <= 45)     // 梅花
        {
            pokerType = poker - 32;
            pokerTypeIndex = "_blossom";
        }
        else if (poker >= 49 && poker <= 61)     // 黑桃
        {
            pokerType = poker - 48;
            pokerTypeIndex = "_black";
        }

        if (pokerType == 0 || pokerTypeIndex.Length == 0)
        {
            return null;
        }

        result = Resources.Load("Poker/" + pokerType + pokerTypeIndex, typeof(Texture)) as Texture;

        return result;
    }

    /// <summary>
    /// Gives the same sprite as GetSuitSignSprite for every id.
    /// </summary>
    public static Sprite LoadSuitSignSprite(int poker)
    {
        string bg = string.Empty;

        if (poker >= 1 && poker <= 13)          //方片
        {
            bg = "tips_sign_flush3";
        }
        else if (poker >= 17 && poker <= 29)    //红桃
        {
            bg = "tips_sign_flush";
        }
        else if (poker >= 33 && poker <= 45)     // 梅花
        {
            bg = "tips_sign_flush4";
        }
        else if (poker >= 49 && poker <= 61)     // 黑桃
        {
            bg = "tips_sign_flush2";
        }

        return Resources.Load("Color/" + bg, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Gives the same result as LoadCardTexture for every id.
    /// </summary>
    public static Texture LoadCardTextureById(int poker)
    {
        Texture result = null;
        int pokerType = 0;
        string pokerTypeIndex = string.Empty;

        if (poker >= 1 && poker <= 13)          //方片
        {
            pokerType = poker;
            pokerTypeIndex = "_square";
        }
        else if (poker >= 17 && poker <= 29)    //红桃
        {
            pokerType = poker - 16;
            pokerTypeIndex = "_red";
        }
        else if (poker >= 33 && poker <= 45)     // 梅花
        {
            pokerType = poker - 32;
            pokerTypeIndex = "_blossom";
        }
        else if (poker >= 49 && poker <= 61)     // 黑桃
        {
            pokerType = poker - 48;
            pokerTypeIndex = "_black";
        }

        if (pokerType == 0 || pokerTypeIndex.Length == 0)
        {
            return null;
        }

        result = Resources.Load("Poker/" + pokerType + pokerTypeIndex, typeof(Texture)) as Texture;

        return result;
    }

    /// <summary>
    /// Turns a card id into rank text. For example, id 59 is in the fourth band and 59 - 48 = 11,
    /// so it returns J. Id 26 gives 26 - 16 = 10, returned as the digits 10.
    /// </summary>
    public static string GetRankText(int poker)
    {
        string nums = string.Empty;

        int count = 0;

        if (poker >= 1 && poker <= 13)          //方片
        {
            count = poker;
        }
        else if (poker >= 17 && poker <= 29)    //红桃
        {
            count = poker - 16;
        }
        else if (poker >= 33 && poker <= 45)     // 梅花
        {
            count = poker - 32;
        }
        else if (poker >= 49 && poker <= 61)     // 黑桃
        {
            count = poker - 48;
        }

        // An id outside all bands leaves count at 0, which no branch accepts, so nums keeps its
        // initial value.
        if (count == 1)
        {
            nums = "A";
        }
        else if (count <= 10 && count > 1)
        {
            nums = count + "";
        }
        else if (count == 11)
        {
            nums = "J";
        }
        else if (count == 12)
        {
            nums = "Q";
        }
        else if (count == 13)
        {
            nums = "K";
        }

        return nums;
    }

    /// <summary>
    /// Gives the same text as GetRankText for every id.
    /// </summary>
    public static string GetRankLabel(int poker)
    {
        string nums = string.Empty;

        int count = 0;

        if (poker >= 1 && poker <= 13)          //方片
        {
            count = poker;
        }
        else if (poker >= 17 && poker <= 29)    //红桃
        {
            count = poker - 16;
        }
        else if (poker >= 33 && poker <= 45)     // 梅花
        {
            count = poker - 32;
        }
        else if (poker >= 49 && poker <= 61)     // 黑桃
        {
            count = poker - 48;
        }

        if (count == 1)
        {
            nums = "A";
        }
        else if (count <= 10 && count > 1)
        {
            nums = count + "";
        }
        else if (count == 11)
        {
            nums = "J";
        }
        else if (count == 12)
        {
            nums = "Q";
        }
        else if (count == 13)
        {
            nums = "K";
        }

        return nums;
    }

    /// <summary>
    /// Gives the same sprite as LoadCardSprite for every id.
    /// </summary>
    public static Sprite LoadCardSpriteById(int poker)
    {
        Sprite result = null;
        int pokerType = 0;
        string pokerTypeIndex = string.Empty;

        if (poker >= 1 && poker <= 13)          //方片
        {
            pokerType = poker;
            pokerTypeIndex = "_square";
        }
        else if (poker >= 17 && poker <= 29)    //红桃
        {
            pokerType = poker - 16;
            pokerTypeIndex = "_red";
        }
        else if (poker >= 33 && poker <= 45)     // 梅花
        {
            pokerType = poker - 32;
            pokerTypeIndex = "_blossom";
        }
        else if (poker >= 49 && poker <= 61)     // 黑桃
        {
            pokerType = poker - 48;
            pokerTypeIndex = "_black";
        }

        if (pokerType == 0 || pokerTypeIndex.Length == 0)
        {
            return null;
        }

        result = Resources.Load("Poker/" + pokerType + pokerTypeIndex, typeof(Sprite)) as Sprite;

        return result;
    }
}
