/*
 * Holds the seven saved parts and readies them for use. On a first run InitWithEmptyData creates
 * each part and fills in defaults; after a load, OnDataLoadFinished lets the loaded parts finish
 * their own setup. On both paths every part gets the shared dirty recorder, so later changes mark
 * the file for saving.
 */
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// All saved game data, kept in one file by GameDataHandler.
    /// </summary>
    public class GameData
    {
        public PlayerInfoData playerInfoData;
        public ClassicModeData classicModeData;
        public CubeModeData cubeModeData;
        public CashData cashData;
        public WheelActData wheelData;
        public MainTaskData mainTaskData;
        public ShopData shopData;

        /// <summary>
        /// First run: every part with its defaults.
        /// </summary>
        public void InitWithEmptyData()
        {
            playerInfoData = new PlayerInfoData();
            classicModeData = new ClassicModeData();
            cubeModeData = new CubeModeData();
            cashData = new CashData();
            wheelData = new WheelActData();
            mainTaskData = new MainTaskData();
            shopData = new ShopData();
            // Wired before the defaults are set, so any change the default setters report reaches
            // the recorder.
            SetDirtyRecorder();
            playerInfoData.SetDefaultValue();
            classicModeData.SetDefaultValue();
            cubeModeData.SetDefaultData();
            cashData.InitWithEmptyData();
            wheelData.InitWithEmptyData();
            shopData.SetDefaultValue();
        }

        public void OnDataLoadFinished()
        {
            SetDirtyRecorder();
            playerInfoData.OnDataLoadFinish();
            wheelData.OnDataLoadFinished();
        }

        private void SetDirtyRecorder()
        {
            // A part added to GameData must also be added here, or its changes never mark the file
            // dirty.
            DataDirtyHandler[] parts = { playerInfoData, classicModeData, cubeModeData, cashData, wheelData, mainTaskData, shopData };
            foreach (var part in parts)
            {
                part.SetDirtyRecorder(GameDataHandler.s_DataDirtyRecorder);
            }
        }
    }
}
