namespace Ixberex
{
    /// <summary>
    /// Cooldown of an ad kind (its key, e.g. "fullad_cd"); the game reads none of it.
    /// </summary>
    public class CreditRCAdCDHandler : CreditRCHandler
    {
        public CreditRCAdCDHandler(string key) : base(key)
        {
        }
    }
}
