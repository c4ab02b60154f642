/*
 * Displays a prize amount as currency, opens the framework's mask panel as a dependent panel, and
 * broadcasts a close event so listeners can continue after the prize is seen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Shows a prize just got (args[0]: amount in hundredths); closing it sends OnCreditGetPropClosed.
    /// </summary>
    public class GetPropertyPanel : AbstractPanel
    {
        [SerializeField] private Text m_TxtAmount;
        [SerializeField] private Button m_BtnClose;

        protected override void OnUIInit()
        {
            // The close button is wired once, at UI init, not on every open.
            m_BtnClose.onClick.AddListener(OnClickClose);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel((int) EngineUI.MaskPanel);
            // args[0] must be a boxed int, since another boxed type fails the unboxing cast; 1250
            // gives "+12.50元".
            m_TxtAmount.text = string.Format("+{0:N2}元", (int) args[0] / 100f);
        }

        protected override void OnClose()
        {
            base.OnClose();
            // The base close logic runs first, and only then is the event sent.
            TSingleton<EventSystem>.S.Send(CreditEventID.OnCreditGetPropClosed);
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }
    }
}
