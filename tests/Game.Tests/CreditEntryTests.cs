/*
 * Drives a PlayerSession through the credit entry button and checks that the hub opens with a zero
 * balance and that its close button removes it.
 */
using Xunit;

namespace Game.Tests
{
    public class CreditEntryTests
    {
        [Fact]
        public void TheEntryOpensTheHubWithTheBalanceAndCloseLeavesIt()
        {
            using var game = new PlayerSession();
            var hub = game.Do("click CreditTopEntryPanel.m_BtnEnter", "show");
            Assert.Contains("[CreditMainPanel]", hub);
            Assert.Equal("￥0.00", PlayerSession.Text(hub, "m_TxtPt"));
            Assert.DoesNotContain("[CreditMainPanel]", game.Do("click CreditMainPanel.m_BtnClose", "show"));
        }
    }
}
