/*
 * Maps an integer card code to a rank from 1 to 13 and a suit, then loads the matching card art,
 * suit icon or rank text. Codes come in four blocks of thirteen spaced sixteen apart (1–13, 17–29,
 * 33–45, 49–61). The rank is the code minus the block start, and the block picks a suit suffix
 * such as "_red". Every loader repeats the same branch chain on its own. Card art comes from the
 * "Poker/" or "PokerBig/" folders under Resources, and suit icons come from "Color/".
 */
using UnityEngine;

public class CardSpriteLoader
{

    /// <summary>
    /// Loads the large texture for a card code from "PokerBig/". Example: code 35 falls in the
    /// 33–45 block, so the rank is 35 - 32 = 3 and the path is "PokerBig/3_blossom". Codes outside
    /// the four blocks, such as 0, 14–16 or 62, return null without touching Resources.
    /// </summary>
    public static Texture LoadBigCardTexture(int i)
    {
        int rank = 0;
        string suitSuffix = string.Empty;
        if (i >= 1 && i <= 13)
        {
            rank = i;
            suitSuffix = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            rank = i - 16;
            suitSuffix = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            rank = i - 32;
            suitSuffix = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            rank = i - 48;
            suitSuffix = "_black";
        }

        // Both variables keep their defaults exactly when no block matched, so this returns null
        // for every code outside the four ranges.
        if (rank == 0 || suitSuffix.Length == 0)
        {
            return null;
        }

        // Resources.Load returns null when no asset exists at the path, and the as cast also
        // yields null for an asset that is not a Texture, so callers must handle null even for
        // valid codes.
        return Resources.Load("PokerBig/" + rank + suitSuffix, typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Uses the same mapping as LoadBigCardTexture but reads the normal-size art from "Poker/". For
    /// example, code 49 gives rank 1 and the path "Poker/1_black".
    /// </summary>
    public static Texture LoadCardTexture(int i)
    {
        int rank = 0;
        string suitSuffix = string.Empty;
        if (i >= 1 && i <= 13)
        {
            rank = i;
            suitSuffix = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            rank = i - 16;
            suitSuffix = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            rank = i - 32;
            suitSuffix = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            rank = i - 48;
            suitSuffix = "_black";
        }

        if (rank == 0 || suitSuffix.Length == 0)
        {
            return null;
        }

        return Resources.Load("Poker/" + rank + suitSuffix, typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Picks a suit icon from the block alone, so every card of one suit shares one sprite. For
    /// example, codes 17 and 29 both load "Color/tips_sign_flush". Unlike the card loaders, it has
    /// no null guard before loading.
    /// </summary>
    public static Sprite LoadSuitSprite(int poker)
    {
        string iconName = string.Empty;
        if (poker >= 1 && poker <= 13)
        {
            iconName = "tips_sign_flush3";
        }
        else if (poker >= 17 && poker <= 29)
        {
            iconName = "tips_sign_flush";
        }
        else if (poker >= 33 && poker <= 45)
        {
            iconName = "tips_sign_flush4";
        }
        else if (poker >= 49 && poker <= 61)
        {
            iconName = "tips_sign_flush2";
        }

        // An unmatched code leaves iconName empty, so the path becomes just "Color/".
        return Resources.Load("Color/" + iconName, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Loads the card face as a Sprite rather than a Texture from "Poker/", so the asset must be
    /// imported as a sprite for the cast to succeed. For example, code 61 gives 61 - 48 = 13 and
    /// the path "Poker/13_black".
    /// </summary>
    public static Sprite LoadCardSprite(int i)
    {
        int rank = 0;
        string suitSuffix = string.Empty;
        if (i >= 1 && i <= 13)
        {
            rank = i;
            suitSuffix = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            rank = i - 16;
            suitSuffix = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            rank = i - 32;
            suitSuffix = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            rank = i - 48;
            suitSuffix = "_black";
        }

        if (rank == 0 || suitSuffix.Length == 0)
        {
            return null;
        }
        return Resources.Load("Poker/" + rank + suitSuffix, typeof(Sprite)) as Sprite;

    }

    /// <summary>
    /// Turns a card code into its rank text: 1 gives "A", 2–10 give their digits, and 11–13 give
    /// "J", "Q", "K". Example: 27 is in the 17–29 block and 27 - 16 = 11, so it returns "J". An
    /// unmatched code leaves rank at 0, no label branch fires, and the result is an empty string
    /// rather than null.
    /// </summary>
    public static string GetRankLabel(int card)
    {
        string label = string.Empty;
        int rank = 0;
        if (card >= 1 && card <= 13)
        {
            rank = card;
        }
        else if (card >= 17 && card <= 29)
        {
            rank = card - 16;
        }
        else if (card >= 33 && card <= 45)
        {
            rank = card - 32;
        }
        else if (card >= 49 && card <= 61)
        {
            rank = card - 48;
        }

        if (rank == 1)
        {
            label = "A";
        }
        else if (rank <= 10 && rank > 1)
        {
            label = rank.ToString();
        }
        else if (rank == 11)
        {
            label = "J";
        }
        else if (rank == 12)
        {
            label = "Q";
        }
        else if (rank == 13)
        {
            label = "K";
        }

        return label;
    }

    /// <summary>
    /// Gives the same result as LoadCardSprite for every code, with the same ranges, the same
    /// "Poker/" path and the same Sprite type.
    /// </summary>
    public static Sprite LoadCardSpriteAsset(int i)
    {
        int rank = 0;
        string suitSuffix = string.Empty;
        if (i >= 1 && i <= 13)
        {
            rank = i;
            suitSuffix = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            rank = i - 16;
            suitSuffix = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            rank = i - 32;
            suitSuffix = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            rank = i - 48;
            suitSuffix = "_black";
        }

        if (rank == 0 || suitSuffix.Length == 0)
        {
            return null;
        }

        return Resources.Load("Poker/" + rank + suitSuffix, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Reads the same "Poker/" path as LoadCardTexture, so both return the same asset for a given
    /// code.
    /// </summary>
    public static Texture LoadSmallCardTexture(int i)
    {
        int rank = 0;
        string suitSuffix = string.Empty;
        if (i >= 1 && i <= 13)
        {
            rank = i;
            suitSuffix = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            rank = i - 16;
            suitSuffix = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            rank = i - 32;
            suitSuffix = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            rank = i - 48;
            suitSuffix = "_black";
        }

        if (rank == 0 || suitSuffix.Length == 0)
        {
            return null;
        }

        return Resources.Load("Poker/" + rank + suitSuffix, typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Behaves exactly like LoadBigCardTexture, loading from "PokerBig/" and returning null for
    /// unmatched codes.
    /// </summary>
    public static Texture LoadBigCardTextureByValue(int i)
    {
        int rank = 0;
        string suitSuffix = string.Empty;
        if (i >= 1 && i <= 13)
        {
            rank = i;
            suitSuffix = "_square";
        }
        else if (i >= 17 && i <= 29)
        {
            rank = i - 16;
            suitSuffix = "_red";
        }
        else if (i >= 33 && i <= 45)
        {
            rank = i - 32;
            suitSuffix = "_blossom";
        }
        else if (i >= 49 && i <= 61)
        {
            rank = i - 48;
            suitSuffix = "_black";
        }

        if (rank == 0 || suitSuffix.Length == 0)
        {
            return null;
        }

        return Resources.Load("PokerBig/" + rank + suitSuffix, typeof(Texture)) as Texture;
    }

    /// <summary>
    /// Forwards to LoadSuitSprite, so it inherits the bare "Color/" path for unmatched codes.
    /// </summary>
    public static Sprite LoadSuitSpriteAsset(int card)
    {
        return LoadSuitSprite(card);
    }

    /// <summary>
    /// Uses the same mapping as GetRankLabel. For example, 50 gives 50 - 48 = 2 and returns "2",
    /// while 16 returns an empty string.
    /// </summary>
    public static string GetRankText(int card)
    {
        string label = string.Empty;
        int rank = 0;
        if (card >= 1 && card <= 13)
        {
            rank = card;
        }
        else if (card >= 17 && card <= 29)
        {
            rank = card - 16;
        }
        else if (card >= 33 && card <= 45)
        {
            rank = card - 32;
        }
        else if (card >= 49 && card <= 61)
        {
            rank = card - 48;
        }

        if (rank == 1)
        {
            label = "A";
        }
        else if (rank <= 10 && rank > 1)
        {
            label = rank.ToString();
        }
        else if (rank == 11)
        {
            label = "J";
        }
        else if (rank == 12)
        {
            label = "Q";
        }
        else if (rank == 13)
        {
            label = "K";
        }

        return label;
    }

}
