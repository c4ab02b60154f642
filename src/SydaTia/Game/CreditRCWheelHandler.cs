using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Points (hundredths) above which the lucky wheel button shows (key "wheel", a number).
    /// </summary>
    public class CreditRCWheelHandler : CreditRCHandler
    {
        public int value = 0;

        public CreditRCWheelHandler() : base("wheel")
        {
        }

        protected override void OnValue(string text)
        {
            value = ParseInt(text, value);
        }
    }
}
