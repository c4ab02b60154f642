/*
 * Holds the parsed creditSign config as static lookups. Parse, registered with TDTableMetaData,
 * reads rows into an id dictionary and an ordered list. InitServerDict then indexes those rows by
 * serverID for GetConfByServerId. InitServerDict reads m_DataList, so it has to run after Parse to
 * see any rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDCreditSignTable
	{
		private static Dictionary<string,TDCreditSign> m_DictServerItems = new Dictionary<string, TDCreditSign>();
		
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditSign");
		private static Dictionary<int, TDCreditSign> m_DataCache = new Dictionary<int, TDCreditSign>();
		private static List<TDCreditSign> m_DataList = new List<TDCreditSign>();

		private static void CompleteRowAdd(TDCreditSign tdData)
		{
		}

		/// <summary>
		/// Only adds, never clears: a serverID already present, from this list or an earlier parse,
		/// keeps its first row.
		/// </summary>
		public static void InitServerDict()
		{
			for (int i = 0; i < m_DataList.Count; i++)
			{
				if (!m_DictServerItems.ContainsKey(m_DataList[i].serverID)) {
					m_DictServerItems.Add (m_DataList [i].serverID, m_DataList[i]);
				}
			}
		}
		
		public static TDCreditSign GetConfByServerId (string serverId)
		{
			// Returns null for an unknown serverId; a null serverId makes ContainsKey throw.
			if (m_DictServerItems.ContainsKey (serverId)) {
				return m_DictServerItems [serverId];
			}

			return null;
		}

		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}
		
		public static void Parse(byte[] fileData)
		{
			// Both id collections are emptied first, so Reload replaces rather than merges; the
			// serverID map is not touched here.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader (fileData);
			int iNumRows = dataR.GetRowCount();
			int[] fieldIndex = dataR.GetFieldIndex(TDCreditSign.GetFieldHeadIndex());
		
			for (int i = 0; i < iNumRows; ++i)
			{
				TDCreditSign memberInstance = new TDCreditSign();
				memberInstance.ReadRow(dataR, fieldIndex);
				OnAddRow(memberInstance);
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}
			Log.i(string.Format("Parse Success TDCreditSign"));
		}

		private static void OnAddRow(TDCreditSign memberInstance)
		{
		    int key = memberInstance.id;
			// A repeated id is logged and dropped, so the first row with that id wins and later
			// ones reach neither the cache nor the list.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditSignTable Id already exists {0}", key));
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
		
		public static List<TDCreditSign> dataList
		{
			get { return m_DataList; }
		}
		
		public static TDCreditSign GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDCreditSign", key));
			return null;
		}
	}
}
