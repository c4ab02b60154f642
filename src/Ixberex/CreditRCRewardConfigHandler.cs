namespace Ixberex
{
    /// <summary>
    /// Reward settings (key "reward_config"); the game reads none of them.
    /// </summary>
    public class CreditRCRewardConfigHandler : CreditRCHandler
    {
        public CreditRCRewardConfigHandler() : base("reward_config")
        {
        }
    }
}
