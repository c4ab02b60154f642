using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Runs a cube-mode play on the saved CubeModeData: a play resumes from its last score and
    /// filled cells until ReStartPlay clears them. Going home ends it and releases the cube assets.
    /// </summary>
    public class CubeGameProgressMgr : TMonoSingleton<CubeGameProgressMgr>, IPlayModeMgr
    {
        private CubeModeData m_Data;

        public void StartPlay(CubeModeData data)
        {
            m_Data = data;
            TSingleton<GameWorldMgr>.S.SetPlayMode(this);
            Log.i(string.Format("cube mode start: level {0}, score {1}, {2} filled cells", m_Data.level, m_Data.lastScore, m_Data.lastPlayItems.Count));
        }

        public void ReStartPlay()
        {
            m_Data.ClearLastPlayData();
            StartPlay(m_Data);
        }

        public void EndPlay()
        {
            TMonoSingleton<CubeGameAssetLoaderMgr>.S.UnLoad();
        }
    }
}
