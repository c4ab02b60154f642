/*
 * Holds one row of the creditPrize table: id, name and type, read-only after ReadRow. ReadRow
 * pulls field positions from the reader until -1 and turns each into a slot through filedIndex.
 * Slots 0, 1 and 2 are the header names Id, Name and Type from GetFieldHeadIndex, so those two
 * methods must change together. A column the file lacks leaves id 0 and name or type null.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One real prize of the creditPrize table (type as in CreditDefine's DRAW_TYPE_ values).
    /// </summary>
    public class TDCreditPrize
    {
        private EInt m_Id = 0;
        private string m_Name;
        private string m_Type;

        public void Reset()
        {
        }

        public int id { get { return m_Id; } }
        public string name { get { return m_Name; } }
        public string type { get { return m_Type; } }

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
                    case 1: m_Name = dataR.ReadString(); break;
                    case 2: m_Type = dataR.ReadString(); break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexHeadDic = new Dictionary<string, int>(3);
            indexHeadDic.Add("Id", 0);
            indexHeadDic.Add("Name", 1);
            indexHeadDic.Add("Type", 2);
            return indexHeadDic;
        }
    }
}
