using System;
using System.Collections.Generic;
using SydaTia.Game;

namespace Ixberex
{
    /// <summary>
    /// Today's credit draws: rewarded draws, draw records by rule index, and the draw counts the tasks read.
    /// </summary>
    [Serializable]
    public class CreditDrawData
    {
        public int dailyCount;
        public int dailyDrawTimes;
        public int totalDrawTimes;
        public List<CreditDrawItemRecorder> lstRecords = new List<CreditDrawItemRecorder>();

        public CreditDrawItemRecorder GetRecord(int index)
        {
            return lstRecords.Find(p => p.id == index);
        }

        /// <summary>
        /// Counts a win of the draw rule at this index; it is limited once its LimitCount is reached.
        /// </summary>
        public void AddDrawRecord(int index)
        {
            var rec = GetRecord(index);
            if (rec == null)
            {
                rec = new CreditDrawItemRecorder();
                rec.id = index;
                rec.maxCount = TDCreditDrawRuleTable.dataList[index].limitCount;
                lstRecords.Add(rec);
            }
            rec.count++;
        }

        public void AddDailyCount()
        {
            dailyCount++;
        }
    }
}
