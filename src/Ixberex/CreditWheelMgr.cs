namespace Ixberex
{
    /// <summary>
    /// Credit side of the lucky wheel; the wheel's state lives in the game's PlayerInfoData.
    /// </summary>
    public class CreditWheelMgr : TSingleton<CreditWheelMgr>
    {
        public void Init()
        {
        }
    }
}
