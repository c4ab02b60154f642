namespace SydaTia.Game
{
    /// <summary>
    /// Game panel ids; ApplicationMgr registers each with its prefab.
    /// </summary>
    public enum UIID
    {
        MainGamePanel = 1,
        ClassicModeGamePanel,
        ClassicModeTutorialPanel,
        Pause,
        GetRedPackPanel,
        RedPacRainPanel,
        RedRainOverPanel,
        NoMorePropCover,
        GuideMaskPanel,
        UIClipPanel,
        CreditSettingPanel,
        CashMgrPanel,
        LittleCashCommitPanel,
        WithdrawPanel,
        GiftBoard,
    }
}
