/*
 * Loads the CubeGridItem and SelectedGridItem addressable assets and runs one callback when both
 * have reported back. m_LoadCount counts the requests started and m_LoadedCount counts the
 * completions, so the callback fires once completions reach the request count.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class CubeGameAssetLoaderMgr : TMonoSingleton<CubeGameAssetLoaderMgr>
    {
        private int m_LoadCount;
        private int m_LoadedCount;
        private System.Action m_LoadCallback;

        public AssetAddressableLoader cubeGridItemLoader;
        public AssetAddressableLoader selectedGridItemLoader; 


        /// <summary>
        /// Set this before StartLoad's loads finish, or completion runs with no callback.
        /// </summary>
        public void SetLoadDoneCallback(System.Action callback)
        {
            m_LoadCallback = callback;
        }
        public void StartLoad()
        {
            cubeGridItemLoader = new AssetAddressableLoader();
            m_LoadCount++;
            cubeGridItemLoader.LoadAssetAsync("CubeGridItem", OnLoadDone);

            selectedGridItemLoader = new AssetAddressableLoader();
            m_LoadCount++;
            selectedGridItemLoader.LoadAssetAsync("SelectedGridItem", OnLoadDone);

        }

        /// <summary>
        /// Releases both loaders, which exist only after StartLoad has run.
        /// </summary>
        public void UnLoad()
        {
            cubeGridItemLoader.Release();
            selectedGridItemLoader.Release();
        }

        private void OnLoadDone(GameObject result)
        {
            m_LoadedCount++;
            if (m_LoadedCount >= m_LoadCount)
            {
                Log.i("asset load finish !!!");

                if (m_LoadCallback != null)
                {
                    m_LoadCallback();
                }
               
            }
        }

  
    }

}
