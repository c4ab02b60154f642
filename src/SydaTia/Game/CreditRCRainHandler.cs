using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Red-packet rain switch (key "red_rain"): 1 on, 0 off.
    /// </summary>
    public class CreditRCRainHandler : CreditRCHandler
    {
        public int value = 1;

        public CreditRCRainHandler() : base("red_rain")
        {
        }

        protected override void OnValue(string text)
        {
            value = ParseInt(text, value);
        }
    }
}
