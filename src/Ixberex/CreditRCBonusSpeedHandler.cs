namespace Ixberex
{
    /// <summary>
    /// Reward speed (key "bonus_speed"); the game reads none of it.
    /// </summary>
    public class CreditRCBonusSpeedHandler : CreditRCHandler
    {
        public CreditRCBonusSpeedHandler() : base("bonus_speed")
        {
        }
    }
}
