/*
 * Holds one row of the credit draw rule sheet: id, tips, type, icon name, amount, weight and a
 * limit count, all read-only once loaded.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	public class TDCreditDrawRule
    {
	private EInt   m_Id = 0;
	private string m_Tips;
	private string m_Type;
	private string m_DesIcon;
	private EInt   m_Amount = 0;
	private EInt   m_Weight = 0;
	private EInt   m_LimitCount = 0;
	
	public void Reset()
	{
		
	}

	
	public int id { get { return m_Id; } }
	public string tips { get { return m_Tips; } }
	public string type { get { return m_Type; } }
	public string desIcon { get { return m_DesIcon; } }
	public int amount { get { return m_Amount; } }
	public int weight { get { return m_Weight; } }
	public int limitCount { get { return m_LimitCount; } }
	
	
	/// <summary>
	/// Reads until MoreFieldOnRow returns -1; filedIndex turns each column position into a code
	/// from 0 to 6, and other codes leave that field at its default.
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
				case 1: m_Tips = dataR.ReadString(); break;
				case 2: m_Type = dataR.ReadString(); break;
				case 3: m_DesIcon = dataR.ReadString(); break;
				case 4: m_Amount = dataR.ReadInt(); break;
				case 5: m_Weight = dataR.ReadInt(); break;
				case 6: m_LimitCount = dataR.ReadInt(); break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// These header names must match the sheet's column titles for a field to be read at all.
	/// </summary>
	public static Dictionary<string, int> GetFieldHeadIndex()
	{
		Dictionary<string, int> indexHeadDic = new Dictionary<string, int>(7);
		indexHeadDic.Add("Id", 0);
		indexHeadDic.Add("Tips" ,1);
		indexHeadDic.Add("Type" ,2);
		indexHeadDic.Add("DesIcon" ,3);
		indexHeadDic.Add("Amount" ,4);
		indexHeadDic.Add("Weight" ,5);
		indexHeadDic.Add("LimitCount" ,6);
		return indexHeadDic;
	}
    }
}
