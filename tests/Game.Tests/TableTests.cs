using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Ixberex;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    /// <summary>The tables' parse, on the shipped files and on files of the test's own; the shipped ones come back afterwards.</summary>
    [Collection("InProcess")]
    public class TableTests : IDisposable
    {
        /// <summary>Every table class of the game: the type and its TDTableMetaData.</summary>
        static readonly (Type type, TDTableMetaData meta)[] s_Tables = typeof(TDRewardTable).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(TDTableMetaData))
                .Select(f => (t, (TDTableMetaData)f.GetValue(null)))).ToArray();

        public void Dispose()
        {
            TableLoader.LoadTables(s_Tables.Select(t => t.meta).ToArray());
        }

        /// <summary>A table file: the lines joined.</summary>
        internal static byte[] Table(params string[] lines)
        {
            return Encoding.UTF8.GetBytes(string.Join("\n", lines));
        }

        /// <summary>Runs action and returns what it logged.</summary>
        internal static string Logged(Action action)
        {
            var console = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        [Fact]
        public void EveryShippedTableLoadsWithRows()
        {
            Assert.True(s_Tables.Length >= 20);
            var log = Logged(() =>
            {
                TableLoader.LoadTables(s_Tables.Select(t => t.meta).ToArray());
                TMonoSingleton<CreditMgr>.S.OnTableLoaded();
            });
            Assert.DoesNotContain("[Error]", log);
            foreach (var (type, meta) in s_Tables)
            {
                var rows = type.GetField("m_DataCache", BindingFlags.Static | BindingFlags.NonPublic) ?? type.GetField("m_Values", BindingFlags.Static | BindingFlags.NonPublic);
                Assert.True(((ICollection)rows.GetValue(null)).Count > 0, meta.tableName + " has no rows");
            }
        }

        /// <summary>Columns are found by their names in any order; unknown ones are skipped, a missing one reads 0; a repeated day is logged and left out.</summary>
        [Fact]
        public void RewardRowsAreReadByColumnNameAndARepeatedDayIsLeftOut()
        {
            var log = Logged(() => TDRewardTable.Parse(Table("RandomRedpackProbability\tDay\tNote\tDailyRewardMax",
                "0.5\t1\tx\t5", "\t2\t\t3", "", "0.9\t2\t\t9", "0.1\t3\t\t2")));
            Assert.Contains("[Error] Invaild,  TDRewardTable Id already exists 2", log);
            Assert.Equal(new[] { 1, 2, 3 }, TDRewardTable.dataList.Select(r => r.day));
            Assert.Equal(3, TDRewardTable.count);
            var first = TDRewardTable.GetData(1);
            Assert.Equal((5f, 0.5f, 0f, 0), (first.dailyRewardMax, first.randomRedpackProbability, first.singleRewardMin, first.levelRedpackInterval));
            Assert.Equal((3f, 0f), (TDRewardTable.GetData(2).dailyRewardMax, TDRewardTable.GetData(2).randomRedpackProbability));
        }

        /// <summary>Limits 5, 3, 2: the first row whose running total reaches the value; beyond the sum 10.</summary>
        [Fact]
        public void RewardDayIsWhereTheLimitsAddUpToTheBalance()
        {
            TDRewardTable.Parse(Table("Day\tDailyRewardMax", "1\t5", "2\t3", "3\t2"));
            Assert.Equal(new[] { 1, 1, 2, 3, 10 }, new[] { 0f, 5f, 7f, 10f, 10.5f }.Select(TDRewardTable.GetIdByBonusValue));
        }

        /// <summary>The slices are picked by weight (10 to 5 here); a slice of weight 0 never is.</summary>
        [Fact]
        public void WheelPicksSlicesByWeight()
        {
            TDWheelTable.Parse(Table("Id\tWeight", "1\t0", "2\t10", "3\t0", "4\t5"));
            UnityEngine.Random.InitState(3);
            var picks = Enumerable.Range(0, 300).Select(i => TSingleton<WheelMgr>.S.GetTarRewards()).ToList();
            Assert.Equal(new[] { 1, 3 }, picks.Distinct().OrderBy(i => i));
            Assert.InRange(picks.Count(i => i == 1), 170, 230);
        }
    }
}
