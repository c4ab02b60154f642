/*
 * Plays one move in classic mode, then drives the pause panel through its sound buttons, resume,
 * restart and home, checking the board, level and score after each. It finally quits and reads the
 * sound flags from the saved prefs.json. It uses Classic, Find and Columns from ClassicModeTests.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;
using static Game.Tests.ClassicModeTests;

namespace Game.Tests
{
    public class PauseTests
    {
        /// <summary>Sound off turns sound and music off (saved) and swaps its button for sound on; resume keeps the game, restart starts level 1 afresh, home leaves.</summary>
        [Fact]
        public void PauseResumesRestartsGoesHomeAndSwitchesTheSound()
        {
            using var game = new PlayerSession();
            var board = PlayerSession.Board(game.Do(Classic));
            // Only a group of more than one tile is tapped, so the move clears tiles and the score
            // afterwards is not 0.
            var (x, y) = Find(board, g => g.Count > 1);
            board = PlayerSession.Board(game.Do($"tap {x} {y}", "wait 3", "show"));

            // Exactly one of these four sound clicks is expected to print a failed line; the sound
            // ends off, which the prefs check at the end confirms.
            var shown = game.Do("click ClassicModeGamePanel.m_PauseBtn", "click PausePanel.m_SoundOnBtn", "click PausePanel.m_SoundOffBtn",
                "click PausePanel.m_SoundOnBtn", "click PausePanel.m_SoundOnBtn", "show");
            Assert.Contains("[PausePanel]", shown);
            Assert.Single(shown.Split('\n'), l => l.StartsWith("failed:"));
            shown = game.Do("click PausePanel.m_ResumeBtn", "wait 1", "show");
            Assert.DoesNotContain("[PausePanel]", shown);
            // Columns compares the contents column by column, so resuming must leave the board
            // exactly as it was after the move.
            Assert.Equal(Columns(board), Columns(PlayerSession.Board(shown)));
            Assert.NotEqual("0", PlayerSession.Text(shown, "m_ScoreText"));

            shown = game.Do("click ClassicModeGamePanel.m_PauseBtn", "click PausePanel.m_RestartBtn", "wait 2", "show");
            Assert.DoesNotContain("[PausePanel]", shown);
            Assert.Equal(("1", "0"), (PlayerSession.Text(shown, "m_LevelText"), PlayerSession.Text(shown, "m_ScoreText")));
            // Length counts every cell of the 2D array, so 99 cells with no '.' means a completely
            // filled new board.
            Assert.Equal(99, PlayerSession.Board(shown).Length);
            Assert.DoesNotContain('.', PlayerSession.Board(shown).Cast<char>());

            shown = game.Do("click ClassicModeGamePanel.m_PauseBtn", "click PausePanel.m_HomeBtn", "wait 1", "show");
            Assert.Contains("[MainGamePanel]", shown);
            Assert.DoesNotContain("[ClassicModeGamePanel]", shown);
            // Quit waits for the process to exit, so prefs.json has been written before it is
            // read.
            game.Quit();
            var prefs = JsonNode.Parse(File.ReadAllText(Path.Combine(game.saveDir, "prefs.json")))["ints"];
            Assert.Equal((0, 0), ((int)prefs["audio_sound_enable"], (int)prefs["audio_music_enable"]));
        }
    }
}
