/*
 * Runs the pop-prize coin, the pop record panel and the prize address panel through PlayerSession
 * scripts. It reads the shown panel texts and, for the address, the strings in prefs.json after a
 * quit.
 */
using System.IO;
using System.Text.Json;
using Xunit;

namespace Game.Tests
{
    public class CreditPrizeTests
    {
        [Fact]
        public void ThePopPrizesBigCoinPaysOnce()
        {
            using var game = new PlayerSession();
            var paid = game.Do("click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnPopPrize", "wait 1",
                "click CreditPopPrizePanel.m_Coins[4].m_BtnCoin", "wait 2", "show");
            // The coin at index 4 pays 1.50, and the balance shows the same figure because the
            // session starts at zero.
            Assert.Equal("+1.50元", PlayerSession.Text(paid, "m_TxtAmount"));
            Assert.Equal("￥1.50", PlayerSession.Text(paid, "m_TxtPt"));
            // A second click on the same coin is logged as not responding, so the coin cannot pay
            // twice.
            Assert.Contains("the button does not respond", game.Do("click CreditPopPrizePanel.m_Coins[4].m_BtnCoin"));
        }

        [Fact]
        public void ThePopRecordOpensAndBackClosesIt()
        {
            using var game = new PlayerSession();
            Assert.Contains("[CreditPopRecordPanel]", game.Do("click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnRecord", "show"));
            Assert.DoesNotContain("[CreditPopRecordPanel]", game.Do("click CreditPopRecordPanel.m_BtnBack", "show"));
        }

        [Fact]
        public void TheAddressIsSavedOnConfirmAndBackDiscardsEdits()
        {
            using var game = new PlayerSession();
            // The second visit types a new name and leaves by back, so the saved name must still
            // be the first one.
            game.Do("click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnAddress",
                "type CreditPrizeAddressPanel.m_InputName Zhang San", "type CreditPrizeAddressPanel.m_InputPhoneNum 13800000000",
                "type CreditPrizeAddressPanel.m_InputAddr 1 Long Road", "type CreditPrizeAddressPanel.m_InputComment after 6",
                "click CreditPrizeAddressPanel.m_BtnConfirm", "click CreditMainPanel.m_BtnAddress",
                "type CreditPrizeAddressPanel.m_InputName Li Si", "click CreditPrizeAddressPanel.m_BtnBack");
            // The prefs file is read only after Quit, and the test expects the four strings to be
            // there by then.
            game.Quit();
            var saved = JsonDocument.Parse(File.ReadAllText(Path.Combine(game.saveDir, "prefs.json"))).RootElement.GetProperty("strings");
            Assert.Equal("Zhang San", saved.GetProperty("act_prize_info_realname").GetString());
            Assert.Equal("13800000000", saved.GetProperty("act_prize_info_phonenum").GetString());
            Assert.Equal("1 Long Road", saved.GetProperty("act_prize_info_addr").GetString());
            Assert.Equal("after 6", saved.GetProperty("act_prize_info_comment").GetString());
        }
    }
}
