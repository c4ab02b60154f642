using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A panel that leaves with a short close: HideSelfWithAnim shrinks it for HIDE_TIME seconds
    /// of real time, then OnPanelHideComplete closes it.
    /// </summary>
    public class AbstractAnimPanel : AbstractPanel
    {
        private const float HIDE_TIME = 0.2f;
        private int m_HideTimer = -1;

        protected void HideSelfWithAnim()
        {
            if (m_HideTimer > 0)
            {
                return;
            }
            m_HideTimer = TMonoSingleton<Timer>.S.Post2Really(i =>
            {
                m_HideTimer = -1;
                transform.localScale = Vector3.one;
                OnPanelHideComplete();
            }, HIDE_TIME);
            transform.localScale = Vector3.one * 0.5f;
        }

        protected virtual void OnPanelHideComplete()
        {
            CloseSelfPanel();
        }

        internal override void OnClosing()
        {
            if (m_HideTimer > 0)
            {
                TMonoSingleton<Timer>.S.Cancel(m_HideTimer);
                m_HideTimer = -1;
                transform.localScale = Vector3.one;
            }
        }
    }
}
