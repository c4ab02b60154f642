/*
 * Parses a delimited string of numbers into a list of ints.
 */
using System.Collections.Generic;

namespace Ixberex
{
    public static class Helper
    {
        /// <summary>
        /// "3|5|8" with "|" gives [3, 5, 8]; empty parts are skipped.
        /// </summary>
        public static List<int> String2ListInt(string str, string separator)
        {
            List<int> result = new List<int>();
            // The whole separator string is the delimiter, not each of its characters.
            string[] parts = str.Split(separator);
            for (int i = 0; i < parts.Length; i++)
            {
                // Whitespace-only parts are skipped too: "3||5| " gives [3, 5].
                if (parts[i].Trim().Length > 0)
                {
                    // A non-numeric part makes int.Parse throw, so the whole call fails.
                    result.Add(int.Parse(parts[i]));
                }
            }
            return result;
        }
    }
}
