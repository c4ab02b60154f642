/*
 * Reads the creditLanguage table out of a byte buffer into one string-to-string dictionary and
 * answers text lookups from it. Parse empties the dictionary and maps TDCreditLanguage's header
 * names to field slots once. It then lets a new TDCreditLanguage read each row and stores that
 * row's key and value. Get and GetFormat only read the dictionary, so before Parse every key comes
 * back unchanged.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Static creditLanguage table: texts by key.
    /// </summary>
    public static class TDCreditLanguageTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditLanguage");
        private static Dictionary<string, string> m_DataCache = new Dictionary<string, string>();

        public static TDTableMetaData GetLanguageMetaData()
        {
            return m_MetaData;
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int iNumRows = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex(TDCreditLanguage.GetFieldHeadIndex());
            for (int i = 0; i < iNumRows; ++i)
            {
                TDCreditLanguage memberInstance = new TDCreditLanguage();
                memberInstance.ReadRow(dataR, fieldIndex);
                // For a repeated key the first row's text stays and later rows are skipped.
                if (m_DataCache.ContainsKey(memberInstance.key))
                {
                    Log.e(string.Format("Invaild,  TDCreditLanguageTable Key already exists {0}", memberInstance.key));
                    continue;
                }
                m_DataCache.Add(memberInstance.key, memberInstance.value);
            }
            Log.i(string.Format("Parse Success TDCreditLanguage"));
        }

        public static int count
        {
            get { return m_DataCache.Count; }
        }

        /// <summary>
        /// The text of the key; an unknown key is returned as it is.
        /// </summary>
        public static string Get(string key)
        {
            string value;
            return m_DataCache.TryGetValue(key, out value) ? value : key;
        }

        public static string GetFormat(string key, params object[] args)
        {
            // E.g. a text "Win {0}" with args 5 gives "Win 5"; a placeholder with no matching
            // argument throws FormatException.
            return string.Format(Get(key), args);
        }
    }
}
