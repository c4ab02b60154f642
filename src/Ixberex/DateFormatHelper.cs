/*
 * Turns a count of seconds into a clock-style string for display.
 */
namespace Ixberex
{
    public static class DateFormatHelper
    {
        /// <summary>
        /// Seconds as "mm:ss" (125 gives "02:05"), or "hh:mm:ss" with showHour.
        /// </summary>
        public static string FormatTime(int seconds, bool showHour)
        {
            // Negative input is clamped, so it shows as all zeros rather than with minus signs.
            if (seconds < 0)
            {
                seconds = 0;
            }
            if (showHour)
            {
                // Hours are not wrapped at 24: 3725 gives "01:02:05", and 90000 gives "25:00:00".
                return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
            }
            // Without hours, minutes are not wrapped either: 3725 gives "62:05".
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }
    }
}
