/*
 * Values are numbered in order from 1, so OnAddDiamondNum is 2 and OnWheelTaskUpdate is 23.
 * Inserting a member shifts the value of every member after it.
 */
namespace SydaTia.Game
{
    /// <summary>
    /// Game events sent through EventSystem.
    /// </summary>
    public enum EventID
    {
        /// <summary>
        /// Starting at 1 leaves 0 as no event.
        /// </summary>
        OnAddCoinNum = 1,
        OnAddDiamondNum,
        OnAddDrawTimes,
        OnAddRedPackPower,
        OnAddScore,
        OnBonusItemClicked,
        OnChangePropItemTapped,
        OnChangeToolCountChange,
        OnClassicModeGameRestart,
        OnClassicModeLevelFinish,
        OnClassicModeNextLevel,
        OnClassicModeRefreshPropCount,
        OnHammerToolCountChange,
        OnRainGameEnd,
        OnRainGameStart,
        OnRainItemClick,
        OnShowCheerSpine,
        OnSpawnScoreItem,
        OnStarItemClick,
        OnStartClassicModeClearGuide,
        OnStartClassicModeGameRedpackGuide,
        OnWheelTaskTimeChange,
        OnWheelTaskUpdate,
    }
}
