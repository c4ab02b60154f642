/*
 * Loads the credit constants sheet, rows of id, key and string value, and exposes the values by
 * key as strings, integers or flags. Parse fills the id cache and list with the same row-reading
 * pattern as the other tables. InitConst then copies them into a key-to-value dictionary that the
 * GetKey methods read, so those return their defaults until InitConst has run.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDCreditConst
    {
	private EInt   m_Id = 0;
	private string m_Key;
	private string m_Value;
	
	public void Reset()
	{
		
	}

	
	public int id { get { return m_Id; } }
	public string key { get { return m_Key; } }
	public string value { get { return m_Value; } }
	
	
	/// <summary>
	/// Field codes 0 to 2 come from GetFieldHeadIndex; any other code leaves the row unchanged.
	/// </summary>
	public void ReadRow(DataStreamReader dataR, int[] filedIndex)
	{
		int index = 0;
		while (true)
		{
			index = dataR.MoreFieldOnRow();
			if (index == -1) break;
			switch (filedIndex[index])
			{
				case 0: m_Id = dataR.ReadInt(); break;
				case 1: m_Key = dataR.ReadString(); break;
				case 2: m_Value = dataR.ReadString(); break;
				default:
					break;
			}
		}
	}

	public static Dictionary<string, int> GetFieldHeadIndex()
	{
		Dictionary<string, int> indexHeadDic = new Dictionary<string, int>(3);
		indexHeadDic.Add("Id", 0);
		indexHeadDic.Add("Key" ,1);
		indexHeadDic.Add("Value" ,2);
		return indexHeadDic;
	}
    }

	public static class TDCreditConstTable
	{
		private static Dictionary<string, string> m_CreditConsts = new Dictionary<string, string>();
		private static void CompleteRowAdd(TDCreditConst tdData)
		{
		}

		/// <summary>
		/// The first row for a key wins, and later rows with the same key are skipped.
		/// </summary>
		public static void InitConst()
		{
			for (int i = 0; i < m_DataList.Count; i++)
			{
				if (!m_CreditConsts.ContainsKey(m_DataList[i].key))
				{
					m_CreditConsts.Add(m_DataList[i].key, m_DataList[i].value);
				}
			}
		}

		public static string GetKeyStr(string key)
		{
			if (m_CreditConsts.ContainsKey(key))
			{
				return m_CreditConsts[key];
			}
			return null;
		}


		/// <summary>
		/// A missing key gives 0, while a present but non-numeric value makes int.Parse throw.
		/// </summary>
		public static int GetKeyInt(string key)
		{
			if (m_CreditConsts.ContainsKey(key))
			{
				return int.Parse(m_CreditConsts[key]);
			}
			return 0;
		}

		/// <summary>
		/// Any value above zero is true, so "2" gives true while "0" or "-1" give false; missing
		/// keys give false and non-numeric values throw.
		/// </summary>
		public static bool GetKeyBool(string key)
		{
			if (m_CreditConsts.ContainsKey(key))
			{
				return int.Parse(m_CreditConsts[key]) > 0 ? true : false;
			}
			return false;
		}

		static private TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditConst");

		static public TDTableMetaData metaData { get { return m_MetaData; } }

		static private Dictionary<int, TDCreditConst> m_DataCache = new Dictionary<int, TDCreditConst>();
		static private List<TDCreditConst> m_DataList = new List<TDCreditConst>();

		public static void Parse(byte[] fileData)
		{
			m_DataCache.Clear();
			m_DataList.Clear();

			DataStreamReader dataReader = new DataStreamReader(fileData);
			int count = dataReader.GetRowCount();
			int[] filedIndex = dataReader.GetFieldIndex(TDCreditConst.GetFieldHeadIndex());

			for (int i = 0; i < count; ++i)
			{
				TDCreditConst memberInstance = new TDCreditConst();
				memberInstance.ReadRow(dataReader, filedIndex);

				OnAddRow(memberInstance);

				memberInstance.Reset();
				CompleteRowAdd(memberInstance);
			}

			Log.i(string.Format("Parse Success TDCreditConst"));
		}

		/// <summary>
		/// Rows with a repeated id are logged and left out of both the cache and the list, so
		/// InitConst never sees them.
		/// </summary>
		private static void OnAddRow(TDCreditConst memberInstance)
		{
			int key = memberInstance.id;
			if (m_DataCache.ContainsKey(key))
			{
				Log.e(string.Format("Invaild,  TDCreditConstTable Id already exists {0}", key));
				return;
			}
			m_DataCache.Add(key, memberInstance);
			m_DataList.Add(memberInstance);
		}

		public static void Reload(byte[] fileData)
		{
			Parse(fileData);
		}

		public static int count { get { return m_DataCache.Count; } }

		public static List<TDCreditConst> dataList { get { return m_DataList; } }

		/// <summary>
		/// Logs a warning and returns null when the id is unknown.
		/// </summary>
		public static TDCreditConst GetData(int key)
		{
			if (m_DataCache.ContainsKey(key))
			{
				return m_DataCache[key];
			}
			Log.w(string.Format("Can't find key {0} in TDCreditConst", key));
			return null;
		}
	}
}
