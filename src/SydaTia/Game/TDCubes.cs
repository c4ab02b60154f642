/*
 * Holds one block shape row with iD, difficulty and blocksInfo. ReadRow reads the first field
 * position before the loop and the next one at its end, stopping at -1. Each position's slot from
 * filedIndex picks the reader call, following GetFieldHeadIndex's ID, Difficulty and BlocksInfo as
 * 0 to 2, and a slot with no case reads nothing.
 */
using Ixberex;
using System.Collections.Generic;
namespace SydaTia.Game
{
    /// <summary>
    /// One block shape row: its CubeType name and the difficulty list it belongs to.
    /// </summary>
    public class TDCubes
    {
        EInt m_ID = 0;
        EInt m_Difficulty = 0;
        string m_BlocksInfo;
        /// <summary>
        /// Empty body: nothing is cleared.
        /// </summary>
        public void Reset()
        {
        }

        public int iD { get { return m_ID; } }
        public int difficulty { get { return m_Difficulty; } }
        public string blocksInfo { get { return m_BlocksInfo; } }

        public void ReadRow( DataStreamReader dataR, int[] filedIndex )
        {
            int filedIndexOnRow  = dataR.MoreFieldOnRow();
            while (filedIndexOnRow != -1)
            {
                switch (filedIndex[filedIndexOnRow])
                {
                case 0: m_ID = dataR.ReadInt(); break;
                case 1: m_Difficulty = dataR.ReadInt(); break;
                case 2: m_BlocksInfo = dataR.ReadString(); break;
                }
                filedIndexOnRow  = dataR.MoreFieldOnRow();
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>( 3 );
            fieldIndex.Add(  "ID", 0 );
            fieldIndex.Add(  "Difficulty", 1 );
            fieldIndex.Add(  "BlocksInfo", 2 );
            return fieldIndex;
        }
    }
}
