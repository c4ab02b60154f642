using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class CubeTests
    {
        /// <summary>The home's cube mode button loads the two cube assets, then (once) starts a play on the saved last play.</summary>
        [Fact]
        public void CubeModeLoadsItsAssetsOnceAndResumesTheSavedPlay()
        {
            var save = WheelTests.Prepare(d =>
            {
                d["cubeModeData"]["lastScore"] = 40;
                d["cubeModeData"]["lastPlayItems"] = JsonNode.Parse("[{\"colIndex\":1,\"rowIndex\":2},{\"colIndex\":3,\"rowIndex\":0}]");
            });
            using var game = new PlayerSession(save);
            var shown = game.Do("click MainGamePanel.m_CubeModeBtn", "wait 1", "show");
            Assert.Single(Regex.Matches(shown, "asset load finish !!!"));
            Assert.Single(Regex.Matches(shown, "cube mode start"));
            Assert.Contains("cube mode start: level 1, score 40, 2 filled cells", shown);
            Assert.DoesNotContain("[MainGamePanel]", shown);
        }
    }
}
