/*
 * Keeps per-id withdrawal counters as a list of CashItemData entries. Ids are found by linear
 * scan, and counts are bumped, read back or zeroed daily. Each changing call marks the data dirty
 * through SetDataDirty. Each CashItemData registers itself with GameDataHandler's shared dirty
 * recorder when it is constructed.
 */
using DG.Tweening;
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class CashData : DataDirtyHandler
    {
        public List<CashItemData> lstCash = new List<CashItemData>();

        public void InitWithEmptyData()
        {
            // Seeds 27 entries, ids 0 through 26, each with a zero count; entries already in the
            // list are kept.
            for (int i = 0; i < 27; ++i)
            {
                CashItemData newData = new CashItemData();
                newData.id = i;
                newData.times = 0;
                lstCash.Add(newData);
            }
            SetDataDirty();
        }

        //存取提现数据
        public void SaveCashTimes(int id)
        {
            bool found = false;
            if (lstCash != null)
            {
                // Every entry with a matching id is incremented, so duplicate ids each gain one.
                lstCash.ForEach(item =>
                {
                    if (item.id == id)
                    {
                        item.times += 1;
                        found = true;
                    }
                });

                //如果以前没有这个id，那么添加进入
                if (!found)
                {
                    CashItemData tmpData = new CashItemData();
                    tmpData.id = id;
                    tmpData.times += 1;
                    lstCash.Add(tmpData);
                }
            }

            SetDataDirty();
        }

        //获取提现数据
        public int GetCashTimes(int id)
        {
            int times = -1;
            if (lstCash != null)
            {
                // ForEach keeps overwriting times, so with duplicate ids the last match is
                // returned.
                lstCash.ForEach(item =>
                {
                    if (item.id == id)
                    {
                        times = item.times;
                    }
                });
            }

            // -1 means no entry matched; the id is then appended with a zero count and 0 is
            // returned, without a SetDataDirty call.
            if (times == -1)
            {
                CashItemData tmpData = new CashItemData();
                tmpData.id = id;
                tmpData.times = 0;
                times = tmpData.times;
                lstCash.Add(tmpData);
            }
            return times;
        }

        //每日重置
        public void ResetDailyData()
        {
            if (lstCash != null)
            {
                lstCash.ForEach(item =>
                {
                    // Counts go to zero but entries stay, so ids persist across days.
                    item.times = 0;
                });
            }
            SetDataDirty();
        }

    }

    public class CashItemData : IDataClass
    {
        public int id;
        public int times;                                           //提现使用次数

        public CashItemData()
        {
            SetDirtyRecorder(GameDataHandler.s_DataDirtyRecorder);
        }

    }

}
