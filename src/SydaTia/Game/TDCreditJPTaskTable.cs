/*
 * Static store of creditJPTask rows. Parse clears and refills a dictionary by id and a list in
 * file order, logging and dropping any repeated id. InitAchievementServerDict then walks that list
 * and adds each row to a third dictionary keyed by server id.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Static creditJPTask table keyed by id and, after InitAchievementServerDict, by server id.
    /// </summary>
    public static class TDCreditJPTaskTable
    {
        /// <summary>
        /// Filled only by InitAchievementServerDict, never by Parse.
        /// </summary>
        private static Dictionary<string, TDCreditJPTask> m_DictServerTasks = new Dictionary<string, TDCreditJPTask>();
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditJPTask");
        private static Dictionary<int, TDCreditJPTask> m_DataCache = new Dictionary<int, TDCreditJPTask>();
        private static List<TDCreditJPTask> m_DataList = new List<TDCreditJPTask>();

        /// <summary>
        /// Call after Parse; the first row seen for a server id wins.
        /// </summary>
        public static void InitAchievementServerDict()
        {
            // Walks the list rather than the dictionary, so file order decides which row a shared
            // server id maps to.
            for (int i = 0; i < m_DataList.Count; i++)
            {
                if (!m_DictServerTasks.ContainsKey(m_DataList[i].serverId))
                {
                    m_DictServerTasks.Add(m_DataList[i].serverId, m_DataList[i]);
                }
            }
        }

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
            int[] fieldIndex = dataR.GetFieldIndex(TDCreditJPTask.GetFieldHeadIndex());
            for (int i = 0; i < iNumRows; ++i)
            {
                TDCreditJPTask memberInstance = new TDCreditJPTask();
                memberInstance.ReadRow(dataR, fieldIndex);
                OnAddRow(memberInstance);
                // Reset runs after the row is stored; it is empty in TDCreditJPTask.
                memberInstance.Reset();
            }
            Log.i(string.Format("Parse Success TDCreditJPTask"));
        }

        private static void OnAddRow(TDCreditJPTask memberInstance)
        {
            int key = memberInstance.id;
            // A repeated id is logged as an error and kept out of both the dictionary and the
            // list.
            if (m_DataCache.ContainsKey(key))
            {
                Log.e(string.Format("Invaild,  TDCreditJPTaskTable Id already exists {0}", key));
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

        public static List<TDCreditJPTask> dataList
        {
            // Returns the live list, not a copy.
            get { return m_DataList; }
        }
    }
}
