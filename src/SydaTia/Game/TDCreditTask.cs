/*
 * One row of the creditTask config table. ReadRow fills its private fields from a
 * DataStreamReader, using the column-to-code array built from GetFieldHeadIndex. The getters
 * expose the fields read-only, with EInt fields returned as int.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class TDCreditTask
	{
		private EInt m_Id = 0;
		private string m_ServerId;
		private string m_Title;
		private string m_Des;
		private string m_Handler;
		private EInt m_NeedNew = 0;
		private string m_QuestGoal;
		private EInt m_CanDouble = 0;
		private EInt m_PtNum = 0;

		/// <summary>
		/// Empty; the table calls it after each row is stored.
		/// </summary>
		public void Reset()
		{
		     



		}

		public int id { get { return m_Id; }}
		public string serverId { get { return m_ServerId; }}
		public string title { get { return m_Title; }}
		public string des { get { return m_Des; }}
		public string handler { get { return m_Handler; }}
		public int needNew { get { return m_NeedNew; }}
		public string questGoal { get { return m_QuestGoal; }}
		public int canDouble { get { return m_CanDouble; }}
		public int ptNum { get { return m_PtNum; }}
		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int index = 0;
			do 
			{
				// MoreFieldOnRow yields the next column position, or -1 once the row has no more
				// fields, which ends the loop.
				index = dataR.MoreFieldOnRow();
				if (index == -1)
				{
					break;
				}
				// filedIndex turns the column position into a code from GetFieldHeadIndex, e.g.
				// "Title" maps to 2, which lands in m_Title; a code outside 0 to 8 matches no
				// case.
				switch (filedIndex[index])
				{
					case 0:
						m_Id =  dataR.ReadInt();  
						break;
					case 1:
						m_ServerId =  dataR.ReadString();  
						break;
					case 2:
						m_Title =  dataR.ReadString();  
						break;
					case 3:
						m_Des =  dataR.ReadString();  
						break;
					case 4:
						m_Handler =  dataR.ReadString();  
						break;
					case 5:
						m_NeedNew =  dataR.ReadInt();  
						break;
					case 6:
						m_QuestGoal =  dataR.ReadString();  
						break;
					case 7:
						m_CanDouble =  dataR.ReadInt();  
						break;
					case 8:
						m_PtNum =  dataR.ReadInt();  
						break;
				}
			} while (true);
		}

		/// <summary>
		/// Header name to code pairs; each code must equal a case in ReadRow's switch, and names
		/// are case-sensitive as plain Dictionary keys.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dictIndex = new Dictionary<string, int>(9);
			dictIndex.Add("Id", 0);
			dictIndex.Add("ServerId", 1);
			dictIndex.Add("Title", 2);
			dictIndex.Add("Des", 3);
			dictIndex.Add("Handler", 4);
			dictIndex.Add("NeedNew", 5);
			dictIndex.Add("QuestGoal", 6);
			dictIndex.Add("CanDouble", 7);
			dictIndex.Add("PtNum", 8);
			return dictIndex;
		}

	}
}
