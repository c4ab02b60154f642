using System.IO;
using System.Text.Json.Nodes;
using Xunit;
using static Game.Tests.ClassicModeTests;

namespace Game.Tests
{
    /// <summary>The red packet power meter and the red packet panel.</summary>
    public class RedPackTests
    {
        /// <summary>Each clear adds one power; at 10 the meter is full and its button offers the packet, emptying it.</summary>
        [Fact]
        public void ClearsFillThePowerMeterWhoseButtonThenOffersAPacket()
        {
            using var game = Returning(d => d["classicModeData"]["redpackPower"] = 9);
            var board = PlayerSession.Board(game.Do(Classic));
            Assert.DoesNotContain("[GetRedPackPanel]", game.Do("click ClassicModeGamePanel.m_RedPackBtn", "wait 1", "show"));
            var (x, y) = Find(board, g => g.Count > 1);
            var shown = game.Do($"tap {x} {y}", "wait 3", "click ClassicModeGamePanel.m_RedPackBtn", "wait 1", "show");
            Assert.Contains("power full", shown);
            Assert.Contains("[GetRedPackPanel]", shown);
            Assert.Contains("[Analytics] GetRedPack powerRedPack", shown);
            game.Quit();
            var saved = JsonNode.Parse(File.ReadAllText(Path.Combine(game.saveDir, "GameData.json")));
            Assert.Equal(0, (int)saved["classicModeData"]["redpackPower"]);
        }

        /// <summary>Past the first packet (8.8, no ad) a packet pays 0.3 to 1.0 of the day-1 row after a rewarded ad and the flip.</summary>
        [Fact]
        public void APacketOpensAfterAnAdAndItsPointsAreCredited()
        {
            using var game = Returning(d =>
            {
                d["classicModeData"]["redpackPower"] = 10;
                d["playerInfoData"]["isFirstBonus"] = false;
            });
            game.Do(Classic);
            var shown = game.Do("click ClassicModeGamePanel.m_RedPackBtn", "wait 1", "show");
            Assert.Equal("看视频领取", PlayerSession.Text(shown, "m_ADTipText"));
            shown = game.Do("click GetRedPackPanel.m_OpenBtn", "wait 3", "show");
            Assert.Contains("[Ad] rewarded GetBonusPanel", shown);
            Assert.DoesNotContain("[GetRedPackPanel]", shown);
            var account = JsonNode.Parse(File.ReadAllText(Path.Combine(game.saveDir, "CreditLocalData.json")));
            int points = int.Parse((string)account["strPt"]);
            Assert.InRange(points, 30, 100);
            Assert.Equal("￥" + points / 100f, PlayerSession.Text(shown, "m_BonusValueText"));
        }
    }
}
