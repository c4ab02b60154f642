/*
 * One row of the drawItem config table. ReadRow decodes each column by the code GetFieldHeadIndex
 * assigns it. Amount is read as a float into an EFloat, the other numbers as ints into EInt, and
 * text columns such as ShotTime as strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class TDDrawItem
	{
		private EInt m_Id = 0;
		private string m_Type;
		private string m_RwdIcon;
		private EFloat m_Amount = 0;
		private EInt m_CanDouble = 0;
		private EInt m_Weight = 0;
		private EInt m_MaxDrawTime = 0;
		private string m_ShotTime;

		/// <summary>
		/// Empty; TDDrawItemTable calls it after adding the row.
		/// </summary>
		public void Reset()
		{
		     



		}

		public int id { get { return m_Id; }}
		public string type { get { return m_Type; }}
		public string rwdIcon { get { return m_RwdIcon; }}
		public float amount { get { return m_Amount; }}
		public int canDouble { get { return m_CanDouble; }}
		public int weight { get { return m_Weight; }}
		public int maxDrawTime { get { return m_MaxDrawTime; }}
		public string shotTime { get { return m_ShotTime; }}
		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int index = 0;
			do 
			{
				index = dataR.MoreFieldOnRow();
				if (index == -1)
				{
					break;
				}
				// E.g. a column named "Amount" has code 3, so its value goes through ReadFloat; a
				// code with no case is read by nothing here.
				switch (filedIndex[index])
				{
					case 0:
						m_Id =  dataR.ReadInt();  
						break;
					case 1:
						m_Type =  dataR.ReadString();  
						break;
					case 2:
						m_RwdIcon =  dataR.ReadString();  
						break;
					case 3:
						m_Amount =  dataR.ReadFloat();  
						break;
					case 4:
						m_CanDouble =  dataR.ReadInt();  
						break;
					case 5:
						m_Weight =  dataR.ReadInt();  
						break;
					case 6:
						m_MaxDrawTime =  dataR.ReadInt();  
						break;
					case 7:
						m_ShotTime =  dataR.ReadString();  
						break;
				}
			} while (true);
		}

		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			// Eight entries, codes 0 to 7, one per switch case in ReadRow.
			Dictionary<string, int> dictIndex = new Dictionary<string, int>(8);
			dictIndex.Add("Id", 0);
			dictIndex.Add("Type", 1);
			dictIndex.Add("RwdIcon", 2);
			dictIndex.Add("Amount", 3);
			dictIndex.Add("CanDouble", 4);
			dictIndex.Add("Weight", 5);
			dictIndex.Add("MaxDrawTime", 6);
			dictIndex.Add("ShotTime", 7);
			return dictIndex;
		}

	}
}
