using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// iOS interstitial count (key "inter_ad_count"), not in use.
    /// </summary>
    public class CreditInterAdCountHandler : CreditRCHandler
    {
        public CreditInterAdCountHandler() : base("inter_ad_count")
        {
        }
    }
}
