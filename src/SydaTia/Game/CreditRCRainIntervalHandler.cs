using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Level bonuses between two red-packet rains (key "red_rain_interval", a number).
    /// </summary>
    public class CreditRCRainIntervalHandler : CreditRCHandler
    {
        public int interval = 3;

        public CreditRCRainIntervalHandler() : base("red_rain_interval")
        {
        }

        protected override void OnValue(string text)
        {
            interval = ParseInt(text, interval);
        }
    }
}
