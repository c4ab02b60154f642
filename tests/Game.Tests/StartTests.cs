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
        public void QuitSavesAndASecondStartContinuesThroughTheTutorial()
        {
            string save, score;
            using (var game = new PlayerSession())
            {
                var board = PlayerSession.Board(game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", "show"));
                // A tile and the one above it are neighbours in every column.
                int x = 0, y = 0;
                while (board[x, y] != board[x, y + 1])
                    (x, y) = y == board.GetLength(1) - 2 ? (x + 1, 0) : (x, y + 1);
                score = PlayerSession.Text(game.Do("tap " + x + " " + y, "wait 3", "show"), "m_ScoreText");
                game.Quit();
                save = game.saveDir;
            }
            Assert.NotEqual("0", score);
            using var again = new PlayerSession(save);
            var shown = again.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", "show");
            Assert.Contains("[ClassicModeTutorialPanel]", shown);
            Assert.Equal(score, PlayerSession.Text(shown, "m_ScoreText"));
            Assert.Equal("1", PlayerSession.Text(shown, "m_LevelText"));
            Assert.NotEqual('.', PlayerSession.Board(again.Do("click ClassicModeTutorialPanel.m_StartBtn", "wait 3", "show"))[0, 0]);
        }
    }
}
