/*
 * Records finished main tasks and their reward claims, marking the data dirty after each change so
 * it can be saved.
 */
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The main tasks finished so far; one entry per task id.
    /// </summary>
    public class MainTaskData : DataDirtyHandler
    {
        public List<MainTaskItemData> finishedTaskList = new List<MainTaskItemData>();

        public void OnTaskFinished(int taskId)
        {
            GetOrAdd(taskId);
            SetDataDirty();
        }

        public void OnTaskRewardClaimed(int taskId)
        {
            // Claiming a task that has no entry yet adds one first, so it then also reads as
            // finished.
            GetOrAdd(taskId).isRewardClaimed = true;
            SetDataDirty();
        }

        private MainTaskItemData GetOrAdd(int taskId)
        {
            var item = finishedTaskList.Find(task => task.taskId == taskId);
            if (item == null)
            {
                item = new MainTaskItemData();
                item.taskId = taskId;
                finishedTaskList.Add(item);
            }
            return item;
        }
    }
}
