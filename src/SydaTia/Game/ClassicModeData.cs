/*
 * Holds classic-mode progress for one player: level, score, three prop counts, redpack power, an
 * entry count and a daily clear count. Most mutators change one field, apply any clamp, send an
 * EventSystem event so listeners can refresh, and end with SetDataDirty. AddScore also counts one
 * daily clear, and ResetDailyData sets that count back to zero.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class ClassicModeData : DataDirtyHandler
    {
        public bool isNewGame = true;
        public int level = 1;
        public int score;
        public int refreshPropCount;
        public int clickClearPropCount;
        public int clickToChangePropCount;
        public int redpackPower;
        public int enterCount;
        public int dailyClearCount;
        
        /// <summary>
        /// Sets no values itself; the defaults are the field initializers, so a new object starts
        /// at level 1 with isNewGame true.
        /// </summary>
        public void SetDefaultValue()
        {
            SetDataDirty();
        }

        public void Init()
        {
            
        }

        /// <summary>
        /// Capped at 100 only, and the analytics event reports the capped value: level 99 with
        /// delta 5 stores and sends "100".
        /// </summary>
        public void AddLevel(int delta)
        {
            level += delta;
            if(level > 100)
            {
                level = 100;
            }

            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("PassStarLevel",level.ToString());
            SetDataDirty();
        }

        /// <summary>
        /// Every call counts one clear for the day and notifies the wheel tasks, whatever
        /// deltaScore is, even 0; the first call also clears isNewGame.
        /// </summary>
        public void AddScore(int deltaScore)
        {
            if(isNewGame)
            {
                isNewGame = false;
            }
            dailyClearCount++;
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnWheelTaskUpdate);

            score += deltaScore;
            SetDataDirty();
        }

        public void ResetDailyData()
        {
            dailyClearCount = 0;
            SetDataDirty();
        }

        /// <summary>
        /// Restarts only the run fields; prop counts, redpack power, enterCount and dailyClearCount
        /// are kept.
        /// </summary>
        public void Reset()
        {
            isNewGame = true;
            level = 1;
            score = 0;
        }
        /// <summary>
        /// The three prop adders share one pattern: add delta (negative to spend), floor at 0, then
        /// raise the same OnClassicModeRefreshPropCount event. A count of 1 with delta -3 ends at
        /// 0.
        /// </summary>
        public void AddRefreshPropCount(int delta)
        {
            refreshPropCount += delta;
            if(refreshPropCount < 0)
            {
                refreshPropCount = 0;
            }
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnClassicModeRefreshPropCount);

            SetDataDirty();
        }
        public void AddClickClearPropCount(int delta)
        {
            clickClearPropCount += delta;
            if(clickClearPropCount < 0)
            {
                clickClearPropCount = 0;
            }
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnClassicModeRefreshPropCount);

            SetDataDirty();
        }
        public void AddClickToChangePropCount(int delta)
        {
            clickToChangePropCount += delta;
            if(clickToChangePropCount < 0)
            {
                clickToChangePropCount = 0;
            }
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnClassicModeRefreshPropCount);
            SetDataDirty();
        }

        /// <summary>
        /// Not clamped, unlike the prop counts; ResetRedpackPower raises the same event after
        /// zeroing.
        /// </summary>
        public void AddRedpackPower(int delta)
        {
            redpackPower += delta;
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnAddRedPackPower);
            SetDataDirty();
        }

        public void ResetRedpackPower()
        {
            redpackPower = 0;
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnAddRedPackPower);
            SetDataDirty();
        }

        public void AddEnterCount()
        {
            enterCount++;
            SetDataDirty();
        }
    }
}
