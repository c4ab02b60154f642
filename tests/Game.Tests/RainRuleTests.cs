using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixberex;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The red-packet rain's stars and its result's multiplier, on the panels' prefabs opened in this process with a fresh
    /// save in a new directory (so the first packet's 8.8 is what the result multiplies); the previous data comes back.
    /// </summary>
    [Collection("InProcess")]
    public class RainRuleTests : IDisposable
    {
        readonly string m_SaveDir = Application.persistentDataPath;

        public RainRuleTests()
        {
            Application.persistentDataPath = Directory.CreateTempSubdirectory("rain-rules-").FullName;
            TSingleton<GameDataMgr>.S.Init();
        }

        public void Dispose()
        {
            Directory.Delete(Application.persistentDataPath, true);
            Application.persistentDataPath = m_SaveDir;
            TSingleton<GameDataMgr>.S.Init();
            EngineLoop.Reset();
        }

        static T Open<T>(params object[] args) where T : AbstractPanel
        {
            var panel = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GamePanels/" + typeof(T).Name)).GetComponent<T>();
            typeof(AbstractPanel).GetMethod("Open", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { 0, args });
            return panel;
        }

        static T Field<T>(object panel, string name)
        {
            return (T)panel.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
        }

        static string Run(float seconds)
        {
            return TableTests.Logged(() =>
            {
                for (int i = 0; i < seconds * 30; i++)
                    EngineLoop.Step(1 / 30f);
            });
        }

        /// <summary>Each catch adds its points; the stars light at 5, 15 and 25 points.</summary>
        [Fact]
        public void TheRainsStarsLightAt5And15And25Points()
        {
            var stars = Field<GameObject[]>(Open<RedPacRainPanel>(), "m_GoStars");
            foreach (var (points, lit) in new[] { (4, 0), (1, 1), (9, 1), (1, 2), (10, 3) })
            {
                TSingleton<EventSystem>.S.Send(EventID.OnRainItemClick, points);
                Assert.Equal(lit, stars.Count(s => s.activeSelf));
            }
        }

        /// <summary>
        /// Closed in its countdown, the rain neither starts nor ends; played out (3 s of countdown, 15 s of rain), it
        /// ends with no packet in the scene and none still falling.
        /// </summary>
        [Fact]
        public void TheRainStopsWhenClosedAndLeavesNothingFallingWhenItEnds()
        {
            var closed = Open<RedPacRainPanel>();
            Field<Button>(closed, "m_BtnStart").onClick.Invoke();
            Run(1);
            Field<Button>(closed, "m_BtnClose").onClick.Invoke();
            Run(10);
            Assert.Empty(Field<List<RedPackItem>>(closed, "m_LstRedpackInScene"));

            var panel = Open<RedPacRainPanel>();
            var items = Field<List<RedPackItem>>(panel, "m_LstRedpackInScene");
            Field<Button>(panel, "m_BtnStart").onClick.Invoke();
            Run(18);
            var falling = items.Select(i => i.transform).ToArray();
            Run(2);
            Assert.Empty(items);
            var positions = falling.Select(t => t.localPosition).ToArray();
            Run(1);
            Assert.Equal(positions, falling.Select(t => t.localPosition));
        }

        /// <summary>The result shows a star past 5, 15 and 25 points, and pays x0.5, x1, x1.5 or x2 of the packet.</summary>
        [Theory]
        [InlineData(5, 0, "0.5", 440)]
        [InlineData(15, 1, "1", 880)]
        [InlineData(25, 2, "1.5", 1320)]
        [InlineData(26, 3, "2", 1760)]
        public void TheResultsStarsAndMultiplierFollowTheScore(int score, int stars, string multiplier, int points)
        {
            var panel = Open<RedRainOverPanel>(score);
            Run(1.5f);
            Assert.Equal(stars, Field<List<Transform>>(panel, "m_LstStars").Count(s => s.localPosition != new Vector3(-810, 464, 0)));
            Assert.Equal(stars > 0, Field<Transform>(panel, "m_RedPac").gameObject.activeSelf);
            Field<Button>(panel, "m_OpenBtn").onClick.Invoke();
            var log = Run(1.1f);
            Assert.Contains("[Analytics] Red_Rain " + multiplier + "\n", log);
            Assert.Contains("[Analytics] Red_Rain_Get " + points + "\n", log);
        }
    }
}
