using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Starts the play modes from the home screen and ends the current one on the way home.
    /// </summary>
    public class GameWorldMgr : TSingleton<GameWorldMgr>
    {
        private const string CLASSIC_MODE_PATH = "Game/ClassicModeMgr";

        private GamePlayMode m_CurrentMode = GamePlayMode.None;
        private IPlayModeMgr m_PlayModeMgr;
        private ClassicModeMgr m_ClassicModeMgr;

        public GamePlayMode CurrentMode
        {
            get { return m_CurrentMode; }
        }

        public void SetPlayMode(IPlayModeMgr playModeMgr)
        {
            m_PlayModeMgr = playModeMgr;
        }

        /// <summary>
        /// The first play builds the mode from its prefab (the tile templates are kept out of the
        /// board) and deals a board; a later play shows the board again and restarts it.
        /// </summary>
        public void PlayClassicMode()
        {
            m_CurrentMode = GamePlayMode.ClassicMode;
            if (m_ClassicModeMgr == null)
            {
                m_ClassicModeMgr = Object.Instantiate(Resources.Load<GameObject>(CLASSIC_MODE_PATH)).GetComponent<ClassicModeMgr>();
                m_ClassicModeMgr.itemPrefabList.ForEach(item => item.SetActive(false));
                m_ClassicModeMgr.itemPrefabListNew.ForEach(item => item.SetActive(false));
                m_ClassicModeMgr.Init();
            }
            else
            {
                m_ClassicModeMgr.gameObject.SetActive(true);
                SetPlayMode(m_ClassicModeMgr);
                m_ClassicModeMgr.StartPlay();
            }
            TSingleton<GameDataMgr>.S.GetClassicModeData().AddEnterCount();
        }

        public void PlayCubeMode()
        {
            m_CurrentMode = GamePlayMode.CubeMode;
            TMonoSingleton<CubeGameAssetLoaderMgr>.S.SetLoadDoneCallback(() =>
            {
                TMonoSingleton<CubeGameProgressMgr>.S.StartPlay(TSingleton<GameDataMgr>.S.GetCubeModeData());
            });
            TMonoSingleton<CubeGameAssetLoaderMgr>.S.StartLoad();
        }

        public void OnEnterHome()
        {
            if (m_PlayModeMgr != null)
            {
                m_PlayModeMgr.EndPlay();
                m_PlayModeMgr = null;
            }
            // The board is hidden while home; its next play deals a new one.
            if (m_ClassicModeMgr != null)
            {
                m_ClassicModeMgr.gameObject.SetActive(false);
            }
            m_CurrentMode = GamePlayMode.None;
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.MainGamePanel);
        }
    }
}
