/*
 * Loads the creditNotificator table into a dictionary by id and a list in file order, and hands
 * out the count, the list and a random row. Parse clears both collections and builds the field
 * slot map once from TDCreditNotificator's header names. It reads each row into a new object and
 * passes it to OnAddRow. OnAddRow adds the row to both collections, or to neither when its id is
 * already present, so the two always hold the same rows.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Static creditNotificator table keyed by id.
    /// </summary>
    public static class TDCreditNotificatorTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditNotificator");
        private static Dictionary<int, TDCreditNotificator> m_DataCache = new Dictionary<int, TDCreditNotificator>();
        private static List<TDCreditNotificator> m_DataList = new List<TDCreditNotificator>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();
            DataStreamReader dataR = new DataStreamReader(fileData);
            int iNumRows = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex(TDCreditNotificator.GetFieldHeadIndex());
            for (int i = 0; i < iNumRows; ++i)
            {
                TDCreditNotificator memberInstance = new TDCreditNotificator();
                memberInstance.ReadRow(dataR, fieldIndex);
                OnAddRow(memberInstance);
                memberInstance.Reset();
            }
            Log.i(string.Format("Parse Success TDCreditNotificator"));
        }

        private static void OnAddRow(TDCreditNotificator memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDCreditNotificatorTable Id already exists {0}", key));
                return;
            }
            m_DataCache.Add(key, memberInstance);
            m_DataList.Add(memberInstance);
        }

        public static int count
        {
            get { return m_DataCache.Count; }
        }

        /// <summary>
        /// The list itself is returned, not a copy: a caller's changes alter the table, and a later
        /// Parse empties the same list a caller may still hold.
        /// </summary>
        public static List<TDCreditNotificator> dataList
        {
            get { return m_DataList; }
        }

        /// <summary>
        /// A row picked at random, or null when the table is empty.
        /// </summary>
        public static TDCreditNotificator GetRandomData()
        {
            if (m_DataList.Count == 0)
            {
                return null;
            }
            return m_DataList[RandomHelper.Range(0, m_DataList.Count)];
        }
    }
}
