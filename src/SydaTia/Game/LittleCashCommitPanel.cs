/*
 * Withdrawal confirmation panel: it shows whether a WeChat account is bound, starts the WeChat
 * login while unbound, and on OK opens a connecting panel and sends a withdrawal request for the
 * mission ID given at open. Abandoning needs a second confirmation before the panel closes itself.
 * The bind label and button refresh on open and again whenever the credit user info fetched event
 * is raised.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class LittleCashCommitPanel : AbstractAnimPanel
    {
        [SerializeField]
        private Text m_TxtBind;

        [SerializeField]
        private Button m_BtnBind;
        [SerializeField]
        private Button m_BtnOK;
        [SerializeField]
        private Button m_BtnAbadon;
        [SerializeField]
        private Transform m_TransSureAgain;
        [SerializeField]
        private Button m_BtnCancel;
        [SerializeField]
        private Button m_BtnAbadonAgain;

        /// <summary>
        /// Set only from the first open argument; opening with no arguments keeps the value from an
        /// earlier open, or null if there never was one.
        /// </summary>
        string m_MissionID ;

        void Awake()
        {
            base.Awake();
        }

        protected override void OnUIInit()
        {
            m_BtnAbadon.onClick.AddListener(OnClickAbadon);
            m_BtnAbadonAgain.onClick.AddListener(OnClickAbadonAgain);
            m_BtnBind.onClick.AddListener(OnClickBind);
            m_BtnCancel.onClick.AddListener(OnClickCancel);
            m_BtnOK.onClick.AddListener(OnClickOK);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            if (args.Length != 0)
            {
                m_MissionID = args[0].ToString();
            }
            // Login finishes elsewhere, so the bind display waits for this event to show the new
            // nickname.
            RegisterEvent(CreditEventID.OnCreditUserInfoFetched, UpdateWechatUI);
            UpdateWechatUI();
            // Hides the second confirmation so each opening starts at the first step.
            ShowAgain(false);
        }

        protected override void OnOpen()
        {
        }

        protected override void OnPanelHideComplete()
        {
        }

        protected override void OnClose()
        {
        }

        void ShowAgain(bool show)
        {
            m_TransSureAgain.gameObject.SetActive(show);
        }

        void OnClickAbadon()
        {
            ShowAgain(true);
        }

        void OnClickAbadonAgain()
        {
            this.CloseSelfPanel();
        }

        void OnClickCancel()
        {
            ShowAgain(false);
        }

        void OnClickOK()
        {
            // Without a bound WeChat ID no request is sent, only a message.
            if (string.IsNullOrEmpty(CreditLocalData.data.wechatId))
            {
                FloatMessage.S.ShowMsg("请先绑定微信！");
                return;
            }

            UIMgr.S.OpenTopPanel<CreditUI>(CreditUI.CreditServerConnectPanel);
            // The remark sent with the request is a fixed prefix followed by the local user ID.
            CreditServerMgr.S.WithdrawRequest_WXPay(m_MissionID,
                Application.productName,
                "转盘活动提现_" + CreditLocalData.data.userId );
        }

        void OnClickBind()
        {
            // Once an account is bound the click does nothing.
            if (string.IsNullOrEmpty(CreditLocalData.data.wechatId))
            {
                Debug.Log("--- wechat click ");
                WeShareMgr.S.Login(LoginType.Wechat);
            }
        }

        /// <summary>
        /// The default parameters let this serve both as the event handler and as a plain call.
        /// </summary>
        void UpdateWechatUI(int key = 0, params object[] param)
        {
            m_TxtBind.text = string.IsNullOrEmpty(CreditLocalData.data.wechatId) ? "未绑定" : CreditLocalData.data.nickname;
            // The bind button is visible only while no WeChat ID is stored.
            m_BtnBind.gameObject.SetActive(string.IsNullOrEmpty(CreditLocalData.data.wechatId));
        }
    }
}
