/*
 * Daily sign-in panel. On open, it clears the task red point, resets the pending sign id and
 * initializes the sign container. A sign-checked event enables or disables the sign button and
 * records which sign id can be claimed. Clicking sign submits the sign mission once for that id
 * and then clears it.
 */
using DG.Tweening;
using TableConfig;
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    public class CreditSignPanel : AbstractAnimPanel
    {
        [SerializeField] private Text m_TxtTitle;
        [SerializeField] private Button m_BtnClose;
        [SerializeField] private Button m_BtnSign;
        [SerializeField] private CreditSignContainer m_SignContainer;
        /// <summary>
        /// Pending sign id from the last check event; -1 means there is nothing to claim.
        /// </summary>
        private int m_SignId = -1;
        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_BtnClose.onClick.AddListener(OnClickClose);
            m_BtnSign.onClick.AddListener(OnClickSign);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel((int) EngineUI.MaskPanel);
            m_SignId = -1;
            // Sends false to turn off the credit task red point when this panel is shown.
            TSingleton<EventSystem>.S.Send((int)CreditEventID.OnCreditTaskRedPoint,false);
            this.RegisterEvent((int)CreditEventID.OnCreditSignChecked, UpdateButton);
            m_SignContainer.InitItems(this);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }

        private void OnClickSign()
        {
            // Resetting to -1 afterwards makes repeated clicks do nothing until a new check event
            // sets an id.
            if (m_SignId >= 0)
            {
                // The mission key comes from the stored signId plus one, while the analytics event
                // uses m_SignId plus one.
                TSingleton<CreditServerMgr>.S.MissionSubmit(CreditDefine.MISSION_SIGN + (DataClassHandler<CreditLocalData>.data.signData.signId + 1), 0, 0, 1, false);
                TMonoSingleton<DataAnalysisMgr>.S.SatoriEvt_CheckIn((m_SignId+1).ToString());
                m_SignId = -1;
            }
        }

        private void UpdateButton(int key, params object[] args)
        {
            if (args != null && args.Length > 0)
            {
                // args[0] is the button's interactable state and args[1] is the sign id, parsed
                // from its string form.
                m_BtnSign.interactable = (bool)args[0];
                m_SignId = int.Parse(args[1].ToString());
            }
        }
    }
}
