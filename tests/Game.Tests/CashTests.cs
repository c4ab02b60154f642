using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class CashTests
    {
        /// <summary>Signed in and the daily login and sign-in tasks claimed: 0.30 on the server.</summary>
        static readonly string[] s_ThirtyCents = WheelTests.SignIn.Concat(new[]
        {
            "click CreditMainPanel.m_BtnTask", "wait 1", "click CreditTaskPanel.m_GroupDaily.m_LstItems[0].m_BtnGet", "wait 1",
            "click CreditTaskPanel.m_GroupDaily.m_LstItems[1].m_BtnGet", "wait 1",
        }).ToArray();

        /// <summary>
        /// With 0.30, many chances, red packets paying 0.01 (today's limit reached) and withdraw options 2 and 3 used today, the
        /// wheel's first cash slice offers option 1 (0.30), paid once WeChat is bound; the next offers option 4 (10.00): too few.
        /// </summary>
        [Fact]
        public void SmallCashWinIsPaidAfterBindingAndRefusedWhenShort()
        {
            var save = WheelTests.Prepare(d =>
            {
                d["playerInfoData"]["wheelDailyChance"] = 300;
                d["playerInfoData"]["isFirstBonus"] = false;
                d["playerInfoData"]["dailyBonusValue"] = "100";
                d["cashData"]["lstCash"][1]["times"] = 1;
                d["cashData"]["lstCash"][2]["times"] = 1;
            }, s_ThirtyCents);
            using var game = new PlayerSession(save);
            game.Do("click MainGamePanel.m_ClassicModeBtn", "wait 2", "click ClassicModeGamePanel.m_ActBtn");
            var won = Win(game);
            Assert.Equal("0.3元", PlayerSession.Text(won, "m_TxtBonusValue"));
            var unbound = game.Do("click LittleCashPanel.m_ClaimBtn", "wait 1", "show", "click LittleCashCommitPanel.m_BtnOK");
            Assert.DoesNotContain("[LittleCashPanel]", unbound);
            Assert.Equal("未绑定", PlayerSession.Text(unbound, "m_TxtBind"));
            Assert.Contains("[FloatMessage] 请先绑定微信！", unbound);

            var paid = game.Do("click LittleCashCommitPanel.m_BtnBind", "wait 1", "click LittleCashCommitPanel.m_BtnOK", "wait 1", "show");
            Assert.NotEqual("未绑定", PlayerSession.Text(paid, "m_TxtBind"));
            Assert.Contains("[FloatMessage] 提现成功，请在微信中查收", paid);
            Assert.Equal(Balance(won) - 0.3m, Balance(paid));

            Assert.Equal("10元", PlayerSession.Text(Win(game), "m_TxtBonusValue"));
            var refused = game.Do("click LittleCashPanel.m_ClaimBtn", "wait 1", "click LittleCashCommitPanel.m_BtnOK", "wait 1", "show");
            Assert.Equal("余额不足", PlayerSession.Text(refused, "m_TxtMsg"));
        }

        /// <summary>The home's claim button opens the withdraw tiers with their amounts: 10.00 is refused by the server, 0.30 is paid.</summary>
        [Fact]
        public void HomeClaimOpensTheWithdrawTiers()
        {
            using var game = new PlayerSession();
            game.Do(s_ThirtyCents.Concat(new[] { "click CreditTaskPanel.m_BtnClose", "click CreditMainPanel.m_BtnClose" }).ToArray());
            var tiers = game.Do("click MainGamePanel.m_ClaimBtn", "show");
            Assert.Equal("￥0.30", PlayerSession.Text(tiers, "m_TxtPt"));
            Assert.Equal(new[] { "0.3元", "0.5元", "1元", "10元" }, Enumerable.Range(0, 4).Select(i => PlayerSession.Text(tiers, $"m_TxtTiers[{i}]")));
            var refused = game.Do("click CreditWithdrawPanel.m_BtnTiers[3]", "wait 1", "click CreditWithdrawPanel.m_BtnTiers[3]", "wait 1", "show");
            Assert.Contains("[FloatMessage] 请先绑定微信！", refused);
            Assert.Equal("余额不足", PlayerSession.Text(refused, "m_TxtMsg"));
            var paid = game.Do("click CreditWithdrawPanel.m_BtnTiers[0]", "wait 1", "show");
            Assert.Contains("[FloatMessage] 提现成功，请在微信中查收", paid);
            Assert.Equal("￥0.00", PlayerSession.Text(paid, "m_TxtPt"));
            Assert.Equal("0元", PlayerSession.Text(paid, "m_BonusValueText"));
        }

        /// <summary>Spins until the small cash win opens (a cash slice is 5 in 100); returns what was shown then.</summary>
        static string Win(PlayerSession game)
        {
            for (int spin = 0; spin < 150; spin++)
            {
                var shown = game.Do("click CreditWheelPanel.m_BtnWheel", "wait 4.6", "show");
                if (shown.Contains("[LittleCashPanel]"))
                    return shown;
            }
            throw new Exception("no cash slice in 150 spins");
        }

        /// <summary>The classic mode's balance, e.g. "￥0.33".</summary>
        static decimal Balance(string shown)
        {
            return decimal.Parse(PlayerSession.Text(shown, "m_BonusValueText").Substring(1));
        }
    }
}
