using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// iOS red packet count (key "redpackage_count"), not in use.
    /// </summary>
    public class CreditRedPackageCountHandler : CreditRCHandler
    {
        public CreditRedPackageCountHandler() : base("redpackage_count")
        {
        }
    }
}
