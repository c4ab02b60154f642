/*
 * Init must run before any getter, since they all read m_Data. It loads both the credit data and
 * the game data, treats a null playerInfoData as a first run, and then runs each part's Init. Save
 * writes only when a part reported a change.
 */
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Loads the saved data at start (defaults on the first run) and saves it when it changed.
    /// </summary>
    public class GameDataMgr : TSingleton<GameDataMgr>
    {
        private GameData m_Data;

        public void Init()
        {
            DataClassHandler<CreditLocalData>.Load();
            GameDataHandler.Load();
            m_Data = GameDataHandler.data;
            // A null playerInfoData is taken to mean there is no earlier save.
            if (m_Data.playerInfoData == null)
            {
                m_Data.InitWithEmptyData();
            }
            else
            {
                m_Data.OnDataLoadFinished();
            }
            // These Inits run on both paths, after the defaults or the loaded values are in place.
            m_Data.classicModeData.Init();
            m_Data.shopData.Init();
            m_Data.playerInfoData.Init();
        }

        public void Save()
        {
            if (GameDataHandler.s_DataDirtyRecorder.isDataDirty)
            {
                GameDataHandler.Save(false);
                // Cleared after the write, so the next Save writes only after a new change.
                GameDataHandler.s_DataDirtyRecorder.ClearDataDirty();
            }
        }

        public GameData GetGameData()
        {
            return m_Data;
        }

        public PlayerInfoData GetPlayerInfoData()
        {
            return m_Data.playerInfoData;
        }

        public ClassicModeData GetClassicModeData()
        {
            return m_Data.classicModeData;
        }

        public CubeModeData GetCubeModeData()
        {
            return m_Data.cubeModeData;
        }

        public MainTaskData GetMainTaskData()
        {
            return m_Data.mainTaskData;
        }
    }
}
