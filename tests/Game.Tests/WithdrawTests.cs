/*
 * Exercises withdrawal against the server through a player session, the wait screen's spinner
 * through a manually stepped engine loop, and a request to a port with no listener through the
 * event system. The last two tests drive EngineLoop by hand and reset it. The timeout test swaps a
 * private base URL on the CreditServerMgr singleton and puts it back afterwards.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Ixberex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so the shared singletons and engine
    /// loop are not touched by two tests at once.
    /// </summary>
    [Collection("InProcess")]
    public class WithdrawTests
    {
        /// <summary>The first click binds WeChat (the player has none); the second asks the server, which refuses 0.30 of 0.00.</summary>
        [Fact]
        public void TooFewPointsShowsTheServersMessage()
        {
            using var game = new PlayerSession();
            var shown = game.Do("click CreditTopEntryPanel.m_BtnEnter", "click CreditMainPanel.m_BtnWithdraw",
                "click CreditWithdrawPanel.m_BtnTiers[0]", "wait 2", "click CreditWithdrawPanel.m_BtnTiers[0]", "wait 2", "show");
            Assert.Equal("余额不足", PlayerSession.Text(shown, "m_TxtMsg"));
            Assert.DoesNotContain("[CreditServerConnectPanel]", shown);
            Assert.Equal("￥0.00", PlayerSession.Text(shown, "m_TxtPt"));
        }

        /// <summary>The wait screen's spinner turns while it waits and stops when the screen closes.</summary>
        [Fact]
        public void TheWaitScreensSpinnerStopsWhenItCloses()
        {
            var panel = Object.Instantiate(Resources.Load<GameObject>("CreditPanels_Common/CreditServerConnectPanel/CreditServerConnectPanel")).GetComponent<CreditServerConnectPanel>();
            // Open and m_ImgLoading are non-public, so reflection calls Open with 0 and no
            // arguments and reads the spinner's image.
            typeof(AbstractPanel).GetMethod("Open", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { 0, new object[0] });
            var spinner = ((Component)typeof(CreditServerConnectPanel).GetField("m_ImgLoading", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel)).transform;
            var angle = spinner.eulerAngles;
            EngineLoop.Step(0.5f);
            Assert.NotEqual(angle, spinner.eulerAngles);
            panel.CloseSelfPanel();
            angle = spinner.eulerAngles;
            EngineLoop.Step(0.5f);
            Assert.Equal(angle, spinner.eulerAngles);
            // Leaves the loop clean for the next test that steps it.
            EngineLoop.Reset();
        }

        [Fact]
        public void NoAnswerReportsTheTimeout()
        {
            // Binding port 0 makes the system pick a free port. Stopping the listener leaves that
            // port with nothing listening, so the request can get no answer.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            var baseUrl = typeof(CreditServerMgr).GetField("m_BaseUrl", BindingFlags.Instance | BindingFlags.NonPublic);
            var server = TSingleton<CreditServerMgr>.S;
            var before = baseUrl.GetValue(server);
            string error = null;
            OnEvent onError = (key, args) => error = (string)args[0];
            EngineLoop.Reset();
            baseUrl.SetValue(server, "http://127.0.0.1:" + port);
            TSingleton<EventSystem>.S.Register(CreditEventID.OnCreditWithdrawError, onError);
            try
            {
                server.WithdrawRequest_WXPay("withdraw_1", "Game", "test");
                // Each check advances the loop by 0.1 s. After 20000 ms without an error,
                // SpinUntil gives up and the assert below fails on null.
                SpinWait.SpinUntil(() =>
                {
                    EngineLoop.Step(0.1f);
                    return error != null;
                }, 20000);
            }
            finally
            {
                // Runs even on failure, so later tests keep the real base URL and no stale
                // handler.
                TSingleton<EventSystem>.S.UnRegister(CreditEventID.OnCreditWithdrawError, onError);
                baseUrl.SetValue(server, before);
            }
            Assert.Equal("网络请求超时，请重试", error);
        }
    }
}
