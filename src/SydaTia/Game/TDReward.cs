/*
 * Holds one row of the Reward table: a day number, daily and per-reward limits, a level interval
 * and a probability. ReadRow fills the fields from a DataStreamReader, sending each column through
 * the field-number array that the table class builds from GetFieldHeadIndex. After that the values
 * are read-only through the properties.
 */
using Ixberex;
using System.Collections.Generic;
namespace SydaTia.Game
{
    public class TDReward
    {
        /// <summary>
        /// Values are held as EInt/EFloat and converted back to plain int/float by the properties below.
        /// </summary>
        EInt m_Day = 0;
        EFloat m_DailyRewardMax = 0.0f;
        EFloat m_SingleRewardMin = 0.0f;
        EFloat m_SingleRewardMax = 0.0f;
        EInt m_LevelRedpackInterval = 0;
        EFloat m_RandomRedpackProbability = 0.0f;
        /// <summary>
        /// Does nothing, although the table still calls it after each row is added.
        /// </summary>
        public void Reset() {
            
        }

        public int day { get { return m_Day; } }
        public float dailyRewardMax { get { return m_DailyRewardMax; } }
        public float singleRewardMin { get { return m_SingleRewardMin; } }
        public float singleRewardMax { get { return m_SingleRewardMax; } }
        public int levelRedpackInterval { get { return m_LevelRedpackInterval; } }
        public float randomRedpackProbability { get { return m_RandomRedpackProbability; } }

        public void ReadRow( DataStreamReader dataR, int[] filedIndex )
        {
            // MoreFieldOnRow gives the next column position on the current row and -1 at the row's
            // end. Each position is mapped through filedIndex to a case below, and a mapped number
            // with no case gets no Read call here.
            int filedIndexOnRow  = dataR.MoreFieldOnRow();
            while (filedIndexOnRow != -1)
            {
                switch (filedIndex[filedIndexOnRow])
                {
                case 0: m_Day = dataR.ReadInt(); break;
                case 1: m_DailyRewardMax = dataR.ReadFloat(); break;
                case 2: m_SingleRewardMin = dataR.ReadFloat(); break;
                case 3: m_SingleRewardMax = dataR.ReadFloat(); break;
                case 4: m_LevelRedpackInterval = dataR.ReadInt(); break;
                case 5: m_RandomRedpackProbability = dataR.ReadFloat(); break;
                }
                filedIndexOnRow  = dataR.MoreFieldOnRow();
            }
        }

        /// <summary>
        /// The numbers are the case labels ReadRow switches on, so changing a key or number needs
        /// the matching case changed too. The keys are the column header names passed to
        /// GetFieldIndex.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>( 6 );
            fieldIndex.Add(  "Day", 0 );
            fieldIndex.Add(  "DailyRewardMax", 1 );
            fieldIndex.Add(  "SingleRewardMin", 2 );
            fieldIndex.Add(  "SingleRewardMax", 3 );
            fieldIndex.Add(  "LevelRedpackInterval", 4 );
            fieldIndex.Add(  "RandomRedpackProbability", 5 );
            return fieldIndex;
        }
    }
}
