namespace Ixberex
{
    /// <summary>
    /// Reward rules (key "bonus"); the game reads none of them.
    /// </summary>
    public class CreditRCBonusHandler : CreditRCHandler
    {
        public CreditRCBonusHandler() : base("bonus")
        {
        }
    }
}
