// Stand-in for the ad SDK's AdMixViewView, a mixed (native) ad shown over a panel: showing and hiding are written to the log.
using UnityEngine;

namespace Ixberex
{
    public class AdMixViewView : MonoBehaviour
    {
        private string m_AdInterface;
        private bool m_IsShowing;

        public void BindAdInterface(string adInterface)
        {
            m_AdInterface = adInterface;
        }

        /// <summary>
        /// Shows the ad at x, y pixels from the top of the screen.
        /// </summary>
        public void ShowAd(int x, int y)
        {
            m_IsShowing = true;
            Log.i("[Ad] mix view {0} at {1},{2}", m_AdInterface, x, y);
        }

        public void HideAd()
        {
            if (m_IsShowing)
            {
                m_IsShowing = false;
                Log.i("[Ad] mix view {0} hidden", m_AdInterface);
            }
        }
    }
}
