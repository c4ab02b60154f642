/*
 * One key and text pair of the creditLanguage table, filled by ReadRow from the current row of a
 * data stream; GetFieldHeadIndex maps the Key and Value headers to slots 0 and 1.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One text of the creditLanguage table; a Value may hold string.Format places ({0}).
    /// </summary>
    public class TDCreditLanguage
    {
        private string m_Key;
        private string m_Value;

        public string key { get { return m_Key; } }
        public string value { get { return m_Value; } }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int index = 0;
            while (true)
            {
                // Returns -1 at the end of the row, which stops the loop; any other value is a
                // file column mapped to a slot through filedIndex.
                index = dataR.MoreFieldOnRow();
                if (index == -1) break;
                switch (filedIndex[index])
                {
                    case 0: m_Key = dataR.ReadString(); break;
                    case 1: m_Value = dataR.ReadString(); break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexHeadDic = new Dictionary<string, int>(2);
            indexHeadDic.Add("Key", 0);
            indexHeadDic.Add("Value", 1);
            return indexHeadDic;
        }
    }
}
