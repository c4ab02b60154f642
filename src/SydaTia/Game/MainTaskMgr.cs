/*
 * Keeps up to three active main tasks in ascending id order, built from the saved task data. Init
 * must run first so that the wrapper holds the saved data; the initial list is filled from the
 * first unclaimed ids. Claiming a reward records it, drops the task and refills the list from past
 * the last active id. Each TaskItem reports state changes through a callback, which forwards them
 * to registered observers and records finished tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class MainTaskDataWrapper
    {
        MainTaskData m_Data;

        public void Init()
        {
            m_Data = TSingleton<GameDataMgr>.S.GetMainTaskData();
        }

        /// <summary>
        /// Scans ids from fromId up to 50 inclusive and returns the first whose reward is not
        /// claimed, or -1 when none is left in that range. A task with no entry in the finished
        /// list counts as unclaimed.
        /// </summary>
        public int GetFirstUnclaimedTaskId(int fromId)
        {
            for (int i = fromId; i <= 50; i++)
            {
                if (!IsTaskRewardClaimed(i))
                {
                    return i;
                }
            }
            return -1;
        }

        bool IsTaskFinished(int taskId)
        {
            bool isDone = false;
            foreach (var task in m_Data.finishedTaskList)
            {
                if (task.taskId == taskId)
                {
                    isDone = true;
                    break;
                }
            }
            return isDone;
        }

        /// <summary>
        /// Only an entry with this id and its reward flag set counts as claimed.
        /// </summary>
        bool IsTaskRewardClaimed(int taskId)
        {
            bool isClaimed = false;
            foreach (var task in m_Data.finishedTaskList)
            {
                if (task.taskId == taskId && task.isRewardClaimed)
                {
                    isClaimed = true;
                    break;
                }
            }
            return isClaimed;
        }
    }

    public class MainTaskMgr : TSingleton<MainTaskMgr>
    {            
        string m_MainTaskTableName = "TDMainTaskTable";

        private const int CUR_TASK_MAX_COUNT = 3;
        
        MainTaskDataWrapper m_MainTaskData = new MainTaskDataWrapper();

        List<TaskItem> m_CurTaskList = new List<TaskItem>();

        List<IMainTaskObserver> m_MainTaskObserverList = new List<IMainTaskObserver>();

        public List<TaskItem> CurTaskList { get { return m_CurTaskList; } }

        public void Init()
        {
            m_MainTaskData.Init();
            InitTaskList();
        }

        public void ClaimReward(TaskItem taskItem)
        {
            // The claim is stored in the saved data before the task object is told, and then the
            // task leaves the active list.
            TSingleton<GameDataMgr>.S.GetMainTaskData().OnTaskRewardClaimed(taskItem.GetId());
            taskItem.ClaimReward();
            
            if (m_CurTaskList.Contains(taskItem))
            {
                m_CurTaskList.Remove(taskItem);
            }

            // The active tasks are the first unclaimed ids in ascending order, so the next one is
            // searched past the last of them; a search from id 1 would add an active one again.
            int fromId = m_CurTaskList.Count > 0 ? m_CurTaskList[m_CurTaskList.Count - 1].GetId() + 1 : 1;
            // Example: with active tasks 4, 5 and 7, claiming 5 leaves 4 and 7, so the search
            // starts at 8.
            int nextTaskId = m_MainTaskData.GetFirstUnclaimedTaskId(fromId);
            if (nextTaskId != -1)
            {
                AddTask(nextTaskId);
            }
        }

        public void AddMainTaskObserver(IMainTaskObserver ob)
        {
            // Observers are kept without duplicates, so each one is notified once per change.
            if (!m_MainTaskObserverList.Contains(ob))
            {
                m_MainTaskObserverList.Add(ob);
            }
        }

        public void RemoveMainTaskObserver(IMainTaskObserver ob)
        {
            if (m_MainTaskObserverList.Contains(ob))
            {
                m_MainTaskObserverList.Remove(ob);
            }
        }

        void InitTaskList()
        {
            int fromId = 1;
            for (int i = 0; i < CUR_TASK_MAX_COUNT; i++)
            {
                int id = m_MainTaskData.GetFirstUnclaimedTaskId(fromId);
                // When no id is found, fromId stays the same and later passes also return -1, so
                // the list simply ends up shorter.
                if (id != -1)
                {
                    AddTask(id);
                    fromId = id + 1;
                }
            }
        }

        void NotifyObserver(TaskItem task)
        {
            foreach (var ob in m_MainTaskObserverList)
            {
                ob.OnTaskStateChanged(task);
            }
        }

        void AddTask(int id)
        {
            TaskItem taskItem = new TaskItem(id, m_MainTaskTableName, OnTaskStateChanged);
            m_CurTaskList.Add(taskItem);
        }

        /// <summary>
        /// Observers hear every change first; only a finished task is then written to the saved
        /// data.
        /// </summary>
        void OnTaskStateChanged(TaskItem taskItem)
        {
            NotifyObserver(taskItem);
            if (taskItem.IsFinished())
            {
                TSingleton<GameDataMgr>.S.GetMainTaskData().OnTaskFinished(taskItem.GetId());
            }
        }
    }
}
