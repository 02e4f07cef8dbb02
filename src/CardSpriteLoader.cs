using UnityEngine;

/// <summary>
/// Card codes hold the suit in blocks of 16: 1–13 "_square", 17–29 "_red", 33–45 "_blossom", 49–61
/// "_black". The rank is the code minus 0, 16, 32 or 48.
/// </summary>
public class CardSpriteLoader
{

    public static Texture LoadBigCardTexture(int i)
    {
        Texture tt = null;
        int hh = 0;
        string hz = string.Empty;
        if (i >= 1 && i <= 13)
        {
            hh = i;
            hz = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            hh = i - 16;
            hz = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            hh = i - 32;
            hz = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            hh = i - 48;
            hz = "_black";
        }

        // Codes outside the four blocks, such as 0, 14–16 or anything above 61, return null
        // without touching Resources.
        if (hh == 0 || hz.Length == 0)
        {
            return null;
        }

        // For example, code 20 gives rank 4 and the path "PokerBig/4_red".
        tt = Resources.Load("PokerBig/" + hh + hz, typeof(Texture)) as Texture;
        return tt;
    }

    public static Texture LoadCardTexture(int i)
    {
        Texture tt = null;
        int hh = 0;
        string hz = string.Empty;
        if (i >= 1 && i <= 13)
        {
            hh = i;
            hz = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            hh = i - 16;
            hz = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            hh = i - 32;
            hz = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            hh = i - 48;
            hz = "_black";
        }

        if (hh == 0 || hz.Length == 0)
        {
            return null;
        }

        // This uses the same naming as the big faces, but from the "Poker" folder. For example, 49
        // loads "Poker/1_black".
        tt = Resources.Load("Poker/" + hh + hz, typeof(Texture)) as Texture;
        return tt;
    }

    /// <summary>
    /// The suit icon is picked by the same four code blocks as the card faces.
    /// </summary>
    public static Sprite LoadSuitSprite(int poker)
    {
        string rt = string.Empty;
        if (poker >= 1 && poker <= 13)
        {
            rt = "tips_sign_flush3";
        }
        else if (poker >= 17 && poker <= 29)
        {
            rt = "tips_sign_flush";
        }
        else if (poker >= 33 && poker <= 45)
        {
            rt = "tips_sign_flush4";
        }
        else if (poker >= 49 && poker <= 61)
        {
            rt = "tips_sign_flush2";
        }

        // An unmatched code leaves rt empty, so the path becomes just "Color/".
        return Resources.Load("Color/" + rt, typeof(Sprite)) as Sprite;
    }

    public static Sprite LoadCardSprite(int i)
    {
        Sprite sss = null;
        int hh = 0;
        string hz = string.Empty;
        if (i >= 1 && i <= 13)
        {
            hh = i;
            hz = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            hh = i - 16;
            hz = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            hh = i - 32;
            hz = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            hh = i - 48;
            hz = "_black";
        }

        if (hh == 0 || hz.Length == 0)
        {
            return null;
        }
        // The type argument asks for a Sprite, so the asset under this path has to be imported as
        // a sprite. Otherwise the cast yields null.
        sss = Resources.Load("Poker/" + hh + hz, typeof(Sprite)) as Sprite;
        return sss;

    }

    public static string GetRankLabel(int hhh)
    {
        string rt = string.Empty;
        int hh = 0;
        if (hhh >= 1 && hhh <= 13)
        {
            hh = hhh;
        }
        else if (hhh >= 17 && hhh <= 29)
        {
            hh = hhh - 16;
        }
        else if (hhh >= 33 && hhh <= 45)
        {
            hh = hhh - 32;
        }
        else if (hhh >= 49 && hhh <= 61)
        {
            hh = hhh - 48;
        }

        // Ranks map to A, 2–10, J, Q and K. For example, 43 gives rank 11 and "J". Codes outside
        // the blocks leave rank 0 and return an empty string.
        if (hh == 1)
        {
            rt = "A";
        }
        else if (hh <= 10 && hh > 1)
        {
            rt = hh.ToString();
        }
        else if (hh == 11)
        {
            rt = "J";
        }
        else if (hh == 12)
        {
            rt = "Q";
        }
        else if (hh == 13)
        {
            rt = "K";
        }

        return rt;
    }

    public static Sprite LoadCardSpriteAsset(int i)
    {
        Sprite tt = null;
        int hh = 0;
        string hz = string.Empty;
        if (i >= 1 && i <= 13)
        {
            hh = i;
            hz = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            hh = i - 16;
            hz = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            hh = i - 32;
            hz = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            hh = i - 48;
            hz = "_black";
        }

        if (hh == 0 || hz.Length == 0)
        {
            return null;
        }

        tt = Resources.Load("Poker/" + hh + hz, typeof(Sprite)) as Sprite;
        return tt;
    }

    /// <summary>
    /// This resolves the same "Poker" path as LoadCardTexture, so both return the same asset for a
    /// code.
    /// </summary>
    public static Texture LoadSmallCardTexture(int i)
    {
        Texture tt = null;
        int hh = 0;
        string hz = string.Empty;
        if (i >= 1 && i <= 13)
        {
            hh = i;
            hz = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            hh = i - 16;
            hz = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            hh = i - 32;
            hz = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            hh = i - 48;
            hz = "_black";
        }

        if (hh == 0 || hz.Length == 0)
        {
            return null;
        }

        tt = Resources.Load("Poker/" + hh + hz, typeof(Texture)) as Texture;
        return tt;
    }

    /// <summary>
    /// This resolves the same "PokerBig" path as LoadBigCardTexture.
    /// </summary>
    public static Texture LoadBigCardTextureByValue(int i)
    {
        Texture tt = null;
        int hh = 0;
        string hz = string.Empty;
        if (i >= 1 && i <= 13)
        {
            hh = i;
            hz = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            hh = i - 16;
            hz = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            hh = i - 32;
            hz = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            hh = i - 48;
            hz = "_black";
        }

        if (hh == 0 || hz.Length == 0)
        {
            return null;
        }

        tt = Resources.Load("PokerBig/" + hh + hz, typeof(Texture)) as Texture;
        return tt;
    }

    /// <summary>
    /// This gives the same result as LoadSuitSprite for every code.
    /// </summary>
    public static Sprite LoadSuitSpriteAsset(int card)
    {
        return LoadSuitSprite(card);
    }

    public static string GetRankText(int local)
    {
        string rt = string.Empty;
        int hh = 0;
        if (local >= 1 && local <= 13)
        {
            hh = local;
        }
        else if (local >= 17 && local <= 29)
        {
            hh = local - 16;
        }
        else if (local >= 33 && local <= 45)
        {
            hh = local - 32;
        }
        else if (local >= 49 && local <= 61)
        {
            hh = local - 48;
        }

        // The labels match GetRankLabel, for example code 61 gives rank 13 and "K".
        if (hh == 1)
        {
            rt = "A";
        }
        else if (hh <= 10 && hh > 1)
        {
            rt = hh.ToString();
        }
        else if (hh == 11)
        {
            rt = "J";
        }
        else if (hh == 12)
        {
            rt = "Q";
        }
        else if (hh == 13)
        {
            rt = "K";
        }

        return rt;
    }

}
