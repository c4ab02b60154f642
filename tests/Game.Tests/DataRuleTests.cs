/*
 * Runs the saved-data classes in this process against a fresh temp save: cash and wheel counters,
 * wheel task goals, dirty-tracked saves, cube limits and restarts, and the wheel's cash option.
 * The constructor swaps persistentDataPath before GameDataMgr.Init, so defaults are built with no
 * saved file. Dispose undoes what the tests change on shared singletons, deletes the temp
 * directory, then re-inits on the old path.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The saved data's rules, on a fresh save in a new directory (GameDataMgr as the start loads it); the previous
    /// directory, data and managers come back afterwards.
    /// </summary>
    [Collection("InProcess")]
    public class DataRuleTests : IDisposable
    {
        /// <summary>
        /// Captured before the constructor replaces the path, so Dispose can put it back.
        /// </summary>
        readonly string m_SaveDir = Application.persistentDataPath;

        public DataRuleTests()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory("data-rules-").FullName;
            TSingleton<GameDataMgr>.S.Init();
        }

        public void Dispose()
        {
            TSingleton<CreditServerMgr>.S.withdrawInfos.Clear();
            TSingleton<GameWorldMgr>.S.SetPlayMode(null);
            // Reloads the shipped wheel task table, which WheelTaskGoalFollowsTodaysProgress
            // replaces with its own rows.
            TableLoader.LoadTables(new[] { TDWheelTaskTable.metaData });
            // The temp directory goes before the path is switched back, and Init then reloads the
            // previous data.
            Directory.Delete(Application.persistentDataPath, true);
            Application.persistentDataPath = m_SaveDir;
            TSingleton<GameDataMgr>.S.Init();
            EngineLoop.Reset();
        }

        [Fact]
        public void CashDataCountsUnknownIdsFromZero()
        {
            var cash = TSingleton<GameDataMgr>.S.GetGameData().cashData;
            // A fresh save holds ids 0 to 26.
            Assert.Equal(Enumerable.Range(0, 27), cash.lstCash.Select(c => c.id));
            cash.SaveCashTimes(3);
            cash.SaveCashTimes(3);
            Assert.Equal(2, cash.GetCashTimes(3));
            // An unknown id reads as 0, yet the count of 29 below shows that reading id 40 also
            // adds it.
            Assert.Equal(0, cash.GetCashTimes(40));
            // Cleared first, so the true below can only come from saving the new id 41.
            cash.ClearDataDirty();
            cash.SaveCashTimes(41);
            Assert.True(cash.isDataDirty);
            Assert.Equal(1, cash.GetCashTimes(41));
            cash.ResetDailyData();
            // The reset keeps the entries and only zeroes their times: 27 defaults plus 40 and 41
            // make 29.
            Assert.Equal(29, cash.lstCash.Count);
            Assert.All(cash.lstCash, c => Assert.Equal(0, c.times));
        }

        [Fact]
        public void WheelActDataCountsUnknownTasksFromZero()
        {
            var wheel = TSingleton<GameDataMgr>.S.GetGameData().wheelData;
            Assert.Equal(new[] { 0, 1, 2, 3 }, wheel.lstWheelTask.Select(t => t.id));
            wheel.SaveWheelTaskProgress(2);
            Assert.Equal(1, wheel.GetWheelTaskProgress(2));
            Assert.Equal(0, wheel.GetWheelTaskProgress(9));
            wheel.SaveWheelTaskProgress(8);
            Assert.Equal(1, wheel.GetWheelTaskProgress(8));
            wheel.AddDailyCashTimes();
            wheel.ResetDailyData();
            // 4 defaults plus task 9, which was only read, and task 8, which was saved, make 6.
            Assert.Equal(6, wheel.lstWheelTask.Count);
            Assert.All(wheel.lstWheelTask, t => Assert.Equal(0, t.curProgress));
            Assert.Equal(0, wheel.dailyCashTimes);

            // With a null task list, OnDataLoadFinished restores the four default tasks.
            var old = new WheelActData { lstWheelTask = null };
            old.OnDataLoadFinished();
            Assert.Equal(new[] { 0, 1, 2, 3 }, old.lstWheelTask.Select(t => t.id));
        }

        /// <summary>A task's goal is the one for today's progress, the last once its daily times are used; -1 times: no limit.</summary>
        [Fact]
        public void WheelTaskGoalFollowsTodaysProgress()
        {
            // Task 0 has no goals and 1 use a day, task 1 has no goals and no limit (-1), and task
            // 2 has goals 1, 3 and 5 with 3 uses.
            TDWheelTaskTable.Parse(TableTests.Table("Id\tTaskName\tGoal\tTimes", "0\tfree\t\t1", "1\tad\t\t-1", "2\tclear\t1|3|5\t3"));
            var wheel = TSingleton<GameDataMgr>.S.GetGameData().wheelData;
            TDWheelTask free = TDWheelTaskTable.GetData(0), ad = TDWheelTaskTable.GetData(1), clear = TDWheelTaskTable.GetData(2);
            // With no progress, a task with no goals yields 0 and task 2 yields its first goal, 1.
            Assert.Equal((0, 1), (free.GetTarGoal(), clear.GetTarGoal()));
            wheel.SaveWheelTaskProgress(2);
            Assert.Equal(3, clear.GetTarGoal());
            // GetGoal counts from 1: GetGoal(2) is the second goal, 3, and 4 lies past the three
            // goals, giving -1.
            Assert.Equal((3, -1), (clear.GetGoal(2), clear.GetGoal(4)));
            wheel.SaveWheelTaskProgress(2);
            wheel.SaveWheelTaskProgress(2);
            Assert.True(clear.DailyChanceUseOut());
            // With its 3 uses spent, task 2 stays on the last goal, 5, instead of going past the
            // list.
            Assert.Equal(5, clear.GetTarGoal());
            wheel.SaveWheelTaskProgress(0);
            Assert.True(free.DailyChanceUseOut());
            for (int i = 0; i < 5; i++)
                wheel.SaveWheelTaskProgress(1);
            // Five saves leave the -1 task with chances, since it has no limit.
            Assert.False(ad.DailyChanceUseOut());
        }

        /// <summary>GameDataMgr writes only changed data; ShopData's defaults count as a change.</summary>
        [Fact]
        public void OnlyChangedDataIsSaved()
        {
            var file = Path.Combine(Application.persistentDataPath, "GameData.json");
            TSingleton<GameDataMgr>.S.Save();
            // The first Save clears pending changes, and deleting the file lets the second Save
            // show that it wrote nothing.
            File.Delete(file);
            TSingleton<GameDataMgr>.S.Save();
            Assert.False(File.Exists(file));
            // SetDefaultValue counts as a change even on fresh data, so the third Save writes the
            // file again.
            TSingleton<GameDataMgr>.S.GetGameData().shopData.SetDefaultValue();
            TSingleton<GameDataMgr>.S.Save();
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void CubeModeDataCapsTheHammerAndKeepsOneItemACell()
        {
            var cube = TSingleton<GameDataMgr>.S.GetCubeModeData();
            // A fresh save has 3 hammers: -1 leaves 2, +5 stops at the cap of 3, and -4 stops at
            // 0.
            cube.OnHammerCountRefresh(-1);
            Assert.Equal(2, cube.hammerCount);
            cube.OnHammerCountRefresh(5);
            Assert.Equal(3, cube.hammerCount);
            cube.OnHammerCountRefresh(-4);
            Assert.Equal(0, cube.hammerCount);
            // +5 reaches 8, so the change count is not held to the hammer's cap; -10 stops at 0.
            cube.OnChangeCountRefresh(5);
            Assert.Equal(8, cube.changeCount);
            cube.OnChangeCountRefresh(-10);
            Assert.Equal(0, cube.changeCount);

            cube.AddFilledItem(new GridItemData { colIndex = 1, rowIndex = 2 });
            // The second add for cell (1,2) is ignored, so the list counts cells, not calls.
            cube.AddFilledItem(new GridItemData { colIndex = 1, rowIndex = 2 });
            cube.AddFilledItem(new GridItemData { colIndex = 2, rowIndex = 1 });
            Assert.Equal(2, cube.lastPlayItems.Count);
            // A new object for the same cell removes the stored item, so removal matches by column
            // and row.
            cube.RemoveFilledItem(new GridItemData { colIndex = 1, rowIndex = 2 });
            Assert.Equal(2, cube.lastPlayItems.Single().colIndex);
        }

        /// <summary>What the cube-mode pause panel's restart does: the last play is cleared, and saved so.</summary>
        [Fact]
        public void CubeRestartClearsTheLastPlayAndSavesIt()
        {
            var cube = TSingleton<GameDataMgr>.S.GetCubeModeData();
            cube.AddFilledItem(new GridItemData { colIndex = 1, rowIndex = 2 });
            cube.SetLastScore(40);
            TMonoSingleton<CubeGameProgressMgr>.S.StartPlay(cube);
            TSingleton<GameDataMgr>.S.Save();
            // The first Save wrote score 40 and one cell; the restart must clear both, and the
            // second Save puts that on disk.
            TMonoSingleton<CubeGameProgressMgr>.S.ReStartPlay();
            TSingleton<GameDataMgr>.S.Save();
            var saved = JsonNode.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "GameData.json")))["cubeModeData"];
            Assert.Equal(0, (int)saved["lastScore"]);
            Assert.Empty(saved["lastPlayItems"].AsArray());
        }

        /// <summary>The wheel's cash slice offers the first server option with uses left today; none: null.</summary>
        [Fact]
        public void CashInfoIsTheFirstOptionWithUsesLeft()
        {
            var infos = TSingleton<CreditServerMgr>.S.withdrawInfos;
            var cash = TSingleton<GameDataMgr>.S.GetGameData().cashData;
            // Emptied first so that the null case is tested with no options at all.
            infos.Clear();
            Assert.Null(TSingleton<CashMgr>.S.GetTarCashInfo());
            // Option ids are list positions: withdraw_1 is id 0 with 1 use a day, and withdraw_2
            // is id 1 with 2.
            infos.Add(new CreditWithdrawInfo { missionId = "withdraw_1", amount = 30, times = 1 });
            infos.Add(new CreditWithdrawInfo { missionId = "withdraw_2", amount = 50, times = 2 });
            var first = TSingleton<CashMgr>.S.GetTarCashInfo();
            Assert.Equal((0, "withdraw_1", 30), (first.id, first.missionId, first.cashValue));
            cash.SaveCashTimes(0);
            cash.SaveCashTimes(1);
            // Id 0 is used up, and id 1 still has one of its two uses, so it is offered.
            var second = TSingleton<CashMgr>.S.GetTarCashInfo();
            Assert.Equal((1, "withdraw_2", 50), (second.id, second.missionId, second.cashValue));
            cash.SaveCashTimes(1);
            // A second use of id 1 exhausts both options, so no option is returned.
            Assert.Null(TSingleton<CashMgr>.S.GetTarCashInfo());
        }
    }
}
