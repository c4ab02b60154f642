namespace Ixberex
{
    /// <summary>
    /// What a panel did with the back key.
    /// </summary>
    public enum BackKeyCodeResult
    {
        NONE,
        PROCESS_AND_BLOCK,
    }
}
