/*
 * Runs a player session by text commands ("show", "click", "tap", "wait") and checks the text it
 * shows. The first test checks a fresh start. The second test plays a classic-mode move, shares
 * through the invitation panel and quits. It then restarts the server and reopens the same save
 * directory to check that the balance, invite code, score and level carry over and that the
 * tutorial follows.
 */
using System.IO;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    /// <summary>In the "InProcess" collection because it restarts the server stand-in that the other tests use.</summary>
    [Collection("InProcess")]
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
        public void QuitSavesAndASecondStartOnARestartedServerKeepsTheAccountAndContinuesThroughTheTutorial()
        {
            string save, score, code;
            using (var game = new PlayerSession())
            {
                var board = PlayerSession.Board(game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", "show"));
                // A tile and the one above it are neighbours in every column.
                int x = 0, y = 0;
                // Walks up each column and then moves to the next column at y = 0; with a height
                // of 8, y stops at 6, so y + 1 never leaves the board.
                while (board[x, y] != board[x, y + 1])
                    (x, y) = y == board.GetLength(1) - 2 ? (x + 1, 0) : (x, y + 1);
                score = PlayerSession.Text(game.Do("tap " + x + " " + y, "wait 3", "show"), "m_ScoreText");
                game.Do("click ClassicModeGamePanel.m_InfoBtn", "click MyInfoPanel.m_BtnShare", "click CreditInvitationPanel.m_BtnShare", "wait 2");
                game.Quit();
                save = game.saveDir;
                // Read after Quit, so the code is the one written to the save.
                code = InviteCode(save);
            }
            Assert.NotEqual("0", score);
            PlayerSession.RestartServer();
            using var again = new PlayerSession(save);
            // The first session started at 0元, so 0.2元 here is the balance the restarted server
            // still holds for this account.
            Assert.Equal("0.2元", PlayerSession.Text(again.Do("show"), "m_BonusValueText"));
            Assert.Equal(code, InviteCode(save));
            var shown = again.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", "show");
            Assert.Contains("[ClassicModeTutorialPanel]", shown);
            Assert.Equal(score, PlayerSession.Text(shown, "m_ScoreText"));
            Assert.Equal("1", PlayerSession.Text(shown, "m_LevelText"));
            Assert.NotEqual('.', PlayerSession.Board(again.Do("click ClassicModeTutorialPanel.m_StartBtn", "wait 3", "show"))[0, 0]);
        }

        static string InviteCode(string saveDir)
        {
            // JsonDocument.GetProperty throws if "inviteCode" is absent, and File.ReadAllText
            // throws if the file is missing.
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(saveDir, "CreditLocalData.json"))).RootElement.GetProperty("inviteCode").GetString();
        }
    }
}
