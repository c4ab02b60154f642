/*
 * OnSingletonInit runs the whole start-up in a fixed order, and each step relies on the ones
 * before it. Saved data loads first, then all tables together, then panel registration. Task and
 * message setup follow, and the first screens open last.
 */
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The start of the game (AppLoader reads S): saved data, tables, credit module, panels,
    /// tasks, then the home screen with the credit entry. Saves the game data when the app loses
    /// focus or quits.
    /// </summary>
    public class ApplicationMgr : TMonoSingleton<ApplicationMgr>
    {
        private const string GAME_PANELS = "GamePanels/";
        private const string WITHDRAW_PANEL = "CreditPanels_Common/CreditWithdrawPanel/CreditWithdrawPanel";

        public override void OnSingletonInit()
        {
            // Must run first, since it also loads CreditLocalData, which the credit and bonus code
            // read.
            TSingleton<GameDataMgr>.S.Init();

            TDTableMetaData[] gameTables =
            {
                TDConstTable.metaData, TDRewardTable.metaData, TDWheelTable.metaData, TDWheelTaskTable.metaData,
                TDDrawItemTable.metaData, TDCubesTable.metaData, TDClassicModeLevelTable.metaData, TDMainTaskTable.metaData,
            };
            // The game's table list goes through CreditMgr.CombineMetaData and is loaded in one
            // call; OnTableLoaded runs only after that.
            TableLoader.LoadTables(TMonoSingleton<CreditMgr>.S.CombineMetaData(gameTables));
            TMonoSingleton<CreditMgr>.S.OnTableLoaded();

            TMonoSingleton<CreditMgr>.S.InitInfo();
            // Both registrations must come before CreditMgr.Init and the first OpenPanel, as UIMgr
            // only finds panels already in UIDataTable.
            TMonoSingleton<CreditMgr>.S.RegisterPanels();
            RegisterPanels();
            TMonoSingleton<CreditMgr>.S.Init();

            TSingleton<MainTaskMgr>.S.Init();
            TMonoSingleton<UIMessageController>.S.Init();
            TMonoSingleton<CreditMgr>.S.RegisterNotificate(12, 20);

            // The home screen opens only after every panel is registered.
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.MainGamePanel);
            TMonoSingleton<CreditMgr>.S.ShowEntryUI();
        }

        private void RegisterPanels()
        {
            UIDataTable.AddPanelData(UIID.MainGamePanel, null, GAME_PANELS + "MainGamePanel");
            UIDataTable.AddPanelData(UIID.ClassicModeGamePanel, null, GAME_PANELS + "ClassicModeGamePanel");
            UIDataTable.AddPanelData(UIID.ClassicModeTutorialPanel, null, GAME_PANELS + "ClassicModeTutorialPanel");
            UIDataTable.AddPanelData(UIID.Pause, null, GAME_PANELS + "PausePanel");
            UIDataTable.AddPanelData(UIID.GetRedPackPanel, null, GAME_PANELS + "GetRedPackPanel");
            UIDataTable.AddPanelData(UIID.RedPacRainPanel, null, GAME_PANELS + "RedPacRainPanel");
            UIDataTable.AddPanelData(UIID.RedRainOverPanel, null, GAME_PANELS + "RedRainOverPanel");
            UIDataTable.AddPanelData(UIID.NoMorePropCover, null, GAME_PANELS + "NoMorePropCover");
            UIDataTable.AddPanelData(UIID.GuideMaskPanel, null, GAME_PANELS + "GuideMaskPanel");
            UIDataTable.AddPanelData(UIID.UIClipPanel, null, GAME_PANELS + "UIClipPanel");
            UIDataTable.AddPanelData(UIID.CreditSettingPanel, null, GAME_PANELS + "SettingPanel");
            UIDataTable.AddPanelData(UIID.CashMgrPanel, null, GAME_PANELS + "LittleCashPanel");
            UIDataTable.AddPanelData(UIID.LittleCashCommitPanel, null, GAME_PANELS + "LittleCashCommitPanel");
            UIDataTable.AddPanelData(UIID.WithdrawPanel, null, WITHDRAW_PANEL);
            // Both ids share one prefab, yet UIMgr keeps instances by id, so each gets its own
            // copy.
            UIDataTable.AddPanelData(UIID.GiftBoard, null, WITHDRAW_PANEL);
        }

        private void OnApplicationFocus(bool focus)
        {
            // Saving on focus loss as well covers an app in the background being ended without
            // OnApplicationQuit.
            if (!focus)
            {
                TSingleton<GameDataMgr>.S.Save();
            }
        }

        private void OnApplicationQuit()
        {
            TSingleton<GameDataMgr>.S.Save();
        }
    }
}
