/*
 * One row of the creditWheel config table, filled field by field by ReadRow from a
 * DataStreamReader and exposed through read-only getters. Numeric columns are stored as EInt and
 * returned as int; wheelCount and checkMethod stay as raw strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class TDCreditWheel
	{
		private EInt m_Id = 0;
		private string m_Tips;
		private string m_Type;
		private string m_DesIcon;
		private string m_HandlerName;
		private EInt m_Amount = 0;
		private EInt m_Weight = 0;
		private string m_CheckMethod;
		private string m_WheelCount;
		private EInt m_RewardCount = 0;

		/// <summary>
		/// Empty; called by TDCreditWheelTable after the row is added.
		/// </summary>
		public void Reset()
		{
		     



		}

		public int id { get { return m_Id; }}
		public string tips { get { return m_Tips; }}
		public string type { get { return m_Type; }}
		public string desIcon { get { return m_DesIcon; }}
		public string handlerName { get { return m_HandlerName; }}
		public int amount { get { return m_Amount; }}
		public int weight { get { return m_Weight; }}
		public string checkMethod { get { return m_CheckMethod; }}
		public string wheelCount { get { return m_WheelCount; }}
		public int rewardCount { get { return m_RewardCount; }}
		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int index = 0;
			do 
			{
				// -1 marks the end of the row's fields; any other value is a column position
				// looked up in filedIndex.
				index = dataR.MoreFieldOnRow();
				if (index == -1)
				{
					break;
				}
				// Codes come from GetFieldHeadIndex, e.g. "Weight" is 6, so its value is read with
				// ReadInt into m_Weight.
				switch (filedIndex[index])
				{
					case 0:
						m_Id =  dataR.ReadInt();  
						break;
					case 1:
						m_Tips =  dataR.ReadString();  
						break;
					case 2:
						m_Type =  dataR.ReadString();  
						break;
					case 3:
						m_DesIcon =  dataR.ReadString();  
						break;
					case 4:
						m_HandlerName =  dataR.ReadString();  
						break;
					case 5:
						m_Amount =  dataR.ReadInt();  
						break;
					case 6:
						m_Weight =  dataR.ReadInt();  
						break;
					case 7:
						m_CheckMethod =  dataR.ReadString();  
						break;
					case 8:
						// WheelCount is read as a string, not a number.
						m_WheelCount =  dataR.ReadString();  
						break;
					case 9:
						m_RewardCount =  dataR.ReadInt();  
						break;
				}
			} while (true);
		}

		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			// Ten header names map to codes 0 to 9; adding a column means adding both an entry
			// here and a matching case in ReadRow.
			Dictionary<string, int> dictIndex = new Dictionary<string, int>(10);
			dictIndex.Add("Id", 0);
			dictIndex.Add("Tips", 1);
			dictIndex.Add("Type", 2);
			dictIndex.Add("DesIcon", 3);
			dictIndex.Add("HandlerName", 4);
			dictIndex.Add("Amount", 5);
			dictIndex.Add("Weight", 6);
			dictIndex.Add("CheckMethod", 7);
			dictIndex.Add("WheelCount", 8);
			dictIndex.Add("RewardCount", 9);
			return dictIndex;
		}

	}
}
