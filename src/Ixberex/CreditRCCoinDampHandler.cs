namespace Ixberex
{
    /// <summary>
    /// The coin damping level (key "coin_damping", a number): higher levels pay less.
    /// </summary>
    public class CreditRCCoinDampHandler : CreditRCHandler
    {
        public int coinDampingLvl = 0;

        public CreditRCCoinDampHandler() : base("coin_damping")
        {
        }

        protected override void OnValue(string text)
        {
            coinDampingLvl = ParseInt(text, coinDampingLvl);
        }
    }
}
