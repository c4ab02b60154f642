using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Board width of a new player, picked by rate (key "row_rate", e.g. {"10":1,"11":1}).
    /// </summary>
    public class CreditRCRowRateHandler : CreditRCHandler
    {
        private int m_RowCount = 11;

        public CreditRCRowRateHandler() : base("row_rate")
        {
        }

        public int GetRowCount()
        {
            return m_RowCount;
        }

        protected override void OnValue(string text)
        {
            m_RowCount = PickByRate(text, m_RowCount);
        }
    }
}
