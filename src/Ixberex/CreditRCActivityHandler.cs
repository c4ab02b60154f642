namespace Ixberex
{
    /// <summary>
    /// Activity settings (key "activity", per SDK channel); the game reads none of them.
    /// </summary>
    public class CreditRCActivityHandler : CreditRCHandler
    {
        public CreditRCActivityHandler() : base("activity")
        {
        }
    }
}
