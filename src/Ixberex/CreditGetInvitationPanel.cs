/*
 * Form for a friend's invite code: each open places a mask under the form, Confirm sends the
 * trimmed code to CreditServerMgr.BindInviteCode, and Close shuts the form together with its mask.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Form for a friend's invite code: the server binds it once and pays the newcomer's bonus.
    /// </summary>
    public class CreditGetInvitationPanel : AbstractPanel
    {
        [SerializeField] private InputField m_InputCode;
        [SerializeField] private Button m_BtnConfirm;
        [SerializeField] private Button m_BtnClose;

        protected override void OnUIInit()
        {
            m_BtnConfirm.onClick.AddListener(OnClickConfirm);
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel((int) EngineUI.MaskPanel);
        }

        private void OnClickConfirm()
        {
            string code = m_InputCode.text.Trim();
            // A blank or all-space code only shows a floating message; nothing is sent to the
            // server.
            if (code.Length == 0)
            {
                TSingleton<FloatMessage>.S.ShowMsg("请输入邀请码");
                return;
            }
            // Confirm leaves the form open.
            TSingleton<CreditServerMgr>.S.BindInviteCode(code);
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }
    }
}
