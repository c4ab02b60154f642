/*
 * One row of the ClassicModeLevel table, filled field by field from a data stream.
 */
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
    /// <summary>
    /// One classic-mode level: the total score to reach for the level to rise.
    /// </summary>
    public class TDClassicModeLevel
    {
        int m_Level;
        int m_Score;

        public int level { get { return m_Level; } }
        public int score { get { return m_Score; } }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            // MoreFieldOnRow gives the file column of the next field, or -1 at the end of the row;
            // filedIndex turns that column into a slot from GetFieldHeadIndex, and a slot with no
            // case reads nothing here.
            int filedIndexOnRow = dataR.MoreFieldOnRow();
            while (filedIndexOnRow != -1)
            {
                switch (filedIndex[filedIndexOnRow])
                {
                    case 0: m_Level = dataR.ReadInt(); break;
                    case 1: m_Score = dataR.ReadInt(); break;
                }
                filedIndexOnRow = dataR.MoreFieldOnRow();
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // Slots 0 and 1 here must stay in step with the cases in ReadRow.
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(2);
            fieldIndex.Add("Level", 0);
            fieldIndex.Add("Score", 1);
            return fieldIndex;
        }
    }
}
