/*
 * Shows a spinning loading indicator while a credit withdrawal is in progress. On open, it
 * registers for the withdraw success and error events and starts a 10 s timeout. Success shows a
 * message, error opens a common pop-up with the unescaped error text, and timeout shows a timeout
 * message. In each case the spinner tween and the timer are cleared and the panel closes.
 */
using DG.Tweening;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditServerConnectPanel : AbstractPanel
    {
        [SerializeField] private Image m_ImgLoading;
        /// <summary>
        /// Handle of the pending timeout, or -1 when none is pending.
        /// </summary>
        private int m_TimeoutTimer = -1;

        protected override void OnUIInit()
        {
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel((int) EngineUI.MaskPanel);
            this.RegisterEvent((int) CreditEventID.OnCreditWithdrawProgressed, OnCreditWithdrawProgressed);
            this.RegisterEvent((int) CreditEventID.OnCreditWithdrawError, OnCreditWithdrawError);
            // Adds 10 degrees every 0.2 s forever; the Incremental loop keeps the rotation growing
            // past 360.
            m_ImgLoading.transform.DORotate(Vector3.forward * 10f, 0.2f, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental);
            CleanTimer();
            // Any previous timeout is cancelled first so only one is pending at a time.
            m_TimeoutTimer = TMonoSingleton<Timer>.S.Post2Really((v) => this.OnConnectTimeout(v), 10f);
        }

        protected override void OnClose()
        {
            base.OnClose();
            DOTween.Kill(m_ImgLoading.transform);
        }

        private void OnConnectTimeout(int count)
        {
            TSingleton<FloatMessage>.S.ShowMsg(TDCreditLanguageTable.GetFormat("WithdrawTimeout"));
            CleanTimer();
            CloseSelfPanel();
        }

        private void CleanTimer()
        {
            // Resetting to -1 after cancelling keeps a later call from cancelling the same handle
            // again.
            if (m_TimeoutTimer > 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimeoutTimer);
                m_TimeoutTimer = -1;
            }
        }

        private void OnCreditWithdrawProgressed(int key, params object[] args)
        {
            TSingleton<FloatMessage>.S.ShowMsg(TDCreditLanguageTable.GetFormat("withdraw_succ"));
            DOTween.Kill(m_ImgLoading.transform);
            CleanTimer();
            CloseSelfPanel();
        }

        private void OnCreditWithdrawError(int key, params object[] args)
        {
            // Only an error carrying a message closes the panel; args[0] is URL-unescaped before
            // display.
            if (args != null && args.Length > 0)
            {
                TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditCommonPopPanel,null,string.Format("{0}", System.Uri.UnescapeDataString(args[0].ToString()))); 
                DOTween.Kill(m_ImgLoading.transform);
                CleanTimer();
                CloseSelfPanel();
            }
        }
    }
}
