using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A panel with a mixed ad view: the ad shows while the panel is open.
    /// </summary>
    public class AdMixViewPanel : AbstractAnimPanel
    {
        [SerializeField] private AdMixViewView m_AdView;
        [SerializeField] private string m_MixViewName = "MixView";

        protected override void OnUIInit()
        {
            m_AdView.BindAdInterface(m_MixViewName);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // The view's distance below its anchor is the ad's y offset.
            m_AdView.ShowAd(0, (int)(m_AdView.GetComponent<RectTransform>().anchoredPosition.y * -1.0f));
        }

        internal override void OnClosing()
        {
            base.OnClosing();
            m_AdView.HideAd();
        }
    }
}
