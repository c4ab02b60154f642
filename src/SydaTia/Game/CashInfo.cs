namespace SydaTia.Game
{
    /// <summary>
    /// A withdraw chance won on the wheel: id is the option's CashData id, cashValue in cents.
    /// </summary>
    public class CashInfo
    {
        public int id;
        public string missionId;
        public int cashValue;
    }
}
