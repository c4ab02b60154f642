/*
 * Holds one row of the creditNotificator table with read-only id, title and msg. ReadRow asks the
 * reader for the next field position on the row until it answers -1, and filedIndex turns each
 * position into a slot. Slots 0, 1 and 2 are the names Id, Title and Msg from GetFieldHeadIndex,
 * so the two methods must change together, and any other slot reads nothing.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One local notification; title and msg are creditLanguage keys.
    /// </summary>
    public class TDCreditNotificator
    {
        private EInt m_Id = 0;
        private string m_Title;
        private string m_Msg;

        public void Reset()
        {
        }

        public int id { get { return m_Id; } }
        public string title { get { return m_Title; } }
        public string msg { get { return m_Msg; } }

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
                    case 1: m_Title = dataR.ReadString(); break;
                    case 2: m_Msg = dataR.ReadString(); break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexHeadDic = new Dictionary<string, int>(3);
            indexHeadDic.Add("Id", 0);
            indexHeadDic.Add("Title", 1);
            indexHeadDic.Add("Msg", 2);
            return indexHeadDic;
        }
    }
}
