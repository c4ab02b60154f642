using Xunit;

namespace Game.Tests
{
    public class CreditRankTests
    {
        /// <summary>
        /// The player (1.50 from a pop coin) is listed below the two remote-config rows (1880 and 960); the server's other
        /// users of this run may stand above too, so only the lower bound is fixed.
        /// </summary>
        [Fact]
        public void TheRankingListsMeBelowHigherScores()
        {
            using var game = new PlayerSession();
            var shown = game.Do("click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnPopPrize", "wait 1",
                "click CreditPopPrizePanel.m_Coins[4].m_BtnCoin", "wait 2", "click CreditMainPanel.m_BtnRank", "wait 2", "show");
            var self = PlayerSession.Text(shown, "m_TxtSelf");
            Assert.StartsWith("我的排名:", self);
            Assert.True(int.Parse(self.Substring(5)) >= 3, self);
        }
    }
}
