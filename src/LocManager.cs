using System;
using System.Collections.Generic;
using FenbeNex;
using UnityEngine;

/// <summary>
/// Texts and sound names from the project's tables. Each key enum reads its own FenbeNex table:
/// GetText gives the English text of a key (the language the tables ship), GetSoundName gives the
/// sound name that SoundManager plays. A table is loaded through GameRes on its first lookup; a key
/// with no row gives an empty string. Where a table holds one id twice, the first row wins.
/// </summary>
public class LocManager : LMMonoSingleton<LocManager>
{
    /// <summary>
    /// id to text (or sound name) per row type, filled on the first lookup of that table.
    /// </summary>
    private readonly Dictionary<Type, Dictionary<int, string>> lookups = new Dictionary<Type, Dictionary<int, string>>();

    private List<LocalizationItem> localizationItems;

    #region texts

    /// <summary>
    /// Common lobby texts; also server reason and error codes, which are numbers of this table.
    /// </summary>
    public string GetText(LocKeys key)
    {
        return Find<Language, LanguageItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(LocKeys2 key)
    {
        return Find<Language_Domino, Language_DominoItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(Game6TextKey key)
    {
        return Find<Language_7Poker, Language_7PokerItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(Game7LocKeys key)
    {
        return Find<Language_CasinoRoulette, Language_CasinoRouletteItem>((int)key, item => item.mID, item => item.enValue);
    }

    /// <summary>
    /// Games 8, 9 and 10 share this table.
    /// </summary>
    public string GetText(Game8TextKey key)
    {
        return Find<Language_BanderDaDu, Language_BanderDaDuItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(Game11TextKey key)
    {
        return Find<Language_BanderSK, Language_BanderSKItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(Game12TextKey key)
    {
        return Find<Language_PRISALIX, Language_PRISALIXItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(Game13LocKeys key)
    {
        return Find<Language_SICBO, Language_SICBOItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(Game17TextKey key)
    {
        return Find<Language_FIVEDRAGON, Language_FIVEDRAGONItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(LocKeysLorvivio key)
    {
        return Find<Language_TELRIVEX, Language_TELRIVEXItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(LocKeysGame19 key)
    {
        return Find<Language_SUPERDRAGON, Language_SUPERDRAGONItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(Game20TextKey key)
    {
        return Find<Language_SDDELUXE, Language_SDDELUXEItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(GameStrings key)
    {
        return Find<Language_5Poker, Language_5PokerItem>((int)key, item => item.mID, item => item.enValue);
    }

    public string GetText(GameTextKey key)
    {
        return Find<Language_Lottery, Language_LotteryItem>((int)key, item => item.mID, item => item.enValue);
    }

    /// <summary>
    /// The texts of one symbol row, in field order: shorthand (the symbol as the server writes it
    /// in records), symbols, icon, icon sprite. An unknown symbol gives four empty strings.
    /// </summary>
    public string[] GetTextArray(SymbolTextKey key)
    {
        List<Dragon_SymbolItem> rows = Rows<Dragon_Symbol, Dragon_SymbolItem>();
        if (rows != null)
        {
            foreach (Dragon_SymbolItem row in rows)
            {
                if (row.mSymbolID == (int)key)
                {
                    return new string[] { row.mShorthand, row.mSymbols, row.micon, row.mIconSprite };
                }
            }
        }
        return new string[] { string.Empty, string.Empty, string.Empty, string.Empty };
    }

    /// <summary>
    /// The symbol keys of the slot symbol table in table order, as the record pages pair them with
    /// their icon sprites; null when the table is missing.
    /// </summary>
    public string[] GetSlotSymbolKeys()
    {
        List<Telrivex_SymbolItem> rows = Rows<Telrivex_Symbol, Telrivex_SymbolItem>();
        if (rows == null)
        {
            return null;
        }
        string[] keys = new string[rows.Count];
        for (int i = 0; i < rows.Count; i++)
        {
            keys[i] = rows[i].mShorthand;
        }
        return keys;
    }

    /// <summary>
    /// The languages a player can choose (mCanUse set), in table order; the settings pages fill
    /// their dropdown from it and read the chosen row back by index, so the list stays the same.
    /// </summary>
    public List<LocalizationItem> GetLocalizationItems()
    {
        if (localizationItems == null)
        {
            localizationItems = new List<LocalizationItem>();
            List<LocalizationItem> rows = Rows<Localization, LocalizationItem>();
            if (rows != null)
            {
                foreach (LocalizationItem row in rows)
                {
                    if (row.mCanUse != 0)
                    {
                        localizationItems.Add(row);
                    }
                }
            }
        }
        return localizationItems;
    }

    #endregion

    #region sound names

    public string GetSoundName(SoundKeys key)
    {
        return Find<Sound_SevenPoker, Sound_SevenPokerItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    public string GetSoundName(SoundIds key)
    {
        return Find<Sound_BanderADuQ, Sound_BanderADuQItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    public string GetSoundName(SoundIds2 key)
    {
        return Find<DominoSound, DominoSoundItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    public string GetSoundName(SoundIds3 key)
    {
        return Find<Sound_Lottery, Sound_LotteryItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    public string GetSoundName(AudioKeys key)
    {
        return Find<Sound_FiveDragon, Sound_FiveDragonItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    public string GetSoundName(ChipSoundKey key)
    {
        return Find<Sound_SICBO, Sound_SICBOItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    public string GetSoundName(RouletteSoundKey key)
    {
        return Find<Sound_Roulette, Sound_RouletteItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    public string GetSoundName(PrisalixEvent key)
    {
        return Find<Sound_PRISALIX, Sound_PRISALIXItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    public string GetSoundName(BanderskEvent key)
    {
        return Find<Sound_BanderSK, Sound_BanderSKItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    public string GetSoundName(BigTwoEvent key)
    {
        return Find<Sound_BigTwo, Sound_BigTwoItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    /// <summary>
    /// Game 19 has no sound table: its sounds are named after the key, as the tables name them.
    /// </summary>
    public string GetSoundName(SuperDragonEvent key)
    {
        return key.ToString().ToLowerInvariant();
    }

    public string GetSoundName(SoundKey key)
    {
        return Find<Sound_TelriVex, Sound_TelriVexItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    public string GetSoundName(SE key)
    {
        return Find<Sound_SDDeluxe, Sound_SDDeluxeItem>((int)key, item => item.mSoundID, item => item.mSoundName);
    }

    #endregion

    /// <summary>
    /// The value of row id in the table of TTable; the table is read once and indexed by id.
    /// </summary>
    private string Find<TTable, TItem>(int id, Func<TItem, int> idOf, Func<TItem, string> valueOf)
    {
        Dictionary<int, string> values;
        if (!lookups.TryGetValue(typeof(TItem), out values))
        {
            values = new Dictionary<int, string>();
            List<TItem> rows = Rows<TTable, TItem>();
            if (rows != null)
            {
                foreach (TItem row in rows)
                {
                    int rowId = idOf(row);
                    if (!values.ContainsKey(rowId))
                    {
                        values[rowId] = valueOf(row) ?? string.Empty;
                    }
                }
            }
            lookups[typeof(TItem)] = values;
        }

        string value;
        if (values.TryGetValue(id, out value))
        {
            return value;
        }
        Debug.LogWarning("LocManager: no " + typeof(TTable).Name + " row " + id);
        return string.Empty;
    }

    /// <summary>
    /// The rows of the table named after TTable, loaded on first use; null if it has no file.
    /// </summary>
    private static List<TItem> Rows<TTable, TItem>()
    {
        GameRes res = LMMonoSingleton<GameRes>.GetInstance();
        res.LoadTable<TTable, TItem>(typeof(TTable).Name, false, false);
        return res.GetTableItems<TItem>();
    }
}
