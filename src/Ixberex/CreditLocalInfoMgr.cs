namespace Ixberex
{
    /// <summary>
    /// Holder of this device's login info; the info itself lives in CreditLocalData.
    /// </summary>
    public class CreditLocalInfoMgr
    {
    }
}
