namespace Ixberex
{
    /// <summary>
    /// Click-rate frequency of an ad kind (its key, e.g. "ctrup_frequency"); the game reads none of it.
    /// </summary>
    public class CreditRCCtrUpHandler : CreditRCHandler
    {
        public CreditRCCtrUpHandler(string key) : base(key)
        {
        }
    }
}
