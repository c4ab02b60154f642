using TableConfig;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Loads tables from Resources/Table/&lt;name&gt; and hands each file's bytes to its parser.
    /// </summary>
    public static class TableLoader
    {
        public static void LoadTables(TDTableMetaData[] tables)
        {
            for (int i = 0; i < tables.Length; i++)
            {
                TextAsset asset = Resources.Load<TextAsset>(TablePath.FOLDER + tables[i].tableName);
                if (asset == null)
                {
                    Log.e("Table not found: {0}", tables[i].tableName);
                    continue;
                }
                tables[i].Parse(asset.bytes);
            }
        }
    }
}
