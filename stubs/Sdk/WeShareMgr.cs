// Stand-in for the share SDK's WeShareMgr (WeChat login): a login succeeds at once with a fresh code.
using System;

namespace Ixberex
{
    public class WeShareMgr : TSingleton<WeShareMgr>
    {
        public static event Action<string> OnLoginSuccess;
        public static event Action<string> OnLoginCancle;
        public static event Action<string> OnLoginFailed;

        private bool m_IsInit;

        public void Init()
        {
            m_IsInit = true;
        }

        /// <summary>
        /// Raises OnLoginSuccess with a code like "wxcode-638000000000000000".
        /// </summary>
        public void Login(LoginType type)
        {
            if (!m_IsInit)
            {
                if (OnLoginFailed != null)
                {
                    OnLoginFailed("not initialised");
                }
                return;
            }
            string code = "wxcode-" + DateTime.Now.Ticks;
            Log.i("[Login] {0} {1}", type, code);
            if (OnLoginSuccess != null)
            {
                OnLoginSuccess(code);
            }
        }
    }
}
