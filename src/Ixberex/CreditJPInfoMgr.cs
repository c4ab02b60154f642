namespace Ixberex
{
    /// <summary>
    /// Holder of the account balance info; the balance itself lives in CreditLocalData.strPt.
    /// </summary>
    public class CreditJPInfoMgr
    {
    }
}
