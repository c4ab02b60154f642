/*
 * Static store for creditWheel rows, registered under "creditWheel" through TDTableMetaData. Parse
 * rebuilds an id-keyed cache plus a list in file order, and GetData, count and dataList read them.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDCreditWheelTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditWheel");
		private static Dictionary<int, TDCreditWheel> m_DataCache = new Dictionary<int, TDCreditWheel>();
		private static List<TDCreditWheel> m_DataList = new List<TDCreditWheel>();

		private static void CompleteRowAdd(TDCreditWheel tdData)
		{
		}
		
		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}
		
		public static void Parse(byte[] fileData)
		{
			// Clearing first means a Reload with fewer rows leaves none of the old ones behind.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader (fileData);
			int iNumRows = dataR.GetRowCount();
			int[] fieldIndex = dataR.GetFieldIndex(TDCreditWheel.GetFieldHeadIndex());
		
			for (int i = 0; i < iNumRows; ++i)
			{
				TDCreditWheel memberInstance = new TDCreditWheel();
				memberInstance.ReadRow(dataR, fieldIndex);
				OnAddRow(memberInstance);
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}
			Log.i(string.Format("Parse Success TDCreditWheel"));
		}

		private static void OnAddRow(TDCreditWheel memberInstance)
		{
		    int key = memberInstance.id;
			// A duplicate id is logged and dropped; the earlier row stays in both cache and list.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditWheelTable Id already exists {0}", key));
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
			// Counts the cache, which matches dataList's length because both are filled together.
			get { return m_DataCache.Count; }
		}
		
		public static List<TDCreditWheel> dataList
		{
			get { return m_DataList; }
		}
		
		public static TDCreditWheel GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			// A missing key logs a warning and returns null, so callers must check the result.
			Log.w(string.Format("Can't find key {0} in TDCreditWheel", key));
			return null;
		}
	}
}
