/*
 * Logout screen: each open places a mask under it, the agreement button opens the URL from
 * CreditHttpConfig.logoutAgreement outside the game, and Close shuts the screen together with its
 * mask.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Logout screen: a link to the logout agreement and a way back.
    /// </summary>
    public class CreditLogoutPanel : AbstractPanel
    {
        [SerializeField] private Button m_BtnAgreement;
        [SerializeField] private Button m_BtnClose;

        protected override void OnUIInit()
        {
            m_BtnAgreement.onClick.AddListener(OnClickAgreement);
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel((int) EngineUI.MaskPanel);
        }

        private void OnClickAgreement()
        {
            Application.OpenURL(CreditHttpConfig.logoutAgreement);
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }
    }
}
