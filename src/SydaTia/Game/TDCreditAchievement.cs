/*
 * Loads the credit achievement configuration sheet and offers lookups by numeric id and by server
 * id. Parse is registered through the table metadata under creditAchievement and reads each row
 * into a TDCreditAchievement using the column map from GetFieldHeadIndex. It rebuilds the id
 * dictionary and the ordered list. The server-id dictionary is separate and filled only by
 * InitAchievementServerDict, which sees rows only after Parse has run.
 */
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDCreditAchievement
    {
	private EInt   m_Id = 0;
	private string m_ServerId;
	private string m_Title;
	private string m_Des;
	private string m_TypeId;
	private string m_TypeVal;
	private string m_QuestGoal;
	private EInt   m_Difficulty = 0;
	private EInt   m_PtNum = 0;
	
	public void Reset()
	{
		
	}

	
	public int id { get { return m_Id; } }
	public string serverId { get { return m_ServerId; } }
	public string title { get { return m_Title; } }
	public string des { get { return m_Des; } }
	public string typeId { get { return m_TypeId; } }
	public string typeVal { get { return m_TypeVal; } }
	public string questGoal { get { return m_QuestGoal; } }
	public int difficulty { get { return m_Difficulty; } }
	public int ptNum { get { return m_PtNum; } }
	
	
	/// <summary>
	/// Reads fields until MoreFieldOnRow returns -1 at the end of the row; each column position
	/// goes through filedIndex to a field code from GetFieldHeadIndex, and codes outside 0 to 8 set
	/// no field.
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
				case 1: m_ServerId = dataR.ReadString(); break;
				case 2: m_Title = dataR.ReadString(); break;
				case 3: m_Des = dataR.ReadString(); break;
				case 4: m_TypeId = dataR.ReadString(); break;
				case 5: m_TypeVal = dataR.ReadString(); break;
				case 6: m_QuestGoal = dataR.ReadString(); break;
				case 7: m_Difficulty = dataR.ReadInt(); break;
				case 8: m_PtNum = dataR.ReadInt(); break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Maps header names to the codes switched on in ReadRow, so a new column needs an entry here
	/// and a matching case there.
	/// </summary>
	public static Dictionary<string, int> GetFieldHeadIndex()
	{
		Dictionary<string, int> indexHeadDic = new Dictionary<string, int>(9);
		indexHeadDic.Add("Id", 0);
		indexHeadDic.Add("ServerId" ,1);
		indexHeadDic.Add("Title" ,2);
		indexHeadDic.Add("Des" ,3);
		indexHeadDic.Add("TypeId" ,4);
		indexHeadDic.Add("TypeVal" ,5);
		indexHeadDic.Add("QuestGoal" ,6);
		indexHeadDic.Add("Difficulty" ,7);
		indexHeadDic.Add("PtNum" ,8);
		return indexHeadDic;
	}
    }
	
    
	public static class TDCreditAchievementTable
    {
	private static Dictionary<string, TDCreditAchievement> m_DictServerAchievements = new Dictionary<string, TDCreditAchievement>();
	private static void CompleteRowAdd(TDCreditAchievement tdData)
	{
	}

	/// <summary>
	/// When several rows share a serverId the first in list order wins, and a null serverId makes
	/// ContainsKey throw.
	/// </summary>
	public static void InitAchievementServerDict()
	{
		for (int i = 0; i < m_DataList.Count; i++)
		{
			if (!m_DictServerAchievements.ContainsKey(m_DataList[i].serverId))
			{
				m_DictServerAchievements.Add(m_DataList[i].serverId, m_DataList[i]);
			}
		}
	}

	public static Dictionary<string, TDCreditAchievement> dictServerAchievements { get { return m_DictServerAchievements; } }

	/// <summary>
	/// Returns null for an unknown serverId without logging, unlike GetData.
	/// </summary>
	public static TDCreditAchievement GetAchievementConf(string serverId)
	{
		if (m_DictServerAchievements.ContainsKey(serverId))
		{
			return m_DictServerAchievements[serverId];
		}
		return null;
	}

	static private TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "creditAchievement");
	static public TDTableMetaData metaData{get{return m_MetaData;}}
	
	static private Dictionary<int, TDCreditAchievement> m_DataCache = new Dictionary<int, TDCreditAchievement>();
	static private List<TDCreditAchievement> m_DataList = new List<TDCreditAchievement>();
	
	public static void Parse(byte[] fileData)
	{
		// Clearing both collections first makes a reload replace every row; the server-id
		// dictionary is not touched here.
		m_DataCache.Clear();
		m_DataList.Clear();
		
		DataStreamReader dataReader = new DataStreamReader(fileData);
		int count = dataReader.GetRowCount();
		int[] filedIndex = dataReader.GetFieldIndex(TDCreditAchievement.GetFieldHeadIndex());
		
		for (int i = 0; i < count; ++i)
		{
			TDCreditAchievement memberInstance = new TDCreditAchievement();
			memberInstance.ReadRow(dataReader, filedIndex);
			
			OnAddRow(memberInstance);
			
			memberInstance.Reset();
			CompleteRowAdd(memberInstance);
		}
		
		Log.i(string.Format("Parse Success TDCreditAchievement"));
	}
	
	/// <summary>
	/// A row whose id is already cached is logged and kept out of both the cache and the list, so
	/// the first row with an id wins.
	/// </summary>
	private static void OnAddRow(TDCreditAchievement memberInstance)
	{
		int key = memberInstance.id;
		if (m_DataCache.ContainsKey(key))
		{
			Log.e(string.Format("Invaild,  TDCreditAchievementTable Id already exists {0}", key));
			return;
		}
		m_DataCache.Add(key, memberInstance);
		m_DataList.Add(memberInstance);
	}

	public static void Reload(byte[] fileData)
	{
		Parse(fileData);
	}

	/// <summary>
	/// Counts unique ids, which equals the list length because both are filled together.
	/// </summary>
	public static int count { get { return m_DataCache.Count; } }
	
	public static List<TDCreditAchievement> dataList {get { return m_DataList; } }
	
	public static TDCreditAchievement GetData(int key)
	{
		if (m_DataCache.ContainsKey(key))
		{
			return m_DataCache[key];
		}
		Log.w(string.Format("Can't find key {0} in TDCreditAchievement", key));
	    return null;
	}
    }
}
