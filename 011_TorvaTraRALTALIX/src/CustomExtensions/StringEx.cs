using System;

namespace TorvaTra.RALTALIX.CustomExtensions
{
    /// <summary>
    /// <see cref="string"/> extensions.
    /// </summary>
    public static class StringEx
    {
        #region "New"

        /// <summary>
        /// Compare strings. If comparing two null strings, returns true.
        /// </summary>
        /// <param name="value">The string.</param>
        /// <param name="compare">The compare string.</param>
        /// <returns>if the string is matching to the value 'true' otherwise 'false'.</returns>
        public static bool CompareEquals(this string value, string compare)
        {
            // Two nulls are equal, and a single null never matches. Otherwise the match is ordinal
            // and ignores case, so "DIV" equals "div".
            if (value == null && compare == null)
            {
                return true;
            }

            if (value == null || compare == null)
            {
                return false;
            }
            return string.Compare(value, compare, StringComparison.OrdinalIgnoreCase) == 0;
        }

        #endregion
    }
}
