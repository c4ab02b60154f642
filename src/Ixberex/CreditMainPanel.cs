/*
 * Credit hub: on every open it listens for balance and red-point events (AbstractPanel drops both
 * at close), draws the current balance and sets the task red point from CreditTaskMgr. Each button
 * plays the click sound and opens its own credit panel on top. Sign also sends a CheckSign task
 * trigger after opening.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// The credit hub opened from the entry button: balance, and the credit panels nothing else opens.
    /// </summary>
    public class CreditMainPanel : AbstractPanel
    {
        [SerializeField] private Text m_TxtPt;
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private Button m_BtnSign;
        [SerializeField] private Button m_BtnTask;
        [SerializeField] private GameObject m_GoTaskRedPoint;
        [SerializeField] private Button m_BtnRank;
        [SerializeField] private Button m_BtnPopPrize;
        [SerializeField] private Button m_BtnRecord;
        [SerializeField] private Button m_BtnAddress;
        [SerializeField] private Button m_BtnWithdraw;

        protected override void OnUIInit()
        {
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_BtnSign.onClick.AddListener(OnClickSign);
            // Every panel button goes through Open, so the click sound plays before the panel
            // opens.
            m_BtnTask.onClick.AddListener(() => Open(CreditUI.CreditTaskPanel));
            m_BtnRank.onClick.AddListener(() => Open(CreditUI.CreditRankPanel));
            m_BtnPopPrize.onClick.AddListener(() => Open(CreditUI.CreditPopPrizePanel));
            m_BtnRecord.onClick.AddListener(() => Open(CreditUI.CreditPopRecordPanel));
            m_BtnAddress.onClick.AddListener(() => Open(CreditUI.CreditPrizeAddressPanel));
            m_BtnWithdraw.onClick.AddListener(() => Open(CreditUI.CreditWithdrawPanel));
        }

        protected override void OnPanelOpen(params object[] args)
        {
            RegisterEvent(CreditEventID.OnCreditPtUpdate, OnPtUpdate);
            RegisterEvent(CreditEventID.OnCreditTaskRedPoint, OnTaskRedPoint);
            // Called directly with key 0 so the balance shows at once, without waiting for an
            // update event.
            OnPtUpdate(0);
            m_GoTaskRedPoint.SetActive(TSingleton<CreditTaskMgr>.S.HasTaskToGet());
        }

        private void OnPtUpdate(int key, params object[] args)
        {
            // strPt holds hundredths: "12345" becomes 123.45 and shows as "￥123.45".
            m_TxtPt.text = string.Format("￥{0:N2}", float.Parse(DataClassHandler<CreditLocalData>.data.strPt) / 100f);
        }

        private void OnTaskRedPoint(int key, params object[] args)
        {
            // The red-point event must carry a bool as its first argument; it shows or hides the
            // dot.
            m_GoTaskRedPoint.SetActive((bool) args[0]);
        }

        private void Open(CreditUI panel)
        {
            TMonoSingleton<AudioMgr>.S.PlaySoundShoot();
            // Panels open through OpenTopPanel, not OpenDependPanel, so they do not close when the
            // hub closes.
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(panel);
        }

        /// <summary>
        /// The sign panel learns today's state from the check that follows its opening.
        /// </summary>
        private void OnClickSign()
        {
            Open(CreditUI.CreditSignPanel);
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditTaskTrigger, CreditTaskType.CheckSign);
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }
    }
}
