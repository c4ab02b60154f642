/*
 * Holds one row of the WheelTask table and works out the task's current target from its goal
 * string and the player's progress. Goal is a '|'-separated list of integers. GetTarGoal and
 * DailyChanceUseOut read this id's progress from the wheel data in GameDataMgr's game data, and
 * GetGoal indexes the same list with a 1-based step.
 */
using Ixberex;
using System.Collections.Generic;
using System;

namespace SydaTia.Game
{
    public class TDWheelTask
    {
        EInt m_Id = 0;
        string m_TaskName;
        string m_Goal;
        EInt m_Times = 0;
        public void Reset()
        {
            
        }
        /// <summary>
        /// Returns 0 for an empty goal, the last goal once progress has reached times, and
        /// otherwise the goal at index progress, so progress 0 gives the first entry. Example: goal
        /// "10|20|30" with times 3 gives 20 at progress 1 and 30 at progress 3 through the used-up
        /// branch.
        /// </summary>
        public int GetTarGoal()
        {
            if (String.IsNullOrEmpty(goal))
                return 0;
            
            var goalList = Helper.String2ListInt(goal, "|");
            if (DailyChanceUseOut())
                return goalList[goalList.Count - 1];

            if (goalList != null)
                return goalList[TSingleton<GameDataMgr>.S.GetGameData().wheelData.GetWheelTaskProgress(id)];
            else
                return -1;
        }

        /// <summary>
        /// progress counts from 1: with goal "10|20|30", GetGoal(2) returns 20 and GetGoal(4)
        /// returns -1.
        /// </summary>
        public int GetGoal(int progress)
        {
            var goalList = Helper.String2ListInt(goal, "|");
            if (progress > goalList.Count)
                return -1;
            else
                return goalList[progress - 1];
        }
        /// <summary>
        /// A times value of -1 means no limit and returns false; any other value counts as used up
        /// once the stored progress reaches it.
        /// </summary>
        public bool DailyChanceUseOut()
        {
            if (times == -1)
                return false;

            if (TSingleton<GameDataMgr>.S.GetGameData().wheelData.GetWheelTaskProgress(id) >= times)
                return true;
            else
                return false;
        }

        public int id { get { return m_Id; } }
        public string taskName { get { return m_TaskName; } }
        public string goal { get { return m_Goal; } }
        public int times { get { return m_Times; } }

        public void ReadRow( DataStreamReader dataR, int[] filedIndex )
        {
            int filedIndexOnRow  = dataR.MoreFieldOnRow();
            while (filedIndexOnRow != -1)
            {
                switch (filedIndex[filedIndexOnRow])
                {
                case 0: m_Id = dataR.ReadInt(); break;
                case 1: m_TaskName = dataR.ReadString(); break;
                case 2: m_Goal = dataR.ReadString(); break;
                case 3: m_Times = dataR.ReadInt(); break;
                }
                filedIndexOnRow  = dataR.MoreFieldOnRow();
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>( 4 );
            fieldIndex.Add(  "Id", 0 );
            fieldIndex.Add(  "TaskName", 1 );
            fieldIndex.Add(  "Goal", 2 );
            fieldIndex.Add(  "Times", 3 );
            return fieldIndex;
        }
    }
}
