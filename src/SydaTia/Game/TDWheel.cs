/*
 * Holds one row of the Wheel table: an id, two display strings, and integer type, count, weight
 * and needTimes values. ReadRow reads the current row from a DataStreamReader, routing each column
 * through the field-number array built from GetFieldHeadIndex. The properties then expose the
 * values read-only.
 */
using Ixberex;
using System.Collections.Generic;
namespace SydaTia.Game
{
    public class TDWheel
    {
        EInt m_Id = 0;
        /// <summary>
        /// These strings stay null if no column maps to them, while the EInt fields start at 0.
        /// </summary>
        string m_SpriteName;
        string m_RewardName;
        EInt m_Type = 0;
        EInt m_Count = 0;
        EInt m_Weight = 0;
        EInt m_NeedTimes = 0;
        public void Reset() {
            
        }

        public int id { get { return m_Id; } }
        public string spriteName { get { return m_SpriteName; } }
        public string rewardName { get { return m_RewardName; } }
        public int type { get { return m_Type; } }
        public int count { get { return m_Count; } }
        public int weight { get { return m_Weight; } }
        public int needTimes { get { return m_NeedTimes; } }

        public void ReadRow( DataStreamReader dataR, int[] filedIndex )
        {
            // Loops until MoreFieldOnRow returns -1. The case chosen decides whether ReadString or
            // ReadInt consumes the value.
            int filedIndexOnRow  = dataR.MoreFieldOnRow();
            while (filedIndexOnRow != -1)
            {
                switch (filedIndex[filedIndexOnRow])
                {
                case 0: m_Id = dataR.ReadInt(); break;
                case 1: m_SpriteName = dataR.ReadString(); break;
                case 2: m_RewardName = dataR.ReadString(); break;
                case 3: m_Type = dataR.ReadInt(); break;
                case 4: m_Count = dataR.ReadInt(); break;
                case 5: m_Weight = dataR.ReadInt(); break;
                case 6: m_NeedTimes = dataR.ReadInt(); break;
                }
                filedIndexOnRow  = dataR.MoreFieldOnRow();
            }
        }

        /// <summary>
        /// The capacity of 7 matches the seven entries, and each number must stay in step with the
        /// case labels in ReadRow.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>( 7 );
            fieldIndex.Add(  "Id", 0 );
            fieldIndex.Add(  "SpriteName", 1 );
            fieldIndex.Add(  "RewardName", 2 );
            fieldIndex.Add(  "Type", 3 );
            fieldIndex.Add(  "Count", 4 );
            fieldIndex.Add(  "Weight", 5 );
            fieldIndex.Add(   "NeedTimes", 6 );
            return fieldIndex;
        }
    }
}
