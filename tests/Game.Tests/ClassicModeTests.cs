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

        /// <summary>The tiles on the board.</summary>
        internal static IEnumerable<(int x, int y)> Cells(char[,] b)
        {
            return Enumerable.Range(0, b.Length).Select(n => (x: n / b.GetLength(1), y: n % b.GetLength(1))).Where(c => b[c.x, c.y] != '.');
        }

        /// <summary>The first tile whose group satisfies ok.</summary>
        internal static (int x, int y) Find(char[,] b, Func<HashSet<(int x, int y)>, bool> ok)
        {
            return Cells(b).First(c => ok(Group(b, c.x, c.y)));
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

        /// <summary>Taps the biggest group (closing a finished level's packet) until what "show" prints is done.</summary>
        internal static string PlayUntil(PlayerSession game, string shown, Func<string, bool> done)
        {
            for (int i = 0; i < 300 && !done(shown); i++)
            {
                var board = shown.Contains("[board]") ? PlayerSession.Board(shown) : new char[0, 0];
                var (x, y) = Cells(board).OrderByDescending(c => Group(board, c.x, c.y).Count).FirstOrDefault();
                if (shown.Contains("[GetRedPackPanel]"))
                    shown = game.Do("click GetRedPackPanel.m_CloseBtn", "wait 3", "show");
                else
                    shown = board.Length > 0 && Group(board, x, y).Count > 1 ? game.Do($"tap {x} {y}", "wait 2", "show") : game.Do("wait 1", "show");
            }
            Assert.True(done(shown));
            return shown;
        }

        internal static string PlayOut(PlayerSession game)
        {
            return PlayUntil(game, game.Do(Classic), s => s.Contains("Level finished"));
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
        /// After every 3rd clear of two or more a bonus may come on a tile (30% a time on day 1; shown in lower case). A tap
        /// on it takes the bonus, not the tile, and pays into the balance (the first packet's 8.8 unless a finished
        /// level's packet took it).
        /// </summary>
        [Fact]
        public void ABonusOnATilePaysIntoTheBalanceWhenTapped()
        {
            using var game = new PlayerSession();
            var shown = PlayUntil(game, game.Do(Classic), s => s.Contains("[board]") && PlayerSession.Board(s).Cast<char>().Any(char.IsLower));
            var board = PlayerSession.Board(shown);
            var (x, y) = Cells(board).First(c => char.IsLower(board[c.x, c.y]));
            Assert.Equal("￥0", PlayerSession.Text(shown, "m_BonusValueText"));
            shown = game.Do($"tap {x} {y}", "wait 2", "show");
            Assert.Contains("[Analytics] GameRedpackOpen", shown);
            Assert.Equal(char.ToUpper(board[x, y]), PlayerSession.Board(shown)[x, y]);
            var account = JsonNode.Parse(File.ReadAllText(Path.Combine(game.saveDir, "CreditLocalData.json")));
            int points = int.Parse((string)account["strPt"]);
            Assert.True(points > 0);
            Assert.Equal("￥" + points / 100f, PlayerSession.Text(shown, "m_BonusValueText"));
        }

        /// <summary>
        /// Level 1's target is 1000 and the score carries on; the last level (100) stays. The finished board clears, the
        /// level red packet is offered (once a day past today's limit, which keeps bonus items away) and closing it deals
        /// the next board.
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
                d["playerInfoData"]["dailyBonusValue"] = "20";
            });
            PlayOut(game);
            Until(game, "[GetRedPackPanel]");
            var shown = game.Do("click GetRedPackPanel.m_CloseBtn", "wait 3", "show");
            Assert.Equal(next, PlayerSession.Text(shown, "m_LevelText"));
            Assert.DoesNotContain('.', PlayerSession.Board(shown).Cast<char>());
            Assert.Equal(99, PlayerSession.Board(shown).Length);
        }
    }
}
