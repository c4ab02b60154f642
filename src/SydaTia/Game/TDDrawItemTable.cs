/*
 * Static store for drawItem rows, registered as "drawItem" with TDTableMetaData. Parse turns the
 * file into TDDrawItem rows kept in an id dictionary and a file-ordered list, which GetData, count
 * and dataList serve.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDDrawItemTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "drawItem");
		private static Dictionary<int, TDDrawItem> m_DataCache = new Dictionary<int, TDDrawItem>();
		private static List<TDDrawItem> m_DataList = new List<TDDrawItem>();

		private static void CompleteRowAdd(TDDrawItem tdData)
		{
		}
		
		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}
		
		public static void Parse(byte[] fileData)
		{
			// Cleared before reading, so a second Parse or Reload never mixes rows from two files.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader (fileData);
			int iNumRows = dataR.GetRowCount();
			int[] fieldIndex = dataR.GetFieldIndex(TDDrawItem.GetFieldHeadIndex());
		
			for (int i = 0; i < iNumRows; ++i)
			{
				TDDrawItem memberInstance = new TDDrawItem();
				memberInstance.ReadRow(dataR, fieldIndex);
				// Adds the row unless its id is already cached.
				OnAddRow(memberInstance);
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}
			Log.i(string.Format("Parse Success TDDrawItem"));
		}

		private static void OnAddRow(TDDrawItem memberInstance)
		{
		    int key = memberInstance.id;
			// The first row with an id wins; repeats are logged and not added to either
			// collection.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDDrawItemTable Id already exists {0}", key));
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
		
		public static List<TDDrawItem> dataList
		{
			get { return m_DataList; }
		}
		
		public static TDDrawItem GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			// Returns null after a warning for an unknown key.
			Log.w(string.Format("Can't find key {0} in TDDrawItem", key));
			return null;
		}
	}
}
