using System;

namespace Ixberex
{
    /// <summary>
    /// Sign-in progress: signId is the number of days signed this week, so also the index of the next day.
    /// </summary>
    [Serializable]
    public class CreditSignData
    {
        public int signId;
        public int totalDays;
        /// <summary>
        /// Day of the last sign-in as yyyyMMdd, empty before the first.
        /// </summary>
        public string lastSignDay = "";

        public static string today
        {
            get { return DateTime.Now.ToString("yyyyMMdd"); }
        }

        /// <summary>
        /// Called by CreditServerMgr when the server accepts a sign mission.
        /// </summary>
        public void DoSign()
        {
            signId++;
            totalDays++;
            lastSignDay = today;
        }
    }
}
