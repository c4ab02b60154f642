/*
 * Static store for creditTask rows. Parse, wired to the "creditTask" name through TDTableMetaData,
 * rebuilds an id-keyed cache and an ordered list. InitTaskServerDict then indexes those rows by
 * serverId, so GetTaskConf and dictServerTasks can resolve tasks by that string.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDCreditTaskTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditTask");
		private static Dictionary<int, TDCreditTask> m_DataCache = new Dictionary<int, TDCreditTask>();
		private static List<TDCreditTask> m_DataList = new List<TDCreditTask>();

		private static Dictionary<string,TDCreditTask> m_DictServerTasks = new Dictionary<string, TDCreditTask>();

		/// <summary>
		/// Hands out the live dictionary, so callers see later rebuilds and any change they make
		/// alters the shared index.
		/// </summary>
		public static Dictionary<string,TDCreditTask> dictServerTasks {
			get{ return m_DictServerTasks; }
			}

		private static void CompleteRowAdd(TDCreditTask tdData)
		{
		}

		/// <summary>
		/// Run after Parse. It starts afresh from the parsed rows, and the first row per serverId
		/// wins; a null serverId makes ContainsKey throw.
		/// </summary>
		public static void InitTaskServerDict()
		{
			m_DictServerTasks.Clear();
			for (int i = 0; i < m_DataList.Count; i++)
			{
				if (!m_DictServerTasks.ContainsKey(m_DataList[i].serverId)) {
					m_DictServerTasks.Add (m_DataList [i].serverId, m_DataList[i]);
				}
			}
		}

		public static TDCreditTask GetTaskConf (string serverId)
		{
			// An unknown serverId gives null without a warning, unlike GetData.
			if (m_DictServerTasks.ContainsKey (serverId)) {
				return m_DictServerTasks [serverId];
			}

			return null;
		}


		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}

		public static void Parse(byte[] fileData)
		{
			// Only the id cache and list are cleared; m_DictServerTasks keeps its old rows until
			// InitTaskServerDict runs again.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader (fileData);
			int iNumRows = dataR.GetRowCount();
			// Built once per file and shared by every row's ReadRow, so all rows are read with the
			// same column layout.
			int[] fieldIndex = dataR.GetFieldIndex(TDCreditTask.GetFieldHeadIndex());
		
			for (int i = 0; i < iNumRows; ++i)
			{
				TDCreditTask memberInstance = new TDCreditTask();
				memberInstance.ReadRow(dataR, fieldIndex);
				OnAddRow(memberInstance);
				// Reset and CompleteRowAdd run after OnAddRow, so they also run on rows that were
				// rejected as duplicates.
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}
			Log.i(string.Format("Parse Success TDCreditTask"));
		}

		private static void OnAddRow(TDCreditTask memberInstance)
		{
		    int key = memberInstance.id;
			// The first row per id wins; a later duplicate is logged as an error and skipped.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditTaskTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}
		
		public static int count
		{
			get { return m_DataCache.Count; }
		}
		
		public static List<TDCreditTask> dataList
		{
			get { return m_DataList; }
		}
		
		public static TDCreditTask GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDCreditTask", key));
			return null;
		}
	}
}
