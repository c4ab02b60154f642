using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// Answers OnCreditTaskTrigger: whether today can be signed, and the draw count the tasks read.
    /// Task counters: "draw" (draws today / ever), "sign" (signed today / days signed), anything else is done.
    /// </summary>
    public class CreditTaskMgr : TSingleton<CreditTaskMgr>
    {
        public void Init()
        {
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditTaskTrigger, OnCreditTaskTrigger);
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditDoSign, OnCreditDoSign);
        }

        /// <summary>
        /// A task is done when its counter reaches the goal (an empty goal is 0).
        /// </summary>
        public bool IsTaskDone(string counter, string goal, bool daily)
        {
            var data = DataClassHandler<CreditLocalData>.data;
            int count = 1;
            if (counter == "draw")
            {
                count = daily ? data.drawData.dailyDrawTimes : data.drawData.totalDrawTimes;
            }
            else if (counter == "sign")
            {
                count = daily ? (data.signData.lastSignDay == CreditSignData.today ? 1 : 0) : data.signData.totalDays;
            }
            return count >= (string.IsNullOrEmpty(goal) ? 0 : int.Parse(goal));
        }

        private void OnCreditTaskTrigger(int key, params object[] args)
        {
            switch ((CreditTaskType) args[0])
            {
                case CreditTaskType.CheckSign:
                    CheckSign();
                    break;
                case CreditTaskType.CheckDrawCount:
                    CheckDrawCount();
                    break;
            }
        }

        private void OnCreditDoSign(int key, params object[] args)
        {
            CheckSign();
        }

        /// <summary>
        /// Sends OnCreditSignChecked(canSign, signId). A finished week starts again on the next day.
        /// </summary>
        private void CheckSign()
        {
            var sign = DataClassHandler<CreditLocalData>.data.signData;
            bool signedToday = sign.lastSignDay == CreditSignData.today;
            if (!signedToday && sign.signId >= TDCreditSignTable.count)
            {
                sign.signId = 0;
            }
            bool canSign = !signedToday && TDCreditSignTable.GetConfByServerId(CreditDefine.MISSION_SIGN + (sign.signId + 1)) != null;
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditSignChecked, canSign, sign.signId);
        }

        /// <summary>
        /// Each draw (credit draw or wheel spin) sends this once: it is counted, and the red point shows
        /// when a task is ready to claim.
        /// </summary>
        private void CheckDrawCount()
        {
            var data = DataClassHandler<CreditLocalData>.data;
            data.drawData.dailyDrawTimes++;
            data.drawData.totalDrawTimes++;
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskRedPoint, HasTaskToGet());
        }

        /// <summary>
        /// Whether a done task or achievement is not claimed yet.
        /// </summary>
        public bool HasTaskToGet()
        {
            var got = DataClassHandler<CreditLocalData>.data.lstTaskGot;
            return TDCreditTaskTable.dataList.Exists(p => !got.Contains(p.serverId) && IsTaskDone(p.handler, p.questGoal, true))
                || TDCreditAchievementTable.dataList.Exists(p => !got.Contains(p.serverId) && IsTaskDone(p.typeId, p.questGoal, false));
        }
    }
}
