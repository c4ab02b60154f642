namespace Ixberex
{
    /// <summary>
    /// What an OnCreditTaskTrigger asks CreditTaskMgr to check.
    /// </summary>
    public enum CreditTaskType
    {
        CheckSign,
        CheckDrawCount,
    }
}
