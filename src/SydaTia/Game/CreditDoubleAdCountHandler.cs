using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// iOS count of doubled red packets (key "double_ad_count"), not in use.
    /// </summary>
    public class CreditDoubleAdCountHandler : CreditRCHandler
    {
        public CreditDoubleAdCountHandler() : base("double_ad_count")
        {
        }
    }
}
