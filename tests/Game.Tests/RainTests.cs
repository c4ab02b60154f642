using System.Linq;
using Xunit;
using static Game.Tests.ClassicModeTests;

namespace Game.Tests
{
    public class RainTests
    {
        /// <summary>
        /// With 3 level packets today (the rain comes every 3rd) the next level opens the rain. Every packet caught over
        /// its 15 seconds (one a half second, every 5th worth 2) makes a score over 25: the result pays x2 of the first
        /// packet's 8.8. Today's packet limit is reached, so no packet comes before.
        /// </summary>
        [Fact]
        public void TheRainCountsTheCatchesAndItsResultPaysByTheScore()
        {
            using var game = Returning(d =>
            {
                var info = d["playerInfoData"];
                info["dailyLevelCompleteBonusCount"] = 3;
                info["dailyBonusValue"] = "20";
                info["showlevelRedMax"] = 1;
            });
            PlayOut(game);
            var shown = Until(game, "[RedPacRainPanel]");
            Assert.Equal("今日红包雨剩余:3次", PlayerSession.Text(shown, "m_TxtDesc"));
            var catches = Enumerable.Repeat("click RedPacRainPanel.m_LstRedpackInScene[0].m_BtnClick", 110);
            shown = game.Do(catches.Prepend("click RedPacRainPanel.m_BtnStart").Append("show").ToArray());
            Assert.Contains("[RedRainOverPanel]", shown);
            shown = game.Do("click RedRainOverPanel.m_OpenBtn", "wait 3", "show");
            Assert.Contains("[FloatMessage] 获得17.60元", shown);
            Assert.Equal("￥17.6", PlayerSession.Text(shown, "m_BonusValueText"));
        }
    }
}
