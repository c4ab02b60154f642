using System;

namespace SydaTia.Game
{
    /// <summary>
    /// Wins of one draw prize: capped at maxCount (0 = no cap), forced on draw number shotTime (0 = never).
    /// </summary>
    [Serializable]
    public class CreditDrawItemRecorder
    {
        public int id;
        public int count;
        public int maxCount;
        public int shotTime;

        public bool limited
        {
            get { return maxCount > 0 && count >= maxCount; }
        }

        public bool CheckIsMax()
        {
            return limited;
        }

        /// <summary>
        /// True when the coming draw (drawnCount + 1) is this prize's forced draw.
        /// </summary>
        public bool CheckIsShotTime(int drawnCount)
        {
            return shotTime > 0 && drawnCount + 1 == shotTime;
        }
    }
}
