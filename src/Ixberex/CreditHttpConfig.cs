/*
 * Exposes HTTP, sharing and agreement settings held in a ScriptableObject asset that is loaded
 * from Resources. The S property loads the asset lazily into a static instance. Each static
 * accessor reads one serialized field through S, so whichever accessor is used first triggers the
 * load.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Ixberex
{
    /// <summary>
    /// http请求的配置
    /// </summary>
    [Serializable]
    public class CreditHttpConfig : ScriptableObject
    {
        /// <summary>
        /// This path is written with the Resources/ folder in front, and ResourcesPath2Path strips
        /// that folder before loading.
        /// </summary>
        private const string CREDIT_HTTP_CONFIG_PATH = "Resources/Config/CreditHttpConfig";
        private static CreditHttpConfig s_Instance = null;

        /// <summary>
        /// Values saved in the asset replace these initializers, which only seed newly created
        /// assets.
        /// </summary>
        [SerializeField] private string m_BaseUrl = "http://203.0.113.10:8080";
        [SerializeField] private string m_SignKey = "YOUR_SIGN_KEY";
        [SerializeField] private string m_RemoteConfUrl = "http://203.0.113.20";
        [SerializeField] private string m_RemoteConfAppName = "YOUR_REMOTE_CONF_APP_NAME";
        [SerializeField] private string m_WXAppid;
        [SerializeField] private string m_WXSecret;
        [SerializeField] private string m_UserAgreement;
        [SerializeField] private string m_Privacy;
        [SerializeField] private string m_FAQ;
        [SerializeField] private string m_CooperationAgreement;
        [SerializeField] private string m_LogoutAgreement;
        [SerializeField] private string m_ShareLink;


        static string ResourcesPath2Path(string path)
        {
            // Drops the first 10 characters, exactly "Resources/", so
            // "Resources/Config/CreditHttpConfig" becomes "Config/CreditHttpConfig" as
            // Resources.Load expects. Input shorter than 10 characters throws.
            return path.Substring(10);
        }

        static CreditHttpConfig LoadInstance()
        {
            UnityEngine.Object obj = Resources.Load(ResourcesPath2Path(CREDIT_HTTP_CONFIG_PATH));
            if (obj == null)
            {
                Log.e("Not Find Mail Config File.");
                return null;
            }
            // The as cast yields null when the loaded asset has another type, which leaves the
            // instance unset.
            s_Instance = obj as CreditHttpConfig;

            return s_Instance;
        }

        public static CreditHttpConfig S
        {
            get
            {
                // While the asset is missing, every access retries the load, logs again and
                // returns null.
                if (s_Instance == null)
                {
                    s_Instance = LoadInstance();
                }

                return s_Instance;
            }
        }

        public static string baseUrl => S.m_BaseUrl;
        public static string signKey => S.m_SignKey;
        public static string remoteConfUrl => S.m_RemoteConfUrl;
        public static string remoteConfAppName => S.m_RemoteConfAppName;
        public static string wxAppid => S.m_WXAppid;
        public static string wxSecret => S.m_WXSecret;
        public static string userAgreement => S.m_UserAgreement;
        public static string privacyAgreement => S.m_Privacy;
        public static string FAQ => S.m_FAQ;
        public static string cooperAgreement => S.m_CooperationAgreement;
        public static string logoutAgreement => S.m_LogoutAgreement;
        public static string shareLink => S.m_ShareLink;
    }
}
