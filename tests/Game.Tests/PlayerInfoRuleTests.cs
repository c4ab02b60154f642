/*
 * Checks PlayerInfoData's clamping at zero, its daily refresh and its analytics reporting directly
 * on new instances, without any player process. The reporting test captures log output through
 * TableTests.Logged. It temporarily overwrites the shared CreditLocalData account's strPt and
 * restores it in a finally block. The class is in the InProcess collection, and Dispose resets the
 * engine loop after each test.
 */
using System;
using System.IO;
using System.Linq;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>PlayerInfoData's rules, on instances of the test's own.</summary>
    [Collection("InProcess")]
    public class PlayerInfoRuleTests : IDisposable
    {
        /// <summary>
        /// Resets the shared engine loop so the next test in the collection does not inherit its
        /// state.
        /// </summary>
        public void Dispose()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void CoinsDiamondsAndWheelChancesStopAtZero()
        {
            var info = new PlayerInfoData();
            // Traced: coins 3 then -10 stay at 0 instead of -7, diamonds 2 then -5 stay at 0, and
            // a -1 wheel chance from 0 stays at 0; coinNumStr follows the clamped value.
            info.AddCoinNum(3);
            info.AddCoinNum(-10);
            info.AddDiamondNum(2);
            info.AddDiamondNum(-5);
            info.AddDailyWheelChance(-1);
            Assert.Equal((0d, "0", 0, 0), (info.GetCoinNum(), info.coinNumStr, info.diamondNum, info.wheelDailyChance));
            // SetCoinNum must update the string form as well as the number.
            info.SetCoinNum(42);
            Assert.Equal("42", info.coinNumStr);
        }

        /// <summary>A new day moves the day on within 1..30, clears the daily counts and gives one wheel chance.</summary>
        [Fact]
        public void ANewDayAdvancesTheDayWithinItsRangeAndClearsTheDailyCounts()
        {
            // Every daily count starts non-zero so that the assertions can tell they were cleared.
            var info = new PlayerInfoData
            {
                day = 0, watchAdCount = 4, dailyPlayTimeRecord = 9, dailyLevelCompleteBonusCount = 3, dailyRandomBonusCount = 2,
                dailyPowerRedpackCount = 1, dailyBonusSaveValue = 2, showlevelRedMax = 1, dailyPlayRedGameTimes = 2,
                wheelDailyJoinTimes = 3, wheelDailyChance = 0
            };
            info.OnDayRefresh();
            Assert.Equal(1, info.day);
            Assert.All(new[] { info.dailyPlayTimeRecord, info.dailyLevelCompleteBonusCount, info.dailyRandomBonusCount,
                info.dailyPowerRedpackCount, info.dailyBonusSaveValue, info.showlevelRedMax, info.dailyPlayRedGameTimes,
                info.wheelDailyJoinTimes }, n => Assert.Equal(0, n));
            // The wheel chance goes from 0 to 1, and watchAdCount keeps its 4 because it is not
            // among the counts cleared.
            Assert.Equal((1, 4), (info.wheelDailyChance, info.watchAdCount));
            // 30 is the top of the range, and a refresh there leaves the day at 30.
            info.day = 30;
            info.OnDayRefresh();
            Assert.Equal(30, info.day);
            // GetDay reads a stored day outside 1..30 as the nearest bound: 45 reads as 30 and -2
            // as 1.
            info.day = 45;
            Assert.Equal(30, info.GetDay());
            info.day = -2;
            Assert.Equal(1, info.GetDay());
        }

        /// <summary>
        /// The level passes and the packets got by reward or by merging are reported up to the 10th, then every 5th; the
        /// balance (strPt, hundredths) once it is more than 5 yuan past the last reported value.
        /// </summary>
        [Fact]
        public void CountsAreReportedUpTo10ThenEvery5thAndTheBalanceEvery5Yuan()
        {
            // Each count starts at 8, so eight calls take it through 9..16; only 9 and 10 (up to
            // the 10th) and 15 (the next 5th) are reported, and 11 to 14 and 16 are not.
            var info = new PlayerInfoData { allLevelPassCount = 8, allGetRedByReward = 8, allGetRedByMix = 8, saveCurCash = 7 };
            var log = TableTests.Logged(() =>
            {
                for (int i = 0; i < 8; i++)
                {
                    info.AddAllLevelPassCount();
                    info.AddAllRedByRewardCount();
                    info.AddAllRedByMixCount();
                }
            }).Split('\n');
            foreach (var name in new[] { "level_pass", "reward_red", "mix_red" })
                Assert.Equal(new[] { "9", "10", "15" }, log.Where(l => l.Contains("[Analytics] " + name + " ")).Select(l => l.Split(' ').Last()));

            // The account data is shared process state, so its strPt is saved here and put back in
            // the finally block.
            var account = DataClassHandler<CreditLocalData>.data;
            string pt = account.strPt;
            try
            {
                // strPt is in hundredths: 1200 is 12 yuan, exactly 5 past saveCurCash 7 but not
                // more, so nothing is logged; 1250 is 12.5, 5.5 past, so every_five logs 12 and
                // saveCurCash becomes 12.
                account.strPt = "1200";
                Assert.DoesNotContain("every_five", TableTests.Logged(() => info.AddSaveCashForPush(12)));
                account.strPt = "1250";
                Assert.Contains("[Analytics] every_five 12\n", TableTests.Logged(() => info.AddSaveCashForPush(12)));
                Assert.Equal(12, info.saveCurCash);
            }
            finally
            {
                account.strPt = pt;
            }
        }
    }
}
