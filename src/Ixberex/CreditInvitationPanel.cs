/*
 * Invite screen: each open places a mask under it and writes the code saved in CreditLocalData
 * into the label. Share hands over to CreditMgr.DoShare, and Close shuts the screen together with
 * its mask.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Invite screen: the player's invite code and a share button.
    /// </summary>
    public class CreditInvitationPanel : AbstractPanel
    {
        [SerializeField] private Text m_TxtInviteCode;
        [SerializeField] private Button m_BtnShare;
        [SerializeField] private Button m_BtnClose;

        protected override void OnUIInit()
        {
            m_BtnShare.onClick.AddListener(OnClickShare);
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel((int) EngineUI.MaskPanel);
            // The code is read again on every open, so a value saved since the last open shows.
            m_TxtInviteCode.text = string.Format("邀请码:{0}", DataClassHandler<CreditLocalData>.data.inviteCode);
        }

        private void OnClickShare()
        {
            TMonoSingleton<CreditMgr>.S.DoShare();
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }
    }
}
