/*
 * Static store of classic level rows: Parse fills it from the table file and GetData reads it by
 * level number, while the meta data pairs Parse with the ClassicModeLevel file name.
 */
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// Classic-mode target scores keyed by level (1..100, the level cap of ClassicModeData).
    /// </summary>
    public static class TDClassicModeLevelTable
    {
        static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "ClassicModeLevel");
        static Dictionary<int, TDClassicModeLevel> m_DataCache = new Dictionary<int, TDClassicModeLevel>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            // Clearing first makes a reload replace the rows instead of mixing old and new.
            m_DataCache.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int nNum = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex(TDClassicModeLevel.GetFieldHeadIndex());
            for (int i = 0; i < nNum; ++i)
            {
                TDClassicModeLevel row = new TDClassicModeLevel();
                row.ReadRow(dataR, fieldIndex);
                // Keyed by the row's Level; a repeated level overwrites the earlier row, so the
                // last one in the file wins.
                m_DataCache[row.level] = row;
            }
            Log.i("Parse Success TDClassicModeLevel");
        }

        /// <summary>
        /// Returns null and logs a warning when the level has no row.
        /// </summary>
        public static TDClassicModeLevel GetData(int level)
        {
            TDClassicModeLevel ret;
            if (!m_DataCache.TryGetValue(level, out ret))
            {
                Log.w(string.Format("Can't find key {0} in TDClassicModeLevel", level));
            }
            return ret;
        }
    }
}
