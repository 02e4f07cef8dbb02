/*
 * Maps an integer card code to card art and rank text loaded through Unity's Resources folder.
 * Valid codes form four blocks of thirteen: 1–13, 17–29, 33–45 and 49–61, each starting one past a
 * multiple of 16. Each method subtracts the block's base to get a rank from 1 to 13, and picks a
 * suffix or tip-sprite name for that block. The loaders build a path such as "Poker/4_red", and
 * differ only in folder (Poker or PokerBig) and in the asset type they request. Every member is
 * static and none keeps state, so calls may come in any order.
 */
using UnityEngine;

public class CardResources2 {
    /// <summary>
    /// For code 20, rank is 20 - 16 = 4 and the suffix is "_red", giving "Poker/4_red". Codes that
    /// fall between or beyond the blocks, such as 0, 14–16 or 62, return null before any load.
    /// </summary>
    public static Sprite GetCardSprite(int cardCode) {
        Sprite sprite = null;
        int rank = 0;
        string suffix = string.Empty;
        if (cardCode >= 1 && cardCode <= 13) {
            rank = cardCode;
            suffix = "_square";
        } else if (cardCode >= 17 && cardCode <= 29) {
            rank = cardCode - 16;
            suffix = "_red";
        } else if (cardCode >= 33 && cardCode <= 45) {
            rank = cardCode - 32;
            suffix = "_blossom";
        } else if (cardCode >= 49 && cardCode <= 61) {
            rank = cardCode - 48;
            suffix = "_black";
        }
        // Rank and suffix are always set together, so either test alone shows that no range
        // matched.
        if (rank == 0 || suffix.Length == 0) {
            return null;
        }
        // The int rank is concatenated as decimal text. Resources.Load returns null when nothing
        // exists at the path, and the as cast gives null if the asset is not a Sprite, so callers
        // must handle null.
        sprite = Resources.Load("Poker/" + rank + suffix, typeof(Sprite)) as Sprite;
        return sprite;
    }
    /// <summary>
    /// Rank 1 becomes "A", 2–10 their digits, and 11–13 "J", "Q" and "K". For code 43, rank is 43 -
    /// 32 = 11, so the result is "J". An invalid code leaves rank at 0, which matches no branch, so
    /// the initial empty string is returned rather than null.
    /// </summary>
    public static string GetRankLabel(int cardCode) {
        string label = string.Empty;
        int rank = 0;
        if (cardCode >= 1 && cardCode <= 13) {
            rank = cardCode;
        } else if (cardCode >= 17 && cardCode <= 29) {
            rank = cardCode - 16;
        } else if (cardCode >= 33 && cardCode <= 45) {
            rank = cardCode - 32;
        } else if (cardCode >= 49 && cardCode <= 61) {
            rank = cardCode - 48;
        }
        if (rank == 1) {
            label = "A";
        } else if (rank <= 10 && rank > 1) {
            label = rank.ToString();
        } else if (rank == 11) {
            label = "J";
        } else if (rank == 12) {
            label = "Q";
        } else if (rank == 13) {
            label = "K";
        }
        return label;
    }
    /// <summary>
    /// Uses the same path rule as GetCardSprite but requests a Texture, returning null for an
    /// unknown code or a missing asset.
    /// </summary>
    public static Texture GetCardTexture(int cardCode) {
        Texture texture = null;
        int rank = 0;
        string suffix = string.Empty;
        if (cardCode >= 1 && cardCode <= 13) {
            rank = cardCode;
            suffix = "_square";
        } else if (cardCode >= 17 && cardCode <= 29) {
            rank = cardCode - 16;
            suffix = "_red";
        } else if (cardCode >= 33 && cardCode <= 45) {
            rank = cardCode - 32;
            suffix = "_blossom";
        } else if (cardCode >= 49 && cardCode <= 61) {
            rank = cardCode - 48;
            suffix = "_black";
        }
        if (rank == 0 || suffix.Length == 0) {
            return null;
        }
        texture = Resources.Load("Poker/" + rank + suffix, typeof(Texture)) as Texture;
        return texture;
    }
    /// <summary>
    /// Returns the same result as GetCardTexture for every code: same folder, path rule and asset
    /// type.
    /// </summary>
    public static Texture GetCardTextureFromPoker(int cardCode) {
        Texture texture = null;
        int rank = 0;
        string suffix = string.Empty;
        if (cardCode >= 1 && cardCode <= 13) {
            rank = cardCode;
            suffix = "_square";
        } else if (cardCode >= 17 && cardCode <= 29) {
            rank = cardCode - 16;
            suffix = "_red";
        } else if (cardCode >= 33 && cardCode <= 45) {
            rank = cardCode - 32;
            suffix = "_blossom";
        } else if (cardCode >= 49 && cardCode <= 61) {
            rank = cardCode - 48;
            suffix = "_black";
        }
        if (rank == 0 || suffix.Length == 0) {
            return null;
        }
        texture = Resources.Load("Poker/" + rank + suffix, typeof(Texture)) as Texture;
        return texture;
    }
    /// <summary>
    /// Reads from "PokerBig/" instead of "Poker/". For code 61, rank is 61 - 48 = 13, so the path
    /// is "PokerBig/13_black".
    /// </summary>
    public static Texture GetLargeCardTexture(int cardCode) {
        Texture texture = null;
        int rank = 0;
        string suffix = string.Empty;
        if (cardCode >= 1 && cardCode <= 13) {
            rank = cardCode;
            suffix = "_square";
        } else if (cardCode >= 17 && cardCode <= 29) {
            rank = cardCode - 16;
            suffix = "_red";
        } else if (cardCode >= 33 && cardCode <= 45) {
            rank = cardCode - 32;
            suffix = "_blossom";
        } else if (cardCode >= 49 && cardCode <= 61) {
            rank = cardCode - 48;
            suffix = "_black";
        }
        if (rank == 0 || suffix.Length == 0) {
            return null;
        }
        texture = Resources.Load("PokerBig/" + rank + suffix, typeof(Texture)) as Texture;
        return texture;
    }
    /// <summary>
    /// Returns the same result as GetLargeCardTexture for every code.
    /// </summary>
    public static Texture GetLargeCardTextureByCode(int cardCode) {
        Texture texture = null;
        int rank = 0;
        string suffix = string.Empty;
        if (cardCode >= 1 && cardCode <= 13) {
            rank = cardCode;
            suffix = "_square";
        } else if (cardCode >= 17 && cardCode <= 29) {
            rank = cardCode - 16;
            suffix = "_red";
        } else if (cardCode >= 33 && cardCode <= 45) {
            rank = cardCode - 32;
            suffix = "_blossom";
        } else if (cardCode >= 49 && cardCode <= 61) {
            rank = cardCode - 48;
            suffix = "_black";
        }
        if (rank == 0 || suffix.Length == 0) {
            return null;
        }
        texture = Resources.Load("PokerBig/" + rank + suffix, typeof(Texture)) as Texture;
        return texture;
    }
    /// <summary>
    /// Returns the same result as GetCardSprite for every code.
    /// </summary>
    public static Sprite GetCardSpriteByCode(int cardCode) {
        Sprite sprite = null;
        int rank = 0;
        string suffix = string.Empty;
        if (cardCode >= 1 && cardCode <= 13) {
            rank = cardCode;
            suffix = "_square";
        } else if (cardCode >= 17 && cardCode <= 29) {
            rank = cardCode - 16;
            suffix = "_red";
        } else if (cardCode >= 33 && cardCode <= 45) {
            rank = cardCode - 32;
            suffix = "_blossom";
        } else if (cardCode >= 49 && cardCode <= 61) {
            rank = cardCode - 48;
            suffix = "_black";
        }
        if (rank == 0 || suffix.Length == 0) {
            return null;
        }
        sprite = Resources.Load("Poker/" + rank + suffix, typeof(Sprite)) as Sprite;
        return sprite;
    }
    /// <summary>
    /// No instance is needed to use the class, since all other members are static.
    /// </summary>
    public CardResources2() {
    }
    /// <summary>
    /// Uses the same mapping as GetRankLabel: code 49 gives rank 1 and "A", while code 30 matches
    /// no block and gives the empty string.
    /// </summary>
    public static string GetRankText(int cardCode) {
        string label = string.Empty;
        int rank = 0;
        if (cardCode >= 1 && cardCode <= 13) {
            rank = cardCode;
        } else if (cardCode >= 17 && cardCode <= 29) {
            rank = cardCode - 16;
        } else if (cardCode >= 33 && cardCode <= 45) {
            rank = cardCode - 32;
        } else if (cardCode >= 49 && cardCode <= 61) {
            rank = cardCode - 48;
        }
        if (rank == 1) {
            label = "A";
        } else if (rank <= 10 && rank > 1) {
            label = rank.ToString();
        } else if (rank == 11) {
            label = "J";
        } else if (rank == 12) {
            label = "Q";
        } else if (rank == 13) {
            label = "K";
        }
        return label;
    }
    /// <summary>
    /// The choice depends only on the block, not the rank, so codes 17 and 29 both load the same
    /// "Color/" sprite.
    /// </summary>
    public static Sprite GetSuitTipSprite(int cardCode) {
        string spriteName = string.Empty;
        if (cardCode >= 1 && cardCode <= 13) {
            spriteName = "tips_sign_flush3";
        } else if (cardCode >= 17 && cardCode <= 29) {
            spriteName = "tips_sign_flush";
        } else if (cardCode >= 33 && cardCode <= 45) {
            spriteName = "tips_sign_flush4";
        } else if (cardCode >= 49 && cardCode <= 61) {
            spriteName = "tips_sign_flush2";
        }
        // Unlike the card loaders, this has no early return: an out-of-block code still reaches
        // the load with the name unchanged, so callers should check for null.
        return Resources.Load("Color/" + spriteName, typeof(Sprite)) as Sprite;
    }
    /// <summary>
    /// Returns the same result as GetSuitTipSprite for every code.
    /// </summary>
    public static Sprite GetSuitTipSpriteByCode(int cardCode) {
        string spriteName = string.Empty;
        if (cardCode >= 1 && cardCode <= 13) {
            spriteName = "tips_sign_flush3";
        } else if (cardCode >= 17 && cardCode <= 29) {
            spriteName = "tips_sign_flush";
        } else if (cardCode >= 33 && cardCode <= 45) {
            spriteName = "tips_sign_flush4";
        } else if (cardCode >= 49 && cardCode <= 61) {
            spriteName = "tips_sign_flush2";
        }
        return Resources.Load("Color/" + spriteName, typeof(Sprite)) as Sprite;
    }
}
