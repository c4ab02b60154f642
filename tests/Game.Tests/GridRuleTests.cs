using System.Linq;
using Xunit;
using static Game.Tests.ClassicModeTests;

namespace Game.Tests
{
    /// <summary>The classic grid's rules on the board the player prints.</summary>
    public class GridRuleTests
    {
        /// <summary>
        /// A tap on a tile whose group would differ if the even columns (wrongRaised false) or the odd ones (true) took
        /// the other parity's neighbours clears exactly the hex group.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AGroupFollowsTheHexNeighboursOfEvenAndOddColumns(bool wrongRaised)
        {
            using var game = new PlayerSession();
            var board = PlayerSession.Board(game.Do(Classic));
            var (x, y) = Cells(board).First(c => Group(board, c.x, c.y).Count > 1
                && !Group(board, c.x, c.y).SetEquals(Group(board, c.x, c.y, _ => wrongRaised)));
            var group = Group(board, x, y);
            var shown = game.Do($"tap {x} {y}", "wait 3", "show");
            Assert.Equal(Cleared(board, group), Columns(PlayerSession.Board(shown)));
            Assert.Equal((5 * group.Count * group.Count).ToString(), PlayerSession.Text(shown, "m_ScoreText"));
        }

        /// <summary>
        /// The clear prop takes a lone tile too: clearing column 5 from the bottom drops it, then closes it. Today's packet
        /// limit is reached, so no bonus item covers a tile.
        /// </summary>
        [Fact]
        public void TheTilesAboveDropAndAnEmptiedColumnCloses()
        {
            using var game = Returning(d =>
            {
                d["classicModeData"]["clickClearPropCount"] = 9;
                d["playerInfoData"]["dailyBonusValue"] = "20";
            });
            var board = PlayerSession.Board(game.Do(Classic));
            for (int left = Columns(board)[5].Length; left > 0;)
            {
                var group = Group(board, 5, 0);
                left -= group.Count(c => c.x == 5);
                var shown = game.Do("click ClassicModeGamePanel.m_ClickClearItemBtn", "tap 5 0", "wait 3", "show");
                Assert.Equal(Cleared(board, group), Columns(board = PlayerSession.Board(shown)));
            }
        }
    }
}
