namespace Ixberex
{
    /// <summary>
    /// Withdraw settings (key "withdraw", per SDK channel); the options themselves come from the server (CreditServerMgr.withdrawInfos).
    /// </summary>
    public class CreditRCWithdrawHandler : CreditRCHandler
    {
        public CreditRCWithdrawHandler() : base("withdraw")
        {
        }
    }
}
