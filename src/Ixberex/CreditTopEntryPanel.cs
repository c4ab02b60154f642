/*
 * Entry button that opens the credit main panel as a top panel when clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using SydaTia.Game;

namespace Ixberex
{
    public class CreditTopEntryPanel : AbstractPanel
    {
        [SerializeField] private Button m_BtnEnter;

        protected override void OnUIInit()
        {
            m_BtnEnter.onClick.AddListener(OnClickEnter);
        }

        protected override void OnPanelOpen(params object[] args)
        {
        }

        private void OnClickEnter()
        {
            // Opens the panel through the CreditUI id set, on the top layer.
            TMonoSingleton<UIMgr>.S.OpenTopPanel<CreditUI>(CreditUI.CreditMainPanel);
        }
    }
}
