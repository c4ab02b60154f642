/*
 * Drives the player process from the main screen into classic mode and then into the info panel,
 * and checks what that panel shows and opens against the account the game saved in
 * CreditLocalData.json. Each test starts its own PlayerSession and sends click, type, wait and
 * show commands through Do. It then matches the returned output by bracketed panel markers and by
 * the Text field values. The invite test runs a second session so that the code it types is
 * another saved account's real invite code.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    public class MyInfoTests
    {
        /// <summary>
        /// Opens the info panel from the classic mode screen, so that screen must already be open
        /// when this runs.
        /// </summary>
        const string OpenInfo = "click ClassicModeGamePanel.m_InfoBtn";

        /// <summary>
        /// Reads the save file again on each call, so values the game wrote after earlier commands
        /// are seen; the file has to exist, which the preceding waits allow for.
        /// </summary>
        static JsonElement Account(PlayerSession game)
        {
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(game.saveDir, "CreditLocalData.json"))).RootElement;
        }

        [Fact]
        public void MyInfoShowsTheAccountAndItsButtonsOpenTheirPanels()
        {
            using var game = new PlayerSession();
            var info = game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", OpenInfo, "show");
            // Both values come from the game's own saved account, so the name, uid and invite code
            // lines are checked against what it stored rather than against fixed strings.
            string id = Account(game).GetProperty("userId").GetString(), code = Account(game).GetProperty("inviteCode").GetString();
            Assert.Equal("￥0.00", PlayerSession.Text(info, "m_TxtCredits"));
            Assert.Equal("用户" + id, PlayerSession.Text(info, "m_TxtName"));
            Assert.Equal("用户id:" + id, PlayerSession.Text(info, "m_TxtUid"));
            Assert.Equal("邀请码:" + code, PlayerSession.Text(info, "m_TxtInviteCode"));
            // The buttons are clicked in one batch; the copy button should put the invite code on
            // the clipboard, and each opened panel's marker must appear in the final show output.
            var opened = game.Do("click MyInfoPanel.m_BtnGetInvite", "click MyInfoPanel.m_BtnCopy", "click MyInfoPanel.m_BtnWithdraw", "click MyInfoPanel.m_BtnSetting", "click MyInfoPanel.m_BtnShare", "show");
            Assert.Contains("[Clipboard] " + code, opened);
            Assert.Contains("[CreditWithdrawPanel]", opened);
            Assert.Contains("[SettingPanel]", opened);
            Assert.Contains("[CreditInvitationPanel]", opened);
            Assert.Contains("[CreditGetInvitationPanel]", opened);
        }

        [Fact]
        public void GetInviteRefusesAnEmptyCodeAndPaysTheBonusForAFriendsCodeOnce()
        {
            // The friend session only needs to start and wait so that its account, and with it an
            // invite code, is saved before it is read below.
            using var friend = new PlayerSession();
            friend.Do("wait 2");
            using var game = new PlayerSession();
            // Confirming with nothing typed must produce the float message and leave the credits
            // at zero.
            var empty = game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", OpenInfo, "click MyInfoPanel.m_BtnGetInvite",
                "click CreditGetInvitationPanel.m_BtnConfirm", "wait 1", "show");
            Assert.Contains("[FloatMessage] 请输入邀请码", empty);
            Assert.Equal("￥0.00", PlayerSession.Text(empty, "m_TxtCredits"));
            // The friend's code is read from its save file and typed into the same panel, which is
            // still open.
            var bound = game.Do("type CreditGetInvitationPanel.m_InputCode " + Account(friend).GetProperty("inviteCode").GetString(),
                "click CreditGetInvitationPanel.m_BtnConfirm", "wait 2", "show");
            Assert.Contains("[FloatMessage] 绑定成功,获得新人红包", bound);
            Assert.Equal("￥0.20", PlayerSession.Text(bound, "m_TxtCredits"));
            // A second confirm is refused and the balance stays at 0.20, so the bonus is paid only
            // once; the close button then removes the panel.
            var again = game.Do("click CreditGetInvitationPanel.m_BtnConfirm", "wait 2", "click CreditGetInvitationPanel.m_BtnClose", "show");
            Assert.Contains("[FloatMessage] 已经填写过邀请码啦", again);
            Assert.Equal("￥0.20", PlayerSession.Text(again, "m_TxtCredits"));
            Assert.DoesNotContain("[CreditGetInvitationPanel]", again);
        }

        [Fact]
        public void SharingFromTheInvitationLogsTheShareAndCreditsTheBonus()
        {
            using var game = new PlayerSession();
            var shared = game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", OpenInfo, "click MyInfoPanel.m_BtnShare",
                "click CreditInvitationPanel.m_BtnShare", "wait 2", "show");
            // Single also asserts that exactly one share line was logged.
            var share = shared.Split('\n').Single(l => l.Contains("[Share] "));
            Assert.Contains(Account(game).GetProperty("inviteCode").GetString(), share);
            Assert.EndsWith("| http://127.0.0.1:5080/share", share);
            Assert.Equal("￥0.20", PlayerSession.Text(shared, "m_TxtCredits"));
        }
    }
}
