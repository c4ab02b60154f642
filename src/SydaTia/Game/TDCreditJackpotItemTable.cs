/*
 * Static store of creditJackpotItem rows. Parse clears and refills a dictionary by id and a list
 * in file order, logging and dropping repeated ids; InitServerDict then indexes that list by
 * server id. Callers test for an id with IsContainsKey and reach rows by position through
 * dataList.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Static creditJackpotItem table keyed by id and, after InitServerDict, by server id.
    /// </summary>
    public static class TDCreditJackpotItemTable
    {
        /// <summary>
        /// Filled only by InitServerDict; Parse leaves it as it is.
        /// </summary>
        private static Dictionary<string, TDCreditJackpotItem> m_DictServerItems = new Dictionary<string, TDCreditJackpotItem>();
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditJackpotItem");
        private static Dictionary<int, TDCreditJackpotItem> m_DataCache = new Dictionary<int, TDCreditJackpotItem>();
        private static List<TDCreditJackpotItem> m_DataList = new List<TDCreditJackpotItem>();

        /// <summary>
        /// Call after Parse; the first row seen for a server id wins.
        /// </summary>
        public static void InitServerDict()
        {
            // Follows list order, so for a shared server id the row nearest the top of the file is
            // kept.
            for (int i = 0; i < m_DataList.Count; i++)
            {
                if (!m_DictServerItems.ContainsKey(m_DataList[i].serverId))
                {
                    m_DictServerItems.Add(m_DataList[i].serverId, m_DataList[i]);
                }
            }
        }

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            // Both collections are cleared together so they hold the same rows after a reload.
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int iNumRows = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex(TDCreditJackpotItem.GetFieldHeadIndex());
            for (int i = 0; i < iNumRows; ++i)
            {
                TDCreditJackpotItem memberInstance = new TDCreditJackpotItem();
                memberInstance.ReadRow(dataR, fieldIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }
            Log.i(string.Format("Parse Success TDCreditJackpotItem"));
        }

        private static void OnAddRow(TDCreditJackpotItem memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                // A second row with the same id is logged and stored nowhere, so the first one
                // stays.
                Log.e(string.Format("Invaild,  TDCreditJackpotItemTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static int count
        {
            // Equals the list length, since each row enters both collections or neither.
            get { return m_DataCache.Count; }
        }

        public static List<TDCreditJackpotItem> dataList
        {
            // Returns the live list, not a copy.
            get { return m_DataList; }
        }

        public static bool IsContainsKey(int key)
        {
            return m_DataCache.ContainsKey(key);
        }
    }
}
