/*
 * One row of the creditJPTask table: ReadRow fills its fields from the data stream column by
 * column, using the slot numbers GetFieldHeadIndex gives the header names.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One jackpot task of the creditJPTask table; serverId is its mission id.
    /// </summary>
    public class TDCreditJPTask
    {
        private EInt m_Id = 0;
        private string m_ServerId;
        private string m_Title;
        private string m_QuestGoal;
        private EInt m_PtNum = 0;

        /// <summary>
        /// Empty; the table calls it on each row after storing it.
        /// </summary>
        public void Reset()
        {
        }

        public int id { get { return m_Id; } }
        public string serverId { get { return m_ServerId; } }
        public string title { get { return m_Title; } }
        public string questGoal { get { return m_QuestGoal; } }
        public int ptNum { get { return m_PtNum; } }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int index = 0;
            while (true)
            {
                // -1 ends the row; any other value is a file column, mapped to a slot through
                // filedIndex.
                index = dataR.MoreFieldOnRow();
                if (index == -1) break;
                switch (filedIndex[index])
                {
                    case 0: m_Id = dataR.ReadInt(); break;
                    case 1: m_ServerId = dataR.ReadString(); break;
                    case 2: m_Title = dataR.ReadString(); break;
                    case 3: m_QuestGoal = dataR.ReadString(); break;
                    case 4: m_PtNum = dataR.ReadInt(); break;
                    // Slots outside 0 to 4 read nothing here.
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // Capacity 5 is the header count, and slots 0 to 4 must stay in step with the cases in
            // ReadRow.
            Dictionary<string, int> indexHeadDic = new Dictionary<string, int>(5);
            indexHeadDic.Add("Id", 0);
            indexHeadDic.Add("ServerId", 1);
            indexHeadDic.Add("Title", 2);
            indexHeadDic.Add("QuestGoal", 3);
            indexHeadDic.Add("PtNum", 4);
            return indexHeadDic;
        }
    }
}
