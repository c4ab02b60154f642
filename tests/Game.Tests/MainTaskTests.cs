using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The main tasks of the shipped table (1: 100 coins pays 50 coins, 2: 400 coins pays 1 diamond, 3: 900 coins, ...)
    /// on a fresh save in a new directory and a fresh MainTaskMgr; the previous data comes back afterwards.
    /// </summary>
    [Collection("InProcess")]
    public class MainTaskTests : IDisposable
    {
        readonly string m_SaveDir = Application.persistentDataPath;

        public MainTaskTests()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory("main-task-").FullName;
            TSingleton<GameDataMgr>.S.Init();
            TableLoader.LoadTables(new[] { TDMainTaskTable.metaData });
            typeof(TSingleton<MainTaskMgr>).GetField("s_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            TSingleton<MainTaskMgr>.S.Init();
        }

        public void Dispose()
        {
            foreach (var task in TSingleton<MainTaskMgr>.S.CurTaskList)
                TSingleton<EventSystem>.S.UnRegister(EventID.OnAddCoinNum, (OnEvent)Delegate.CreateDelegate(typeof(OnEvent), task, "OnCoinChange"));
            typeof(TSingleton<MainTaskMgr>).GetField("s_Instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            Directory.Delete(Application.persistentDataPath, true);
            Application.persistentDataPath = m_SaveDir;
            TSingleton<GameDataMgr>.S.Init();
            EngineLoop.Reset();
        }

        /// <summary>The three first unclaimed tasks are active; a claimed one pays and makes room for the next.</summary>
        [Fact]
        public void CoinsReachingAGoalFinishTheTaskAndItsClaimPays()
        {
            var player = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
            var tasks = TSingleton<MainTaskMgr>.S.CurTaskList;
            Assert.Equal(new[] { 1, 2, 3 }, tasks.Select(t => t.GetId()));
            player.AddCoinNum(99);
            Assert.False(tasks[0].IsFinished());
            player.AddCoinNum(301);
            Assert.Equal(new[] { true, true, false }, tasks.Select(t => t.IsFinished()));
            Assert.Equal(new[] { 1, 2 }, TSingleton<GameDataMgr>.S.GetMainTaskData().finishedTaskList.Select(t => t.taskId));

            TSingleton<MainTaskMgr>.S.ClaimReward(tasks[1]);
            TSingleton<MainTaskMgr>.S.ClaimReward(tasks[0]);
            Assert.Equal((450d, 1), (player.GetCoinNum(), player.GetDiamondNum()));
            Assert.Equal(new[] { 3, 4, 5 }, tasks.Select(t => t.GetId()));
            Assert.All(TSingleton<GameDataMgr>.S.GetMainTaskData().finishedTaskList, t => Assert.True(t.isRewardClaimed));
        }

        /// <summary>No facility is built here, so a facility level task ("3_12": facility 3 at level 12) stands at 0.</summary>
        [Fact]
        public void AFacilityLevelTaskHasNoProgress()
        {
            var checker = new FacilityLevelChecker();
            checker.Init("3_12");
            Assert.Equal(("0", "12", 0f), (checker.GetCurrentValue(), checker.GetTargetValue(), checker.GetProgressPercent()));
        }
    }
}
