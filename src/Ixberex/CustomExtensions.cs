using System;
using UnityEngine;

namespace Ixberex
{
    public static class CustomExtensions
    {
        /// <summary>
        /// The channel the SDK build is published on; it names the remote-config channel.
        /// </summary>
        public static string GetSDKChannel()
        {
            return "official";
        }

        /// <summary>
        /// Greater than 0 when the day saved under key is not today (or nothing is saved); today is
        /// then saved, so a second call on the same day gives 0.
        /// </summary>
        public static int CheckIsNewDay(string key)
        {
            string today = DateTime.Now.ToString("yyyyMMdd");
            if (PlayerPrefs.GetString(key, "") == today)
            {
                return 0;
            }
            PlayerPrefs.SetString(key, today);
            return 1;
        }

        /// <summary>
        /// Unix time in seconds, as text.
        /// </summary>
        public static string GetTimeStampUniSec()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        }

        /// <summary>
        /// Shows a rewarded ad; callback(true) runs when it was watched.
        /// </summary>
        public static void PlayAd(string tag, Action<bool> callback, string placement, string adInterface)
        {
            TSingleton<AdHelper>.S.ShowRewardAD(() => callback(true), tag, null, placement);
        }
    }
}
