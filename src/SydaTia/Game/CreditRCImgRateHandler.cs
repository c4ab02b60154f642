using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Tile theme of a new player, 0 old or 1 new, picked by rate (key "img_rate", e.g. {"0":1,"1":1}).
    /// </summary>
    public class CreditRCImgRateHandler : CreditRCHandler
    {
        private int m_ImgType = 0;

        public CreditRCImgRateHandler() : base("img_rate")
        {
        }

        public int GetImgType()
        {
            return m_ImgType;
        }

        protected override void OnValue(string text)
        {
            m_ImgType = PickByRate(text, m_ImgType);
        }
    }
}
