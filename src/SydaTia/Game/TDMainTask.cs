/*
 * Holds one main task row: an id plus condition and reward type and value texts, with no Reset.
 * ReadRow fetches field positions from the reader until -1 and routes each through filedIndex to
 * one of five slots. GetFieldHeadIndex names those slots Id, ConditionType, ConditionValue,
 * RewardType and RewardValue as 0 to 4. The four texts are kept exactly as read, and a column the
 * file lacks leaves its text null.
 */
using Ixberex;
using System.Collections.Generic;
namespace SydaTia.Game
{
    /// <summary>
    /// One main task: ConditionType names a checker class without its "Checker" suffix and
    /// RewardType a handler class without its "RewardHandler" suffix; the values are their Init texts.
    /// </summary>
    public class TDMainTask
    {
        EInt m_Id = 0;
        string m_ConditionType;
        string m_ConditionValue;
        string m_RewardType;
        string m_RewardValue;

        public int id { get { return m_Id; } }
        public string conditionType { get { return m_ConditionType; } }
        public string conditionValue { get { return m_ConditionValue; } }
        public string rewardType { get { return m_RewardType; } }
        public string rewardValue { get { return m_RewardValue; } }

        public void ReadRow( DataStreamReader dataR, int[] filedIndex )
        {
            int filedIndexOnRow  = dataR.MoreFieldOnRow();
            while (filedIndexOnRow != -1)
            {
                switch (filedIndex[filedIndexOnRow])
                {
                case 0: m_Id = dataR.ReadInt(); break;
                // TaskItem appends "Checker" or "RewardHandler" to this text and looks the class
                // up with Type.GetType, which matches case exactly, so the text must spell the
                // class name precisely.
                case 1: m_ConditionType = dataR.ReadString(); break;
                case 2: m_ConditionValue = dataR.ReadString(); break;
                case 3: m_RewardType = dataR.ReadString(); break;
                case 4: m_RewardValue = dataR.ReadString(); break;
                }
                filedIndexOnRow  = dataR.MoreFieldOnRow();
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>( 5 );
            fieldIndex.Add(  "Id", 0 );
            fieldIndex.Add(  "ConditionType", 1 );
            fieldIndex.Add(  "ConditionValue", 2 );
            fieldIndex.Add(  "RewardType", 3 );
            fieldIndex.Add(  "RewardValue", 4 );
            return fieldIndex;
        }
    }
}
