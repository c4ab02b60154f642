/*
 * Tracks daily wheel task progress as a list of id and progress entries, plus a daily cash
 * counter. InitWithEmptyData and OnDataLoadFinished seed ids 0 to 3 at progress 0, the latter only
 * when the loaded list is null. Lookups scan the whole list by id, and both SaveWheelTaskProgress
 * and GetWheelTaskProgress append an entry for an id they do not find. ResetDailyData zeroes each
 * entry's progress but keeps the entries.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class WheelActData : DataDirtyHandler
    {
        
        public List<WheelTaskData> lstWheelTask = new List<WheelTaskData>();

        public int dailyCashTimes;

        /// <summary>
        /// Appends rather than replacing, so it expects an empty list, such as the one the field
        /// initializer creates.
        /// </summary>
        public void InitWithEmptyData()
        {
            for(int i = 0; i < 4; ++i)
            {
                var tempData = new WheelTaskData();
                tempData.id = i;
                tempData.curProgress = 0;
                lstWheelTask.Add(tempData);
            }
            SetDataDirty();
        }

        public void OnDataLoadFinished()
        {
            if (lstWheelTask == null)
            {
                lstWheelTask = new List<WheelTaskData>();
                for (int i = 0; i < 4; ++i)
                {
                    var tempData = new WheelTaskData();
                    tempData.id = i;
                    tempData.curProgress = 0;
                    lstWheelTask.Add(tempData);
                }
            }
            
            SetDataDirty();
        }
        
        /// <summary>
        /// Adds 1 to every entry with this id; if none matches, a new entry starts at 1. When the
        /// list is null, nothing is added but SetDataDirty still runs.
        /// </summary>
        public void SaveWheelTaskProgress(int id)
        {
            
            bool found = false;
            
            if(lstWheelTask != null)
            {
                lstWheelTask.ForEach(item => 
                {
                    if (item.id == id)
                    {
                        item.curProgress += 1;
                        found = true;
                    }
                });
                
                if (!found)
                {
                    var tempData = new WheelTaskData();
                    tempData.id = id;
                    tempData.curProgress += 1;
                    lstWheelTask.Add(tempData);
                }
            }
            
            SetDataDirty();
        }

        /// <summary>
        /// Returns the progress of the last matching entry. -1 marks not found, in which case a
        /// zero entry is appended and 0 returned: id 7 on the seeded list gives 0 and the list
        /// grows to 5.
        /// </summary>
        public int GetWheelTaskProgress(int id)
        {
            int getProgress = -1;
            if(lstWheelTask != null)
            {
                lstWheelTask.ForEach(item =>
                    {
                        if(item.id == id)
                        {
                            getProgress = item.curProgress;
                        }
                    });
            }

            if(getProgress == -1)
            {
                var tempData = new WheelTaskData();
                tempData.id = id;
                tempData.curProgress = 0;
                getProgress = tempData.curProgress;
                lstWheelTask.Add(tempData);
            }

            return getProgress;
        }

        /// <summary>
        /// Progress goes back to 0 but the ids stay, so the next day reuses the same entries.
        /// </summary>
        public void ResetDailyData()
        {
            if(lstWheelTask != null)
            {
                lstWheelTask.ForEach(item =>
                {
                    item.curProgress = 0;
                });
            }

            dailyCashTimes = 0;

            SetDataDirty();
        }

        public void AddDailyCashTimes()
        {
            dailyCashTimes += 1;
            SetDataDirty();
        }
    }
}
