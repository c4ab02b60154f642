namespace Ixberex
{
    public static class StringHelper
    {
        private static readonly string[] s_Units = { "", "K", "M", "B", "T" };

        /// <summary>
        /// Short form of a number: 950 gives "950", 12345 gives "12.3K", 2500000 gives "2.5M".
        /// </summary>
        public static string MinifyFormat(double value)
        {
            int unit = 0;
            while (System.Math.Abs(value) >= 1000 && unit < s_Units.Length - 1)
            {
                value /= 1000;
                unit++;
            }
            return unit == 0 ? ((long)value).ToString() : value.ToString("0.#") + s_Units[unit];
        }
    }
}
