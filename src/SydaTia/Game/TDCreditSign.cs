/*
 * Holds one row of the creditSign table: id, serverID, title and ptNum. ReadRow loops over the
 * field positions the reader reports on the current row until -1 and routes each by its slot in
 * filedIndex. GetFieldHeadIndex fixes Id, ServerID, Title and PtNum as slots 0 to 3, so a new
 * column needs a name there and a matching case in ReadRow.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One day of the creditSign table; serverID is the sign mission ("sign_1".."sign_7"), ptNum the shown reward.
    /// </summary>
    public class TDCreditSign
    {
        private EInt m_Id = 0;
        private string m_ServerID;
        private string m_Title;
        /// <summary>
        /// Stays 0 when no column maps to slot 3, since only case 3 writes it.
        /// </summary>
        private EInt m_PtNum = 0;

        public void Reset()
        {
        }

        public int id { get { return m_Id; } }
        public string serverID { get { return m_ServerID; } }
        public string title { get { return m_Title; } }
        public int ptNum { get { return m_PtNum; } }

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
                    case 1: m_ServerID = dataR.ReadString(); break;
                    case 2: m_Title = dataR.ReadString(); break;
                    case 3: m_PtNum = dataR.ReadInt(); break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indexHeadDic = new Dictionary<string, int>(4);
            indexHeadDic.Add("Id", 0);
            indexHeadDic.Add("ServerID", 1);
            indexHeadDic.Add("Title", 2);
            indexHeadDic.Add("PtNum", 3);
            return indexHeadDic;
        }
    }
}
