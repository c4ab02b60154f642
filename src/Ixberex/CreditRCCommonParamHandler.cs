namespace Ixberex
{
    /// <summary>
    /// Common parameters (key "common_param"); the game reads none of them.
    /// </summary>
    public class CreditRCCommonParamHandler : CreditRCHandler
    {
        public CreditRCCommonParamHandler() : base("common_param")
        {
        }
    }
}
