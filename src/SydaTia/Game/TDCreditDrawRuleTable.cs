/*
 * Static store of creditDrawRule rows. Parse reads each row of the table file and keeps it both in
 * a dictionary by id and in a list in file order; GetData looks rows up by id. Both collections
 * are cleared at the start of Parse and filled together, so they hold the same rows.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Static creditDrawRule table keyed by id; dataList keeps file order, which CreditDrawMgr indexes.
    /// </summary>
    public static class TDCreditDrawRuleTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditDrawRule");
        private static Dictionary<int, TDCreditDrawRule> m_DataCache = new Dictionary<int, TDCreditDrawRule>();
        private static List<TDCreditDrawRule> m_DataList = new List<TDCreditDrawRule>();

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
            int[] fieldIndex = dataR.GetFieldIndex(TDCreditDrawRule.GetFieldHeadIndex());
            for (int i = 0; i < iNumRows; ++i)
            {
                TDCreditDrawRule memberInstance = new TDCreditDrawRule();
                memberInstance.ReadRow(dataR, fieldIndex);
                OnAddRow(memberInstance);
                // Reset runs on the same instance after it has been stored in the table.
                memberInstance.Reset();
            }
            Log.i(string.Format("Parse Success TDCreditDrawRule"));
        }

        private static void OnAddRow(TDCreditDrawRule memberInstance)
        {
            int key = memberInstance.id;
            // A repeated id is logged as an error and dropped from both collections, so the first
            // row for an id wins.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDCreditDrawRuleTable Id already exists {0}", key));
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

        public static List<TDCreditDrawRule> dataList
        {
            // Returns the live list, so changes made through it change the table.
            get { return m_DataList; }
        }

        public static TDCreditDrawRule GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }
            Log.w(string.Format("Can't find key {0} in TDCreditDrawRule", key));
            return null;
        }
    }
}
