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
        /// board) and deals a board; a later play reopens the same board.
        /// </summary>
        public void PlayClassicMode()
        {
            m_CurrentMode = GamePlayMode.ClassicMode;
            var mgr = Object.FindObjectOfType<ClassicModeMgr>();
            if (mgr == null)
            {
                mgr = Object.Instantiate(Resources.Load<GameObject>(CLASSIC_MODE_PATH)).GetComponent<ClassicModeMgr>();
                mgr.itemPrefabList.ForEach(item => item.SetActive(false));
                mgr.itemPrefabListNew.ForEach(item => item.SetActive(false));
                mgr.Init();
            }
            else
            {
                SetPlayMode(mgr);
                mgr.StartPlay();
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
            m_CurrentMode = GamePlayMode.None;
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.MainGamePanel);
        }
    }
}
