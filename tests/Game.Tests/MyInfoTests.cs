using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    public class MyInfoTests
    {
        const string OpenInfo = "click ClassicModeGamePanel.m_InfoBtn";

        static JsonElement Account(PlayerSession game)
        {
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(game.saveDir, "CreditLocalData.json"))).RootElement;
        }

        static int Masks(string output)
        {
            return output.Split('\n').Count(l => l == "[AbstractPanel]");
        }

        [Fact]
        public void MyInfoShowsTheAccountAndItsButtonsOpenTheirPanels()
        {
            using var game = new PlayerSession();
            var info = game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", OpenInfo, "show");
            string id = Account(game).GetProperty("userId").GetString(), code = Account(game).GetProperty("inviteCode").GetString();
            Assert.Equal("￥0.00", PlayerSession.Text(info, "m_TxtCredits"));
            Assert.Equal("用户" + id, PlayerSession.Text(info, "m_TxtName"));
            Assert.Equal("用户id:" + id, PlayerSession.Text(info, "m_TxtUid"));
            Assert.Equal("邀请码:" + code, PlayerSession.Text(info, "m_TxtInviteCode"));
            Assert.Equal(Masks(info) + 1, Masks(game.Do("click MyInfoPanel.m_BtnGetInvite", "show")));
            var opened = game.Do("click MyInfoPanel.m_BtnCopy", "click MyInfoPanel.m_BtnWithdraw", "click MyInfoPanel.m_BtnSetting", "click MyInfoPanel.m_BtnShare", "show");
            Assert.Contains("[Clipboard] " + code, opened);
            Assert.Contains("[CreditWithdrawPanel]", opened);
            Assert.Contains("[SettingPanel]", opened);
            Assert.Contains("[CreditInvitationPanel]", opened);
        }

        [Fact]
        public void SharingFromTheInvitationLogsTheShareAndCreditsTheBonus()
        {
            using var game = new PlayerSession();
            var shared = game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", OpenInfo, "click MyInfoPanel.m_BtnShare",
                "click CreditInvitationPanel.m_BtnShare", "wait 2", "show");
            var share = shared.Split('\n').Single(l => l.Contains("[Share] "));
            Assert.Contains(Account(game).GetProperty("inviteCode").GetString(), share);
            Assert.EndsWith("| http://127.0.0.1:5080/share", share);
            Assert.Equal("￥0.20", PlayerSession.Text(shared, "m_TxtCredits"));
        }
    }
}
