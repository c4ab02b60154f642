using System;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// One active main task built from its row in the named table class: the row's condition
    /// type picks the checker (e.g. "CollectCoin" -> CollectCoinChecker), its reward type the
    /// handler (e.g. "Gold" -> GoldRewardHandler). Coin changes re-check the condition; a change
    /// of the finished state is reported through the callback.
    /// </summary>
    public class TaskItem
    {
        int m_Id;
        bool m_IsFinished;
        IConditionChecker m_Checker;
        IRewardHandler m_RewardHandler;
        Action<TaskItem> m_OnStateChanged;

        public TaskItem(int id, string tableName, Action<TaskItem> onStateChanged)
        {
            m_Id = id;
            m_OnStateChanged = onStateChanged;

            string ns = typeof(TaskItem).Namespace + ".";
            var conf = (TDMainTask)Type.GetType(ns + tableName).GetMethod("GetData").Invoke(null, new object[] { id });

            m_Checker = (IConditionChecker)Activator.CreateInstance(Type.GetType(ns + conf.conditionType + "Checker"));
            m_Checker.Init(conf.conditionValue);
            m_RewardHandler = (IRewardHandler)Activator.CreateInstance(Type.GetType(ns + conf.rewardType + "RewardHandler"));
            m_RewardHandler.Init(conf.rewardValue);

            TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, OnCoinChange);
            CheckState();
        }

        public int GetId()
        {
            return m_Id;
        }

        public bool IsFinished()
        {
            return m_IsFinished;
        }

        public void ClaimReward()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnAddCoinNum, OnCoinChange);
            m_RewardHandler.OnRewardClaimed();
        }

        void OnCoinChange(int key, params object[] args)
        {
            CheckState();
        }

        void CheckState()
        {
            bool finished = m_Checker.IsFinished();
            if (finished != m_IsFinished)
            {
                m_IsFinished = finished;
                m_OnStateChanged(this);
            }
        }
    }
}
