using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// CreditDrawMgr and CreditJackpotMgr on tables of the test's own, with fresh managers, saved data in a new
    /// directory and a seeded random; the shipped tables and the previous data come back afterwards.
    /// </summary>
    [Collection("InProcess")]
    public class CreditDrawTests : IDisposable
    {
        readonly string m_SaveDir = Application.persistentDataPath;
        readonly CreditRCCoinDampHandler m_Damping = TSingleton<CreditRemoteConfMgr>.S.coinDampingHandler;

        public CreditDrawTests()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory("credit-draw-").FullName;
            TSingleton<CreditRemoteConfMgr>.S.coinDampingHandler = new CreditRCCoinDampHandler();
            UnityEngine.Random.InitState(7);
            Renew();
        }

        public void Dispose()
        {
            Application.persistentDataPath = m_SaveDir;
            TSingleton<CreditRemoteConfMgr>.S.coinDampingHandler = m_Damping;
            TDCreditDrawRuleTable.Parse(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources/Table/creditDrawRule.txt")));
            TDCreditJackpotItemTable.Parse(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources/Table/creditJackpotItem.txt")));
            Renew();
            EngineLoop.Reset();
        }

        static void Renew()
        {
            DataClassHandler<CreditLocalData>.Load();
            DataClassHandler<CreditJackpotData>.Load();
            typeof(TSingleton<CreditDrawMgr>).GetField("s_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(TSingleton<CreditJackpotMgr>).GetField("s_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }

        /// <summary>Draw rules, each "Id Amount Weight LimitCount".</summary>
        static void Rules(params string[] rows)
        {
            TDCreditDrawRuleTable.Parse(Encoding.UTF8.GetBytes("Id\tAmount\tWeight\tLimitCount\n" + string.Join("\n", rows).Replace(' ', '\t')));
        }

        /// <summary>Jackpot prizes, each "Id Type Weight MaxCount ShotTime".</summary>
        static void Prizes(params string[] rows)
        {
            TDCreditJackpotItemTable.Parse(Encoding.UTF8.GetBytes("Id\tType\tWeight\tMaxCount\tShotTime\n" + string.Join("\n", rows).Replace(' ', '\t')));
        }

        static CreditDrawData Draws
        {
            get { return DataClassHandler<CreditLocalData>.data.drawData; }
        }

        [Fact]
        public void TheDrawFallsOnTheRuleHoldingTheRollAndRecordsIt()
        {
            Rules("0 10 0 0", "1 20 5 0", "2 30 0 0");
            Assert.Equal(1, TSingleton<CreditDrawMgr>.S.GetRandomTarId());
            Assert.Equal(1, Draws.GetRecord(1).count);
        }

        /// <summary>A rule at its limit is not drawn again; once every rule is, the draw falls back to the first.</summary>
        [Fact]
        public void ARuleAtItsLimitIsNotDrawnAgain()
        {
            Rules("0 10 1 1", "1 20 1 20");
            Draws.AddDrawRecord(0);
            Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(1, TSingleton<CreditDrawMgr>.S.GetRandomTarId()));
            Assert.Equal(0, TSingleton<CreditDrawMgr>.S.GetRandomTarId());
        }

        [Theory]
        [InlineData(1, 1)]
        [InlineData(9, 0)]
        public void OnlyARuleOfTheTableIsRewarded(int id, int rewards)
        {
            Rules("0 10 1 0", "1 20 1 0");
            int completes = 0;
            OnEvent onComplete = (key, args) => completes++;
            TSingleton<EventSystem>.S.Register(CreditEventID.OnDrawComplete, onComplete);
            TSingleton<CreditDrawMgr>.S.GetDrawReward(id);
            TSingleton<EventSystem>.S.UnRegister(CreditEventID.OnDrawComplete, onComplete);
            Assert.Equal(rewards, completes);
            Assert.Equal(rewards, Draws.dailyCount);
        }

        /// <summary>Level 0 breaks for 25..49; levels past the table's end use its last basis, 10 (5..9).</summary>
        [Theory]
        [InlineData(0, 50)]
        [InlineData(9, 10)]
        public void TheBreakRewardIsHalfToAllOfTheLevelsBasis(int level, int basis)
        {
            TSingleton<CreditRemoteConfMgr>.S.coinDampingHandler.coinDampingLvl = level;
            var rewards = Enumerable.Range(0, 100).Select(i => TSingleton<CreditDrawMgr>.S.GetBreakReward()).ToArray();
            Assert.Equal(basis / 2, rewards.Min());
            Assert.Equal(basis - 1, rewards.Max());
        }

        /// <summary>The phone prize is the only weighted one; once capped the pool is empty and the coin row's id comes back.</summary>
        [Fact]
        public void ACappedPrizeLeavesTheDrawAndAnEmptyPoolGivesTheCoinRowsId()
        {
            Prizes("3 Phone 1 1 0", "6 Coin 0 0 0");
            Assert.Equal(3, TSingleton<CreditJackpotMgr>.S.GetRandomDrawId());
            DataClassHandler<CreditJackpotData>.data.GetDrawItemData()[3].count = 1;
            Assert.Equal(6, TSingleton<CreditJackpotMgr>.S.GetRandomDrawId());
        }

        [Theory]
        [InlineData(4, 3)]
        [InlineData(3, 1)]
        public void APrizeIsForcedOnItsShotTime(int drawn, int id)
        {
            Prizes("1 Coin 60 0 0", "3 Phone 0 3 5");
            DataClassHandler<CreditJackpotData>.data.m_CurrentDrawnCount = drawn;
            Assert.Equal(id, TSingleton<CreditJackpotMgr>.S.GetRandomDrawId());
        }
    }
}
