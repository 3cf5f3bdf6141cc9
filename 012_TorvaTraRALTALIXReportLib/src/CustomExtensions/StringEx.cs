/*
 * Adds two string extension methods. One is an equality test that handles nulls and ignores case
 * using ordinal comparison. The other lower-cases text using the current culture and returns null
 * or empty input unchanged.
 */
using System;
using System.Globalization;

namespace TorvaTra.RALTALIXReportLib.CustomExtensions
{
    /// <summary>
    /// StringEx class
    /// </summary>
    public static class StringEx
    {
        /// <summary>
        /// CompareEquals
        /// </summary>
        /// <param name="value"></param>
        /// <param name="compare"></param>
        /// <returns></returns>
        public static bool CompareEquals(this string value, string compare)
        {
            // Two nulls count as equal, and exactly one null counts as unequal, so string.Compare
            // is only reached with two real strings.
            if (value == null && compare == null)
            {
                return true;
            }

            if (value == null || compare == null)
            {
                return false;
            }

            // OrdinalIgnoreCase compares character codes without culture rules, so "ABC" equals
            // "abc" whatever the thread culture is.
            return string.Compare(value, compare, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// ToLowerCurrentCulture
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToLowerCurrentCulture(this string value)
        {
            // Null or "" is returned as given instead of throwing, so a null input yields null.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.ToLower(CultureInfo.CurrentCulture);
        }
    }
}
