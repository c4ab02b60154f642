/*
 * One row of the creditJackpotItem table. ReadRow walks the fields of the current row, turns each
 * file column into a slot through filedIndex and reads a string or an int into the field for that
 * slot; GetFieldHeadIndex gives the header-to-slot map from which the table builds filedIndex.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One jackpot prize: its type (a PropertyType name), weight, cap (MaxCount, 0 = none) and
    /// forced draw number (ShotTime, 0 = none).
    /// </summary>
    public class TDCreditJackpotItem
    {
        private EInt m_Id = 0;
        private string m_ServerId;
        private string m_Name;
        private string m_Type;
        /// <summary>
        /// Amount, weight, cap and forced draw number stay 0 when the row carries no such column.
        /// </summary>
        private EInt m_Amount = 0;
        private EInt m_Weight = 0;
        private EInt m_MaxCount = 0;
        private EInt m_ShotTime = 0;

        /// <summary>
        /// Empty; the table calls it on each row after storing it.
        /// </summary>
        public void Reset()
        {
        }

        public int id { get { return m_Id; } }
        public string serverId { get { return m_ServerId; } }
        public string name { get { return m_Name; } }
        public string type { get { return m_Type; } }
        public int amount { get { return m_Amount; } }
        public int weight { get { return m_Weight; } }
        public int maxCount { get { return m_MaxCount; } }
        public int shotTime { get { return m_ShotTime; } }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int index = 0;
            while (true)
            {
                index = dataR.MoreFieldOnRow();
                // -1 marks the end of the row and stops the loop, which otherwise runs once per
                // field.
                if (index == -1) break;
                switch (filedIndex[index])
                {
                    case 0: m_Id = dataR.ReadInt(); break;
                    case 1: m_ServerId = dataR.ReadString(); break;
                    case 2: m_Name = dataR.ReadString(); break;
                    case 3: m_Type = dataR.ReadString(); break;
                    case 4: m_Amount = dataR.ReadInt(); break;
                    case 5: m_Weight = dataR.ReadInt(); break;
                    case 6: m_MaxCount = dataR.ReadInt(); break;
                    case 7: m_ShotTime = dataR.ReadInt(); break;
                    // Slots outside 0 to 7 read nothing here.
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // Capacity 8 equals the header count; slots 0 to 7 must stay in step with the cases in
            // ReadRow.
            Dictionary<string, int> indexHeadDic = new Dictionary<string, int>(8);
            indexHeadDic.Add("Id", 0);
            indexHeadDic.Add("ServerId", 1);
            indexHeadDic.Add("Name", 2);
            indexHeadDic.Add("Type", 3);
            indexHeadDic.Add("Amount", 4);
            indexHeadDic.Add("Weight", 5);
            indexHeadDic.Add("MaxCount", 6);
            indexHeadDic.Add("ShotTime", 7);
            return indexHeadDic;
        }
    }
}
