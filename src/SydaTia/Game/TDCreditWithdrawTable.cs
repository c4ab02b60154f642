/*
 * Static store for creditWithdraw rows, registered under "creditWithdraw" through TDTableMetaData.
 * Parse reads each row with TDCreditWithdraw.ReadRow and keeps it in an id-keyed cache and a list
 * that preserves file order.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDCreditWithdrawTable
	{
		private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditWithdraw");
		private static Dictionary<int, TDCreditWithdraw> m_DataCache = new Dictionary<int, TDCreditWithdraw>();
		private static List<TDCreditWithdraw> m_DataList = new List<TDCreditWithdraw>();

		private static void CompleteRowAdd(TDCreditWithdraw tdData)
		{
		}
		
		public static TDTableMetaData metaData
		{
			get { return m_MetaData; }
		}
		
		public static void Parse(byte[] fileData)
		{
			// Both collections are cleared, so Reload fully replaces the table.
			m_DataCache.Clear();
			m_DataList.Clear();
			DataStreamReader dataR = new DataStreamReader (fileData);
			int iNumRows = dataR.GetRowCount();
			int[] fieldIndex = dataR.GetFieldIndex(TDCreditWithdraw.GetFieldHeadIndex());
		
			// iNumRows comes from the reader up front; each pass creates a fresh row object, so
			// rows never share state.
			for (int i = 0; i < iNumRows; ++i)
			{
				TDCreditWithdraw memberInstance = new TDCreditWithdraw();
				memberInstance.ReadRow(dataR, fieldIndex);
				OnAddRow(memberInstance);
				memberInstance.Reset();
                CompleteRowAdd(memberInstance);
			}
			Log.i(string.Format("Parse Success TDCreditWithdraw"));
		}

		private static void OnAddRow(TDCreditWithdraw memberInstance)
		{
		    int key = memberInstance.id;
			// Duplicate ids keep the first row; the later one is only logged.
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditWithdrawTable Id already exists {0}", key));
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
		
		public static List<TDCreditWithdraw> dataList
		{
			// Returns the live list, which each Parse clears and refills.
			get { return m_DataList; }
		}
		
		public static TDCreditWithdraw GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDCreditWithdraw", key));
			return null;
		}
	}
}
