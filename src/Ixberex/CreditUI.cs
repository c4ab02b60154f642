namespace Ixberex
{
    /// <summary>
    /// Panel ids of the credit module. Values start at 10000 so they never meet the game's own panel ids.
    /// </summary>
    public enum CreditUI
    {
        CreditTopEntryPanel = 10000,
        CreditMainPanel,
        CreditLoginPanel,
        CreditDrawPanel,
        CreditBreakEggPanel,
        CreditServerConnectPanel,
        CreditInvitationPanel,
        CreditGetInvitationPanel,
        CreditPopPrizePanel,
        CreditCommonPopPanel,
        CreditMixAdDisplayPanel,
        CreditJackpotPanel,
        CreditJackpotPopPanel,
        CreditPrizeAddressPanel,
        CreditWithdrawPanel,
        CreditWithdrawConfirmPanel,
        CreditPopRecordPanel,
        CreditWithdrawCommitPanel,
        CreditTaskPanel,
        CreditSignPanel,
        CreditPrivacyPanel,
        CreditLogoutPanel,
        CreditRankPanel,
        CreditWheelPanel,
        MyInfoPanel,
        GetPropertyPanel,
        GuidePropertyPanel,
    }
}
