using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Level scores (key "level_score"); the game reads none of them.
    /// </summary>
    public class CreditRCLevelScoreHandler : CreditRCHandler
    {
        public CreditRCLevelScoreHandler() : base("level_score")
        {
        }
    }
}
