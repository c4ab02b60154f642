/*
 * Signs in once for 0.10, then reopens the sign panel the same day and checks that the second sign
 * is refused and the balance stays at 0.10.
 */
using Xunit;

namespace Game.Tests
{
    public class CreditSignTests
    {
        [Fact]
        public void SigningPaysDayOneAndASecondSignTheSameDayIsRefused()
        {
            using var game = new PlayerSession();
            var signed = game.Do("click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnSign", "click CreditSignPanel.m_BtnSign",
                "wait 2", "show");
            Assert.Equal("￥0.10", PlayerSession.Text(signed, "m_TxtPt"));
            var again = game.Do("click CreditSignPanel.m_BtnClose", "click CreditMainPanel.m_BtnSign", "click CreditSignPanel.m_BtnSign",
                "wait 2", "show");
            // The refusal is seen as the sign button not responding.
            Assert.Contains("the button does not respond", again);
            Assert.Equal("￥0.10", PlayerSession.Text(again, "m_TxtPt"));
        }
    }
}
