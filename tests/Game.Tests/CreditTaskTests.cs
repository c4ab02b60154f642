using Xunit;

namespace Game.Tests
{
    public class CreditTaskTests
    {
        /// <summary>The panel opens on the daily rows; the daily login task (first daily row) is done at once; the achievement
        /// tab hides the daily rows.</summary>
        [Fact]
        public void TheTabsSwitchTheRowsAndAClaimCreditsThePoints()
        {
            using var game = new PlayerSession();
            var first = game.Do("click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnTask", "show");
            Assert.Contains("每日登录", first);
            Assert.DoesNotContain("抽奖达人", first);
            var hidden = game.Do("toggle CreditTaskPanel.m_ToggleAchieve on", "click CreditTaskPanel.m_GroupDaily.m_LstItems[0].m_BtnGet");
            Assert.Contains("the button does not respond", hidden);
            var claimed = game.Do("toggle CreditTaskPanel.m_ToggleDaily on", "click CreditTaskPanel.m_GroupDaily.m_LstItems[0].m_BtnGet",
                "wait 2", "show");
            Assert.DoesNotContain("the button does not respond", claimed);
            Assert.Equal("￥0.10", PlayerSession.Text(claimed, "m_TxtPt"));
        }
    }
}
