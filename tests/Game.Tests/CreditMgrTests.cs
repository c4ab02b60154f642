/*
 * Checks the credit manager from outside the game: the notification lines logged at start, and
 * what CreditLocalData.json in the session's save directory holds after a WeChat login or after a
 * sign-in followed by a quit.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    public class CreditMgrTests
    {
        /// <summary>
        /// Re-reads the file on each call, so each assertion sees what is on disk at that moment.
        /// </summary>
        static JsonElement Account(PlayerSession game)
        {
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(game.saveDir, "CreditLocalData.json"))).RootElement;
        }

        [Fact]
        public void TheStartSchedulesTheTwoDailyNotifications()
        {
            using var game = new PlayerSession();
            var notes = game.started.Split('\n').Where(l => l.Contains("[Notification] ")).ToArray();
            // Three lines in this order: the clearing of earlier notifications, then one for each
            // daily time.
            Assert.Equal(3, notes.Length);
            Assert.EndsWith("[Notification] cleared", notes[0]);
            Assert.Contains("[Notification] 12:00 ", notes[1]);
            Assert.Contains("[Notification] 20:00 ", notes[2]);
        }

        /// <summary>A withdraw without a bound WeChat logs in; the login's success binds the account on the server.</summary>
        [Fact]
        public void AWechatLoginBindsTheAccountAndSaysSo()
        {
            using var game = new PlayerSession();
            var login = game.Do("click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnWithdraw",
                "click CreditWithdrawPanel.m_BtnTiers[0]", "wait 2");
            Assert.Contains("[FloatMessage] 微信登陆成功!", login);
            Assert.StartsWith("openid_wxcode-", Account(game).GetProperty("wechatId").GetString());
        }

        /// <summary>The sign-in is recorded after the server's answer is saved, so only the quit saves it.</summary>
        [Fact]
        public void QuitSavesTheCreditData()
        {
            using var game = new PlayerSession();
            game.Do("click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnSign", "click CreditSignPanel.m_BtnSign", "wait 2");
            // After the wait the balance is already on disk while signId is still 0.
            Assert.Equal("10", Account(game).GetProperty("strPt").GetString());
            Assert.Equal(0, Account(game).GetProperty("signData").GetProperty("signId").GetInt32());
            // Only the quit writes the recorded sign-in, so signId reads 1 afterwards.
            game.Quit();
            Assert.Equal(1, Account(game).GetProperty("signData").GetProperty("signId").GetInt32());
        }
    }
}
