/*
 * Loads the creditPrize table into a dictionary by id and a list in file order, and exposes the
 * count and the list. Parse clears both and reads each row into a new TDCreditPrize through the
 * slot map built from its header names. Each row goes to OnAddRow, which keeps the first row for
 * an id and drops later ones from both collections, so count always equals dataList.Count.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Static creditPrize table keyed by id.
    /// </summary>
    public static class TDCreditPrizeTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditPrize");
        private static Dictionary<int, TDCreditPrize> m_DataCache = new Dictionary<int, TDCreditPrize>();
        private static List<TDCreditPrize> m_DataList = new List<TDCreditPrize>();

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
            int[] fieldIndex = dataR.GetFieldIndex(TDCreditPrize.GetFieldHeadIndex());
            for (int i = 0; i < iNumRows; ++i)
            {
                TDCreditPrize memberInstance = new TDCreditPrize();
                memberInstance.ReadRow(dataR, fieldIndex);
                OnAddRow(memberInstance);
                // Reset has an empty body, so this call leaves the row as read.
                memberInstance.Reset();
            }
            Log.i(string.Format("Parse Success TDCreditPrize"));
        }

        private static void OnAddRow(TDCreditPrize memberInstance)
        {
            int key = memberInstance.id;
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDCreditPrizeTable Id already exists {0}", key));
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
        /// The same list object is returned each time; changes a caller makes to it show up in the
        /// table.
        /// </summary>
        public static List<TDCreditPrize> dataList
        {
            get { return m_DataList; }
        }
    }
}
