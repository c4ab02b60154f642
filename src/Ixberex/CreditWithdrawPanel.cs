/*
 * Fills the balance and the tier buttons from TDCreditWithdrawTable, and redraws them each time
 * OnCreditPtUpdate fires while the panel is open. Listeners are wired once in OnUIInit. A click
 * with no WeChat id starts a WeChat login instead of a request.
 */
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Withdraw screen (also the game's WithdrawPanel and GiftBoard): the balance and one button per
    /// creditWithdraw tier; a click requests that tier and waits in CreditServerConnectPanel.
    /// </summary>
    public class CreditWithdrawPanel : AbstractPanel
    {
        [SerializeField] private Text m_TxtPt;
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private Button[] m_BtnTiers;
        [SerializeField] private Text[] m_TxtTiers;

        protected override void OnUIInit()
        {
            m_BtnClose.onClick.AddListener(OnClickClose);
            for (int i = 0; i < m_BtnTiers.Length; i++)
            {
                // Copy i so each lambda keeps its own tier; a captured i would be
                // m_BtnTiers.Length for every button once the loop ends.
                int index = i;
                m_BtnTiers[i].onClick.AddListener(() => OnClickTier(index));
            }
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel((int) EngineUI.MaskPanel);
            RegisterEvent(CreditEventID.OnCreditPtUpdate, UpdateView);
            // Draws at once rather than waiting for the first points update; 0 only fills the
            // handler's key argument.
            UpdateView(0);
        }

        private void UpdateView(int key, params object[] args)
        {
            // strPt holds hundredths as text and must parse as a number, e.g. "1234" shows ￥12.34.
            m_TxtPt.text = string.Format("￥{0:N2}", float.Parse(DataClassHandler<CreditLocalData>.data.strPt) / 100f);
            for (int i = 0; i < m_BtnTiers.Length; i++)
            {
                // Buttons past the table's row count are hidden; m_TxtTiers needs an entry for
                // each shown button.
                m_BtnTiers[i].gameObject.SetActive(i < TDCreditWithdrawTable.count);
                if (i < TDCreditWithdrawTable.count)
                {
                    m_TxtTiers[i].text = TDCreditWithdrawTable.dataList[i].cash + "元";
                }
            }
        }

        /// <summary>
        /// The server decides by the balance; only a missing WeChat binding is stopped here.
        /// </summary>
        private void OnClickTier(int index)
        {
            var data = DataClassHandler<CreditLocalData>.data;
            if (string.IsNullOrEmpty(data.wechatId))
            {
                TSingleton<FloatMessage>.S.ShowMsg("请先绑定微信！");
                TSingleton<WeShareMgr>.S.Login(LoginType.Wechat);
                return;
            }
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditServerConnectPanel);
            // Tier id 3 becomes mission "withdraw_3". The result comes back only as a withdraw
            // event.
            TSingleton<CreditServerMgr>.S.WithdrawRequest_WXPay("withdraw_" + TDCreditWithdrawTable.dataList[index].id,
                Application.productName, "提现_" + data.userId);
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }
    }
}
