using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Bonus items collected between two red packet panels (key "pop_red", a number).
    /// </summary>
    public class CreditRCPopRedHandler : CreditRCHandler
    {
        public int popTimes = 3;

        public CreditRCPopRedHandler() : base("pop_red")
        {
        }

        protected override void OnValue(string text)
        {
            popTimes = ParseInt(text, popTimes);
        }
    }
}
