using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// iOS switch (key "wz_open"), not in use.
    /// </summary>
    public class CreditRCWZOpenHandler : CreditRCHandler
    {
        public CreditRCWZOpenHandler() : base("wz_open")
        {
        }
    }
}
