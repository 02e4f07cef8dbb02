using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Loads the FenbeNex data tables (protobuf files under Resources/Table, one per table class) and
/// keeps the rows of each table by row type, so a caller asks for rows by the item class alone.
/// </summary>
public class GameRes : LMMonoSingleton<GameRes>
{
    /// <summary>
    /// Folder under Resources that holds the table files; a table's file is named after it.
    /// </summary>
    public const string TableFolder = "Table/";

    /// <summary>
    /// Rows per item type. Each value is a List of that type.
    /// </summary>
    private readonly Dictionary<Type, object> tableItems = new Dictionary<Type, object>();

    /// <summary>
    /// Reads the table file "name" as a TTable and keeps its mSzDataList rows under TItem; a table
    /// already loaded is kept (every caller passes false for reload and append). A missing or
    /// unreadable file logs a warning.
    /// </summary>
    public void LoadTable<TTable, TItem>(string name, bool reload, bool append)
    {
        if (tableItems.ContainsKey(typeof(TItem)))
        {
            return;
        }

        TextAsset asset = Resources.Load<TextAsset>(TableFolder + name);
        if (asset == null)
        {
            Debug.LogWarning("GameRes: no table file " + TableFolder + name);
            return;
        }

        TTable table;
        try
        {
            using (MemoryStream stream = new MemoryStream(asset.bytes))
            {
                table = ProtoBuf.Serializer.Deserialize<TTable>(stream);
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("GameRes: table " + name + " unreadable: " + e.Message);
            return;
        }

        List<TItem> rows = ReadRows<TTable, TItem>(table);
        if (rows == null)
        {
            Debug.LogWarning("GameRes: " + typeof(TTable).Name + " has no " + typeof(TItem).Name + " list");
            return;
        }
        tableItems[typeof(TItem)] = new List<TItem>(rows);
    }

    /// <summary>
    /// The rows loaded for TItem, in file order; null while no table of that row type is loaded.
    /// </summary>
    public List<TItem> GetTableItems<TItem>()
    {
        object rows;
        if (tableItems.TryGetValue(typeof(TItem), out rows))
        {
            return rows as List<TItem>;
        }
        return null;
    }

    /// <summary>
    /// Every FenbeNex table class holds its rows in the list property mSzDataList.
    /// </summary>
    private static List<TItem> ReadRows<TTable, TItem>(TTable table)
    {
        if (table == null)
        {
            return null;
        }
        PropertyInfo list = typeof(TTable).GetProperty("mSzDataList", BindingFlags.Public | BindingFlags.Instance);
        if (list == null)
        {
            return null;
        }
        return list.GetValue(table, null) as List<TItem>;
    }
}
