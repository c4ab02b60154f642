namespace Ixberex
{
    /// <summary>
    /// Events of the credit module. Values start at 10000 so they never meet the game's own event ids.
    /// </summary>
    public enum CreditEventID
    {
        OnCreditPtUpdate = 10000,
        OnCreditUserInfoFetched,
        OnCreditUserWechatLogined,
        OnCreditDoSign,
        OnCreditSignChecked,
        OnCreditTaskTrigger,
        OnCreditTaskRewardGet,
        OnCreditTaskRedPoint,
        OnCreditWithdrawProgressed,
        OnCreditWithdrawError,
        OnCreditGetPropClosed,
        OnCreditSettingBack,
        OnDrawComplete,
        OnOfflineBack,
    }
}
