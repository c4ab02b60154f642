// Stand-in for the ad SDK's AdHelper: a rewarded ad is always ready and is reported watched; an interstitial shows nothing.
using System;

namespace Ixberex
{
    public class AdHelper : TSingleton<AdHelper>
    {
        public bool IsADRewardReady()
        {
            return true;
        }

        /// <summary>
        /// Reports the rewarded ad watched at once: onSuccess runs (onFailed never does).
        /// </summary>
        public void ShowRewardAD(Action onSuccess, string tag, Action onFailed, string placement)
        {
            Log.i("[Ad] rewarded {0} ({1}) watched", tag, placement);
            if (onSuccess != null)
            {
                onSuccess();
            }
        }

        public void ShowInterAD(string adInterface, string placement)
        {
            Log.i("[Ad] interstitial {0} ({1})", adInterface, placement);
        }
    }
}
