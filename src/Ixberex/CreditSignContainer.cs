/*
 * Sets the view of each sign item found under this object by its child index. It refreshes them
 * once at init and again on every sign event, which is registered on the owning panel.
 */
using UnityEngine;

namespace Ixberex
{
    public class CreditSignContainer: MonoBehaviour
    {
        private CreditSignItemBase[] m_SignViews;
        private int m_SignId;
        private AbstractPanel m_HoldingPanel;
        public void InitItems(AbstractPanel panel)
        {
            m_HoldingPanel = panel;
            m_SignViews = GetComponentsInChildren<CreditSignItemBase>();
            // Registered on the panel rather than here, so the subscription follows the panel's
            // event registration.
            panel.RegisterEvent((int) CreditEventID.OnCreditDoSign, UpdateItems);
            UpdateItems(0);
        }

        private void UpdateItems(int key, params object[] args)
        {
            for (int i = 0; i < m_SignViews.Length; i++)
            {
                m_SignViews[i].SetView(i);
            }
        }
    }
}
