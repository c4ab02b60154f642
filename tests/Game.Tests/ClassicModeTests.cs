using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
    /// <summary>Classic mode through the player; the helpers read the printed board as the hex grid it is.</summary>
    public class ClassicModeTests
    {
        internal static readonly string[] Classic = { "click MainGamePanel.m_ClassicModeBtn", "wait 3", "show" };

        /// <summary>
        /// The tiles of (x, y)'s colour joined to it. A column that sits raised (the even ones) touches (x±1, y) and
        /// (x±1, y+1), another (x±1, y) and (x±1, y-1); every tile touches (x, y±1).
        /// </summary>
        internal static HashSet<(int x, int y)> Group(char[,] b, int x, int y, Func<int, bool> raised = null)
        {
            raised ??= c => c % 2 == 0;
            var group = new HashSet<(int x, int y)>();
            var todo = new Stack<(int x, int y)>();
            todo.Push((x, y));
            while (todo.Count > 0)
            {
                var (cx, cy) = todo.Pop();
                if (cx < 0 || cy < 0 || cx >= b.GetLength(0) || cy >= b.GetLength(1) || b[cx, cy] != b[x, y] || !group.Add((cx, cy)))
                    continue;
                int side = raised(cx) ? 1 : -1;
                foreach (var (dx, dy) in new[] { (-1, 0), (1, 0), (-1, side), (1, side), (0, -1), (0, 1) })
                    todo.Push((cx + dx, cy + dy));
            }
            return group;
        }

        /// <summary>The first tile whose group satisfies ok.</summary>
        internal static (int x, int y) Find(char[,] b, Func<HashSet<(int x, int y)>, bool> ok)
        {
            for (int x = 0; x < b.GetLength(0); x++)
                for (int y = 0; y < b.GetLength(1); y++)
                    if (b[x, y] != '.' && ok(Group(b, x, y)))
                        return (x, y);
            throw new InvalidOperationException("no such tile on the board");
        }

        /// <summary>The columns bottom up (a gap shows as '.'; an empty column as "").</summary>
        internal static string[] Columns(char[,] b)
        {
            return Enumerable.Range(0, b.GetLength(0))
                .Select(x => new string(Enumerable.Range(0, b.GetLength(1)).Select(y => b[x, y]).ToArray()).TrimEnd('.')).ToArray();
        }

        /// <summary>The columns once the cells are cleared: the tiles above drop, the emptied columns close.</summary>
        internal static string[] Cleared(char[,] b, HashSet<(int x, int y)> cells)
        {
            return Enumerable.Range(0, b.GetLength(0)).Select(x => new string(Enumerable.Range(0, b.GetLength(1))
                .Where(y => b[x, y] != '.' && !cells.Contains((x, y))).Select(y => b[x, y]).ToArray())).Where(c => c.Length > 0).ToArray();
        }

        /// <summary>A player who started and quit once, with the saved GameData edited before the next start.</summary>
        internal static PlayerSession Returning(Action<JsonNode> edit)
        {
            string dir;
            using (var first = new PlayerSession())
            {
                first.Quit();
                dir = first.saveDir;
            }
            var file = Path.Combine(dir, "GameData.json");
            var data = JsonNode.Parse(File.ReadAllText(file));
            edit(data);
            File.WriteAllText(file, data.ToJsonString());
            return new PlayerSession(dir);
        }

        /// <summary>Waits a second at a time until "show" prints text.</summary>
        internal static string Until(PlayerSession game, string text)
        {
            for (int i = 0; i < 60; i++)
            {
                var shown = game.Do("wait 1", "show");
                if (shown.Contains(text))
                    return shown;
            }
            throw new TimeoutException(text + " never showed");
        }

        /// <summary>Taps the biggest group until no group is left and the level finishes.</summary>
        internal static void PlayOut(PlayerSession game, string shown)
        {
            for (int i = 0; i < 150 && !shown.Contains("Level finished"); i++)
            {
                var board = PlayerSession.Board(shown);
                var cells = board.Cast<char>().Select((c, n) => (x: n / board.GetLength(1), y: n % board.GetLength(1)))
                    .Where(t => board[t.x, t.y] != '.').OrderByDescending(t => Group(board, t.x, t.y).Count).ToArray();
                shown = cells.Length > 0 && Group(board, cells[0].x, cells[0].y).Count > 1
                    ? game.Do($"tap {cells[0].x} {cells[0].y}", "wait 2", "show") : game.Do("wait 1", "show");
            }
            Assert.Contains("Level finished", shown);
        }

        [Fact]
        public void HomeOpensLevelOneOnAnElevenByNineBoard()
        {
            using var game = new PlayerSession();
            var shown = game.Do(Classic);
            Assert.Equal(("1", "0", "1000"), (PlayerSession.Text(shown, "m_LevelText"), PlayerSession.Text(shown, "m_ScoreText"),
                PlayerSession.Text(shown, "m_TargetScoreText")));
            var board = PlayerSession.Board(shown);
            Assert.Equal((11, 9), (board.GetLength(0), board.GetLength(1)));
            Assert.DoesNotContain('.', board.Cast<char>());
        }

        /// <summary>A group of n pays 5 + 15 + 25 + ... = 5 n², counted afresh each tap; a lone tile does nothing.</summary>
        [Fact]
        public void ATappedGroupScoresAndTheTilesAboveDrop()
        {
            using var game = new PlayerSession();
            var board = PlayerSession.Board(game.Do(Classic));
            var lone = Find(board, g => g.Count == 1);
            var shown = game.Do($"tap {lone.x} {lone.y}", "wait 2", "show");
            Assert.Equal(Columns(board), Columns(PlayerSession.Board(shown)));
            Assert.Equal("0", PlayerSession.Text(shown, "m_ScoreText"));
            int score = 0;
            for (int i = 0; i < 2; i++)
            {
                var (x, y) = Find(board, g => g.Count > 1);
                var group = Group(board, x, y);
                shown = game.Do($"tap {x} {y}", "wait 3", "show");
                score += 5 * group.Count * group.Count;
                Assert.Equal(score.ToString(), PlayerSession.Text(shown, "m_ScoreText"));
                Assert.Equal(Cleared(board, group), Columns(board = PlayerSession.Board(shown)));
            }
        }

        /// <summary>
        /// Level 1's target is 1000 and the score carries on; the last level (100) stays. The finished board clears, the
        /// level red packet is offered and closing it deals the next board.
        /// </summary>
        [Theory]
        [InlineData(1, 999, "2")]
        [InlineData(1, -100000, "1")]
        [InlineData(100, 999999, "100")]
        public void AFinishedLevelRisesOnlyWhenItsTargetIsReached(int level, int score, string next)
        {
            using var game = Returning(d =>
            {
                d["classicModeData"]["level"] = level;
                d["classicModeData"]["score"] = score;
            });
            PlayOut(game, game.Do(Classic));
            Until(game, "[GetRedPackPanel]");
            var shown = game.Do("click GetRedPackPanel.m_CloseBtn", "wait 3", "show");
            Assert.Equal(next, PlayerSession.Text(shown, "m_LevelText"));
            Assert.DoesNotContain('.', PlayerSession.Board(shown).Cast<char>());
            Assert.Equal(99, PlayerSession.Board(shown).Length);
        }
    }
}
