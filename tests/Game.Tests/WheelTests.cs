using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class WheelTests
    {
        /// <summary>Signs in on the credit hub: 0.10 on the server, so the classic mode shows the wheel button.</summary>
        internal static readonly string[] SignIn =
        {
            "click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnSign", "wait 1", "click CreditSignPanel.m_BtnSign",
            "wait 1", "click CreditSignPanel.m_BtnClose",
        };

        /// <summary>Plays the commands on a new save, quits, changes its GameData.json by edit and returns the save.</summary>
        internal static string Prepare(Action<JsonNode> edit, params string[] commands)
        {
            using var game = new PlayerSession();
            game.Do(commands);
            game.Quit();
            var file = Path.Combine(game.saveDir, "GameData.json");
            var data = JsonNode.Parse(File.ReadAllText(file));
            edit(data);
            File.WriteAllText(file, data.ToJsonString());
            return game.saveDir;
        }

        /// <summary>
        /// Today one level cleared and 5 minutes played: all four tasks give a chance once (task 1 after an ad, then it
        /// cools down); a spin spends one and grants what the slice it stops on (logged index) gives.
        /// </summary>
        [Fact]
        public void TasksGiveChancesAndASpinGrantsItsSlice()
        {
            var save = Prepare(d =>
            {
                d["classicModeData"]["dailyClearCount"] = 1;
                d["playerInfoData"]["dailyPlayTimeRecord"] = 5;
            }, SignIn);
            using var game = new PlayerSession(save);
            game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", "click ClassicModeGamePanel.m_ActBtn");
            var items = Enumerable.Range(0, 4).Select(i => "click CreditWheelPanel.m_LstTaskItems[" + i + "].m_Button").ToArray();
            var claimed = game.Do(items.Append("show").ToArray());
            Assert.DoesNotContain("failed", claimed);
            Assert.Equal("剩余抽奖次数:<color=#eeb46d>5次</color>", PlayerSession.Text(claimed, "m_TxtWheelCount"));
            var again = game.Do(items);
            Assert.Equal(4, Regex.Matches(again, "failed: the button does not respond").Count);

            var spun = game.Do("click CreditWheelPanel.m_BtnWheel", "wait 5", "show");
            int slice = int.Parse(Regex.Match(spun, @"^\[Log\] (\d)$", RegexOptions.Multiline).Groups[1].Value);
            Assert.Equal("剩余抽奖次数:<color=#eeb46d>4次</color>", PlayerSession.Text(spun, "m_TxtWheelCount"));
            string[] rewards = { "m_ClickClearPropText: 2", "m_BonusValueText: ￥8.9", "m_RefreshPropText: 2", "m_TxtBonusValue: 0.3元", "m_ClickChangeText: 2" };
            for (int i = 0; i < rewards.Length; i++)
                Assert.Equal(i == slice, spun.Contains(rewards[i]));

            game.Quit();
            var player = JsonNode.Parse(File.ReadAllText(Path.Combine(save, "GameData.json")))["playerInfoData"];
            long cooldown = long.Parse((string)player["stampWheelActiveStr"]) - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            Assert.InRange(cooldown, 60, 120);
        }
    }
}
