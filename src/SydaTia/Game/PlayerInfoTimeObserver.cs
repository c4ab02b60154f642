/*
 * Per-tick observer that resets the daily data when a new day starts and adds one minute of play
 * time every sixtieth tick.
 */
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Ticked every second: counts the play minutes and starts a new day for the daily data.
    /// </summary>
    public class PlayerInfoTimeObserver : ITimeObserver
    {
        private const string DAY_KEY = "game_data_day";
        private int m_Seconds;

        public void OnTimeTick()
        {
            // A positive result from the day check under DAY_KEY starts the daily reset.
            if (CustomExtensions.CheckIsNewDay(DAY_KEY) > 0)
            {
                OnNewDay();
            }
            m_Seconds++;
            // Fires on ticks 60, 120 and so on; the counter is never reset, so it counts every
            // tick since this observer was made.
            if (m_Seconds % 60 == 0)
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddGameTime();
                TSingleton<EventSystem>.S.Send(EventID.OnWheelTaskTimeChange);
            }
        }

        private void OnNewDay()
        {
            var dataMgr = TSingleton<GameDataMgr>.S;
            dataMgr.GetPlayerInfoData().OnDayRefresh();
            dataMgr.GetPlayerInfoData().ResetDailyBonusValue();
            dataMgr.GetClassicModeData().ResetDailyData();
            dataMgr.GetGameData().cashData.ResetDailyData();
            dataMgr.GetGameData().wheelData.ResetDailyData();
        }
    }
}
