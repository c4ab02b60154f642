/*
 * Opens the settings panel by way of the info panel and checks its three link buttons, the sound
 * switch, the version text and the logout panel. The sound state is read from the saved prefs.json
 * while the game is still running.
 */
using System.IO;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    public class SettingTests
    {
        [Fact]
        public void SettingsOpenTheLinksSaveTheSoundSwitchShowTheVersionAndTheLogoutAgreement()
        {
            using var game = new PlayerSession();
            var shown = game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", "click ClassicModeGamePanel.m_InfoBtn",
                "click MyInfoPanel.m_BtnSetting", "wait 1", "click SettingPanel.m_PrivacyBtn", "click SettingPanel.m_QuestionBtn",
                "click SettingPanel.m_ProtocalBtn", "click SettingPanel.m_SoundOnBtn", "show");
            Assert.Contains("[OpenURL] http://127.0.0.1:5080/agreement/privacy", shown);
            Assert.Contains("[OpenURL] http://127.0.0.1:5080/agreement/faq", shown);
            Assert.Contains("[OpenURL] http://127.0.0.1:5080/agreement/user", shown);
            Assert.Equal("1.0.0", PlayerSession.Text(shown, "m_VersionValue"));
            // prefs.json is read before any quit, so the sound switch must already be written to
            // disk when it is clicked.
            var prefs = JsonDocument.Parse(File.ReadAllText(Path.Combine(game.saveDir, "prefs.json"))).RootElement.GetProperty("ints");
            Assert.Equal(0, prefs.GetProperty("audio_sound_enable").GetInt32());
            // After sound is turned off, the on button has been swapped away, so clicking it again
            // must report that it does not respond.
            Assert.Contains("the button does not respond", game.Do("click SettingPanel.m_SoundOnBtn"));
            // The logout panel's agreement link must open, and closing the logout panel leaves the
            // settings panel open.
            var logout = game.Do("click SettingPanel.m_LogOutBtn", "click CreditLogoutPanel.m_BtnAgreement", "click CreditLogoutPanel.m_BtnClose", "show");
            Assert.Contains("[OpenURL] http://127.0.0.1:5080/agreement/logout", logout);
            Assert.DoesNotContain("[CreditLogoutPanel]", logout);
            Assert.Contains("[SettingPanel]", logout);
        }
    }
}
