/*
 * Shows a record page on top of the shared mask panel and closes itself when back is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditPopRecordPanel : AbstractPanel
    {
        [SerializeField] private Button m_BtnBack;
        protected override void OnUIInit()
        {
            m_BtnBack.onClick.AddListener(OnClickBack);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Opens the mask panel as a dependency behind this page.
            OpenDependPanel((int) EngineUI.MaskPanel);
        }

        private void OnClickBack()
        {
            CloseSelfPanel();
        }
    }
}
