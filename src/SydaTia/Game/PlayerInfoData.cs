/*
 * Keeps the player's profile and statistics: coin and diamond balances, a 1..30 day counter, daily
 * bonus and wheel counters, red-pack tallies and lifetime counts reported to DataAnalysisMgr.
 * Coins, the daily bonus value and the wheel stamp each live in a private numeric field mirrored
 * to a public string, and every setter rewrites both. OnDataLoadFinish and Init parse those
 * strings back, and Init also registers a PlayerInfoTimeObserver with TimeUpdateMgr. OnDayRefresh
 * zeroes most per-day counters; mutators end with SetDataDirty, and balance changes also raise
 * EventSystem events.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class PlayerInfoData : DataDirtyHandler,IResetHandler
    {
        //coin
        public string coinNumStr;
        public int coinNum;
        public int diamondNum;
        //7日奖励记录
        public string lastPlayTime;
        
        /// <summary>
        /// Working coin balance; coinNumStr is its string form, which Init parses back into this
        /// field.
        /// </summary>
        private double m_CoinNum;

        //less than 30
        public int day;
        /// <summary>
        /// String form of m_DailyBonusValue, parsed back by Init; it starts as "0" so that parse
        /// succeeds.
        /// </summary>
        public string dailyBonusValue = "0";
        private float m_DailyBonusValue;

        //daily record
        public int watchAdCount;
        //红包总的获取次数
        public int getRedPackCount;
        //红包总的领取次数
        public int openRedPackCount;
        //当天通关次数
        public int dailyLevelCompleteBonusCount;
        //当天游玩总局数
        public int dailyRandomBonusCount;
        //当天领取活动红包总次数
        public int dailyPowerRedpackCount;
        //当天红包格子满的触发次数
        public int powerRedpackFullCount;
        //每天点击红包格子的总次数
        public int powerRedpackClickCount;
        //当天领取过50系列的红包次数
        public int showlevelRedMax;
        /// <summary>
        /// Holds whatever SaveCurBonusCount was last given; OnDayRefresh sets it to 0.
        /// </summary>
        public int dailyBonusSaveValue;

        public int allGetRedByReward;       //通过本关奖励总次数
        public int allGetRedByMix;          //通过合并获取总次数
        public int allLevelPassCount;       //全局通关总次数
        public int dailyPlayRedGameTimes;       //当天拆红rp的次数

        /// <summary>
        /// Baseline for AddSaveCashForPush; it changes only when that method sends its event.
        /// </summary>
        public int saveCurCash;                     //当前现金值

        public int wheelDailyJoinTimes;         //当日参与幸运轮盘的次数
        public int wheelDailyChance;            //当日幸运轮盘的抽奖次数
        public int dailyPlayTimeRecord;     //当日游戏时长

        public bool isFirstBonus = true;

        public string stampWheelActiveStr = "0";        //幸运转盘累积次数
        /// <summary>
        /// Numeric copy of stampWheelActiveStr, filled by OnDataLoadFinish and SetStampWheel.
        /// </summary>
        private long stampWheelActiveLong = 0;

        /// <summary>
        /// Created and registered with TimeUpdateMgr in Init.
        /// </summary>
        private PlayerInfoTimeObserver m_TimeObserver;

        private float m_LastSendEventTime;

        /// <summary>
        /// Resets only coins, diamonds and lastPlayTime; "0" lets SetLastPlayTime parse
        /// lastPlayTime as a long.
        /// </summary>
        public void SetDefaultValue()
        {
            m_CoinNum = 0;
            coinNumStr = m_CoinNum.ToString();
            coinNum = 0;
            diamondNum = 0;
            lastPlayTime = "0";
            SetDataDirty();
        }

        /// <summary>
        /// A null or empty stamp string is turned into "0" before parsing, so it loads as 0.
        /// </summary>
        public void OnDataLoadFinish()
        {
            if (string.IsNullOrEmpty(stampWheelActiveStr))
            {
                stampWheelActiveStr = "0";
            }
            stampWheelActiveLong = long.Parse(stampWheelActiveStr);
            SetDataDirty();
        }

        /// <summary>
        /// Must run before GetCoinNum or GetDailyBonusValue return saved values, since they read
        /// only the parsed fields; each call registers a new observer.
        /// </summary>
        public void Init()
        {
            m_CoinNum = double.Parse(coinNumStr);
            m_DailyBonusValue = float.Parse(dailyBonusValue);
            m_TimeObserver = new PlayerInfoTimeObserver();
            TSingleton<TimeUpdateMgr>.S.AddObserver(m_TimeObserver);
        }

        public void AddWatchAdCount()
        {
            this.watchAdCount++;
            SetDataDirty();
        }

        public void SetCoinNum(double num)
        {
            m_CoinNum = num;
            coinNumStr = m_CoinNum.ToString();
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnAddCoinNum);
            SetDataDirty();
        }

        public double GetCoinNum()
        {
            return m_CoinNum;
        }

        public int GetDiamondNum()
        {
            return diamondNum;
        }

        /// <summary>
        /// Floored at 0: a balance of 3.5 with delta -10 ends at 0, then the string copy and
        /// OnAddCoinNum follow.
        /// </summary>
        public void AddCoinNum(double delta)
        {
            m_CoinNum += delta;
            if(m_CoinNum < 0)
            {
                m_CoinNum = 0;
            }
            this.coinNumStr = m_CoinNum.ToString();
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnAddCoinNum);

            SetDataDirty();
        }

        /// <summary>
        /// Floored at 0 and announced with OnAddDrawTimes; OnDayRefresh restarts it at 1.
        /// </summary>
        public void AddDailyWheelChance(int value)
        {
            this.wheelDailyChance += value;
            if(wheelDailyChance<0)
            {
                wheelDailyChance = 0;
            }
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnAddDrawTimes);
            SetDataDirty();
        }

        public void AddDailyWheelDrawTimes()
        {
            this.wheelDailyJoinTimes += 1;
            SetDataDirty();
        }

        public void SetStampWheel(long times)
        {
            stampWheelActiveLong = times;
            stampWheelActiveStr = times.ToString();
            SetDataDirty();
        }

        public long GetStampWheel()
        {
            return stampWheelActiveLong;
        }

        public void AddDiamondNum(int delta)
        {
            this.diamondNum += delta;
            if(diamondNum < 0)
            {
                diamondNum = 0;
            }
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnAddDiamondNum);
            SetDataDirty();
        }

        public void AddGameTime()
        {
            dailyPlayTimeRecord += 1;
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnWheelTaskUpdate); //时长
            SetDataDirty();
        }

        /// <summary>
        /// Compares as numbers, not strings, so "9" does not replace "10"; both values must parse
        /// as long.
        /// </summary>
        public void SetLastPlayTime(string time)
        {
            if(long.Parse(time) > long.Parse(lastPlayTime))
            {
                lastPlayTime = time;
                SetDataDirty();
            }
        }

        /// <summary>
        /// Zeroes only the coin balance and raises the same event as any coin change.
        /// </summary>
        public void OnReset()
        {
            m_CoinNum = 0;
            coinNumStr = m_CoinNum.ToString();
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnAddCoinNum);
            SetDataDirty();
        }

        /// <summary>
        /// day advances and is clamped to 1..30, so 0 becomes 1 and 30 stays 30. watchAdCount, the
        /// bonus value and both power-redpack tallies are not reset here.
        /// </summary>
        public void OnDayRefresh()
        {
            day += 1;
            day = Mathf.Clamp(day, 1, 30);

            dailyPlayTimeRecord = 0;

            dailyLevelCompleteBonusCount = 0;
            dailyRandomBonusCount = 0;
            dailyPowerRedpackCount = 0;
            dailyBonusSaveValue = 0;
            showlevelRedMax = 0;
            dailyPlayRedGameTimes = 0;         

            wheelDailyJoinTimes = 0;
            // Each new day starts with one wheel draw.
            wheelDailyChance = 1;
            SetDataDirty();
        }

        /// <summary>
        /// Stores a flag of 1 rather than counting up; OnDayRefresh clears it.
        /// </summary>
        public void SetShowMax()
        {
            showlevelRedMax = 1;
            SetDataDirty();
        }

        /// <summary>
        /// Clamps on read as well, so a stored 0 is rewritten and returned as 1.
        /// </summary>
        public int GetDay()
        {
            day = Mathf.Clamp(day, 1, 30);
            return day;
        }

        public void ResetDailyBonusValue()
        {
            m_DailyBonusValue = 0;
            dailyBonusValue = m_DailyBonusValue.ToString();
            SetDataDirty();
        }

        /// <summary>
        /// Accumulates as a float, and the string copy is rewritten after each add.
        /// </summary>
        public void AddDailyBonusValue(float delta)
        {
            m_DailyBonusValue += delta;
            dailyBonusValue = m_DailyBonusValue.ToString();
            SetDataDirty();
        }

        public void AddDailyPlayRedTimes()
        {
            dailyPlayRedGameTimes += 1;
            SetDataDirty();
        }

        public float GetDailyBonusValue()
        {
            return m_DailyBonusValue;
        }

        public void SetFirstBonus(bool isFirstBonus)
        {
            this.isFirstBonus = isFirstBonus;
            SetDataDirty();
        }

        public void OnGetRedPack(int delta)
        {
            getRedPackCount += delta;
            SetDataDirty();
        }

        public void OnOpenRedPack(int delta)
        {
            openRedPackCount += delta;
            SetDataDirty();
        }

        public void AddLevelBonusCount()
        {
            dailyLevelCompleteBonusCount +=1;
            SetDataDirty();
        }

        public void AddGameBonusCount()
        {
            dailyRandomBonusCount +=1;
            SetDataDirty();
        }

        /// <summary>
        /// Reports each of the first 10 passes, then only every fifth: 11 to 14 send nothing, while
        /// 15, 20 and 25 are sent. The two red-pack counters below follow the same rule.
        /// </summary>
        public void AddAllLevelPassCount()
        {
            allLevelPassCount +=1;
            if(allLevelPassCount < 11)
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("level_pass",allLevelPassCount.ToString());
            }
            else if(allLevelPassCount % 5 == 0)
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("level_pass",allLevelPassCount.ToString());
            }
            
            SetDataDirty();
        }

        /// <summary>
        /// strPt is read as a float and scaled by 0.01; when that exceeds saveCurCash by more than
        /// 5, the truncated amount is sent and saveCurCash becomes num. strPt "1200" gives 12, so
        /// with saveCurCash 6 the gap of 6 sends "12".
        /// </summary>
        public void AddSaveCashForPush(int num)
        {
            if(float.Parse(DataClassHandler<CreditLocalData>.data.strPt)*0.01f - saveCurCash > 5)
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("every_five",((int)(float.Parse(DataClassHandler<CreditLocalData>.data.strPt)*0.01f)).ToString());
                saveCurCash = num;
            }

            SetDataDirty();
        }

        public void AddAllRedByRewardCount()
        {
            allGetRedByReward +=1;

            if(allGetRedByReward < 11)
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("reward_red",allGetRedByReward.ToString());
            }
            else if(allGetRedByReward % 5 == 0)
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("reward_red",allGetRedByReward.ToString());
            }
            SetDataDirty();
        }

        public void AddAllRedByMixCount()
        {
            allGetRedByMix +=1;
            if(allGetRedByMix < 11)
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("mix_red",allGetRedByMix.ToString());
            }
            else if(allGetRedByMix % 5 == 0)
            {
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent("mix_red",allGetRedByMix.ToString());
            }
            SetDataDirty();
        }

        public void SaveCurBonusCount(int val)
        {
            dailyBonusSaveValue = val;
            SetDataDirty();
        }

        public void AddPowerRedpackCount()
        {
            dailyPowerRedpackCount += 1;
            SetDataDirty();
        }

        public void AddPowerRedpackFullCount()
        {
            powerRedpackFullCount += 1;
            SetDataDirty();
        }

        public void AddPowerRedpackClickCount()
        {
            powerRedpackClickCount += 1;
            SetDataDirty();
        }
    }
}
