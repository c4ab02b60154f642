/*
 * Earns 1.50 from a pop coin, opens the ranking and parses the shown rank rows. It checks the
 * fixed rows, the descending order by score, and the player's own row and rank text.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    public class CreditRankTests
    {
        /// <summary>
        /// The player (1.50 from a pop coin) is listed among the remote-config rows and the server's users, all sorted by
        /// score, at the rank "我的排名" names.
        /// </summary>
        [Fact]
        public void TheRankingListsTheUsersByScoreWithMyRank()
        {
            using var game = new PlayerSession();
            var shown = game.Do("click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnPopPrize", "wait 1",
                "click CreditPopPrizePanel.m_Coins[4].m_BtnCoin", "wait 2", "click CreditMainPanel.m_BtnRank", "wait 2", "show");
            // Each row line is cut after its 24-character prefix into rank, name and score, and
            // rows ending in "| -" are left out.
            var rows = shown.Split('\n').Where(l => l.StartsWith("    CreditRankItemBase: ") && !l.EndsWith("| -"))
                .Select(l => l.Substring(24).Split(" | ")).ToArray();
            Assert.Contains(rows, r => r[1] == "小鹿" && r[2] == "1880");
            Assert.Contains(rows, r => r[1] == "阿星" && r[2] == "960");
            Assert.Equal(rows.Select(r => long.Parse(r[2])).OrderByDescending(v => v), rows.Select(r => long.Parse(r[2])));
            var name = JsonDocument.Parse(File.ReadAllText(Path.Combine(game.saveDir, "CreditLocalData.json"))).RootElement.GetProperty("nickname").GetString();
            var mine = rows.Single(r => r[1] == name);
            // The 1.50 earned shows as a score of 150, in hundredths.
            Assert.Equal("150", mine[2]);
            Assert.Equal("我的排名:" + mine[0], PlayerSession.Text(shown, "m_TxtSelf"));
        }
    }
}
