/*
 * Plays the classic mode's three props through the player process. One test edits the save to hold
 * one of each prop and checks each prop's effect on the board and on its count text. The other
 * starts with none and checks that the NoMorePropCover's rewarded ad grants one. Board comparisons
 * use the Columns, Find and Cleared helpers from ClassicModeTests.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Game.Tests.ClassicModeTests;

namespace Game.Tests
{
    /// <summary>The classic props: refresh, clear and change colour, and the ad that gives one more.</summary>
    public class PropTests
    {
        /// <summary>A count that falls to 0 shows blank (the "+" badge instead); the tip shows only while a tile is being picked.</summary>
        [Fact]
        public void EachPropIsSpentAndChangesTheBoardAsItSays()
        {
            // The save is edited so that each of the three prop counts starts at 1.
            using var game = Returning(d =>
            {
                foreach (var prop in new[] { "refreshPropCount", "clickClearPropCount", "clickToChangePropCount" })
                    d["classicModeData"][prop] = 1;
            });
            var shown = game.Do(Classic);
            var board = PlayerSession.Board(shown);
            Assert.Equal("1", PlayerSession.Text(shown, "m_RefreshPropText"));
            // Before any prop is chosen, show prints no tip line.
            Assert.Null(PlayerSession.Text(shown, "m_TxtTipInfo"));

            shown = game.Do("click ClassicModeGamePanel.m_RefreshItemBtn", "wait 1", "show");
            var refreshed = PlayerSession.Board(shown);
            Assert.Null(PlayerSession.Text(shown, "m_RefreshPropText"));
            // Refresh must keep every column's height but change the contents.
            Assert.Equal(Columns(board).Select(c => c.Length), Columns(refreshed).Select(c => c.Length));
            Assert.NotEqual(Columns(board), Columns(refreshed));

            // A single-tile group is chosen, and Cleared predicts the board with only that tile
            // removed.
            var lone = Find(board = refreshed, g => g.Count == 1);
            shown = game.Do("click ClassicModeGamePanel.m_ClickClearItemBtn", $"tap {lone.x} {lone.y}", "wait 2", "show");
            Assert.Null(PlayerSession.Text(shown, "m_ClickClearPropText"));
            Assert.Equal(Cleared(board, new HashSet<(int x, int y)> { lone }), Columns(board = PlayerSession.Board(shown)));

            // Takes the first letter of "BGPRY" that differs from tile (0,0), so the change of
            // colour is visible on the board.
            char colour = "BGPRY".First(c => c != board[0, 0]);
            shown = game.Do("click ClassicModeGamePanel.m_ClickChangeColorBtn", "show");
            Assert.Equal("请选择一个要变化颜色的六边星星", PlayerSession.Text(shown, "m_TxtTipInfo"));
            // The colour button's index is the letter's position in "BGPRY", e.g. R gives index 3.
            shown = game.Do("tap 0 0", $"click ClassicModeGamePanel.m_SelectGridItem.m_ColorBtns[{"BGPRY".IndexOf(colour)}]", "wait 1", "show");
            Assert.Null(PlayerSession.Text(shown, "m_ClickChangeText"));
            Assert.Null(PlayerSession.Text(shown, "m_TxtTipInfo"));
            // The expected board is the previous one with only tile (0,0) changed.
            board[0, 0] = colour;
            Assert.Equal(Columns(board), Columns(PlayerSession.Board(shown)));
        }

        /// <summary>With none left, a prop's button offers NoMorePropCover; its rewarded ad gives one of that prop.</summary>
        [Fact]
        public void WithNoneLeftARewardedAdGivesOneMore()
        {
            using var game = new PlayerSession();
            game.Do(Classic);
            // Each pair is a prop's button and the Text field that shows its count.
            foreach (var (button, count) in new[] { ("m_RefreshItemBtn", "m_RefreshPropText"), ("m_ClickClearItemBtn", "m_ClickClearPropText"),
                ("m_ClickChangeColorBtn", "m_ClickChangeText") })
            {
                var shown = game.Do("click ClassicModeGamePanel." + button, "wait 1", "show");
                Assert.Contains("[NoMorePropCover]", shown);
                // At zero the count prints no line; after the ad it reads 1.
                Assert.Null(PlayerSession.Text(shown, count));
                shown = game.Do("click NoMorePropCover.m_AdBtn", "wait 1", "show");
                Assert.Contains("[Ad] rewarded NoMoreProp", shown);
                Assert.DoesNotContain("[NoMorePropCover]", shown);
                Assert.Equal("1", PlayerSession.Text(shown, count));
            }
        }
    }
}
