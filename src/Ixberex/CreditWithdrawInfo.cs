using System;

namespace Ixberex
{
    /// <summary>
    /// One of the server's withdraw options: amount in hundredths, times = requests allowed a day.
    /// </summary>
    [Serializable]
    public class CreditWithdrawInfo
    {
        public string missionId;
        public int amount;
        public int times;
    }
}
