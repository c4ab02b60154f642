/*
 * Message box: each open puts a MaskPanel under it through OpenDependPanel and shows the first
 * argument as text. OK closes the box, and the mask closes with it if it has no other owner.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// A message box: shows args[0] until OK is clicked.
    /// </summary>
    public class CreditCommonPopPanel : AbstractPanel
    {
        [SerializeField] private Text m_TxtMsg;
        [SerializeField] private Button m_BtnOK;

        protected override void OnUIInit()
        {
            m_BtnOK.onClick.AddListener(OnClickOK);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel((int) EngineUI.MaskPanel);
            // With no arguments the message is empty.
            m_TxtMsg.text = args != null && args.Length > 0 ? args[0].ToString() : "";
        }

        private void OnClickOK()
        {
            CloseSelfPanel();
        }
    }
}
