using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Loads one addressable prefab; here the addressables are Resources under "Addressables/",
    /// handed over on a later frame as an asynchronous load would be.
    /// </summary>
    public class AssetAddressableLoader
    {
        private GameObject m_Asset;

        public void LoadAssetAsync(string key, Action<GameObject> callback)
        {
            m_Asset = Resources.Load<GameObject>("Addressables/" + key);
            if (callback != null)
            {
                TMonoSingleton<Timer>.S.Post2Really(count => callback(m_Asset), 0f);
            }
        }

        public void Release()
        {
            m_Asset = null;
        }
    }
}
