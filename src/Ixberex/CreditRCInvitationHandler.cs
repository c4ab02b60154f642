namespace Ixberex
{
    /// <summary>
    /// Share settings (key "invitation"); the game reads none of them.
    /// </summary>
    public class CreditRCInvitationHandler : CreditRCHandler
    {
        public CreditRCInvitationHandler() : base("invitation")
        {
        }
    }
}
