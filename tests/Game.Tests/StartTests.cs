using System.IO;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheServersBalanceAndTheCreditEntry()
        {
            using var game = new PlayerSession();
            var shown = game.Do("show");
            Assert.Equal("0元", PlayerSession.Text(shown, "m_BonusValueText"));
            Assert.Contains("[CreditTopEntryPanel]", shown);
        }

        [Fact]
        public void QuitSavesAndASecondStartContinues()
        {
            string save;
            using (var game = new PlayerSession())
            {
                game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2");
                game.Quit();
                save = game.saveDir;
            }
            Assert.True(File.Exists(Path.Combine(save, "GameData.json")));
            using var again = new PlayerSession(save);
            var shown = again.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", "show");
            Assert.Contains("[ClassicModeTutorialPanel]", shown);
        }
    }
}
