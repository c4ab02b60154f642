/*
 * One row of the creditWithdraw config table. ReadRow maps column codes 0 to 2 from
 * GetFieldHeadIndex onto the id, the Cash string and the integer NeedPt, which the getters expose
 * read-only.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class TDCreditWithdraw
	{
		private EInt m_Id = 0;
		private string m_Cash;
		private EInt m_NeedPt = 0;

		public void Reset()
		{
		     



		}

		public int id { get { return m_Id; }}
		public string cash { get { return m_Cash; }}
		public int needPt { get { return m_NeedPt; }}
		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int index = 0;
			do 
			{
				// Stops at -1; columns whose code is not 0, 1 or 2 are passed over by the switch.
				index = dataR.MoreFieldOnRow();
				if (index == -1)
				{
					break;
				}
				switch (filedIndex[index])
				{
					case 0:
						m_Id =  dataR.ReadInt();  
						break;
					case 1:
						m_Cash =  dataR.ReadString();  
						break;
					case 2:
						m_NeedPt =  dataR.ReadInt();  
						break;
				}
			} while (true);
		}

		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> dictIndex = new Dictionary<string, int>(3);
			dictIndex.Add("Id", 0);
			dictIndex.Add("Cash", 1);
			dictIndex.Add("NeedPt", 2);
			return dictIndex;
		}

	}
}
