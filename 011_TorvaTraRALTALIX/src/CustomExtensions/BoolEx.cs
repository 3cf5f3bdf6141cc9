using System;
using System.Globalization;
using System.Linq;

namespace TorvaTra.RALTALIX.CustomExtensions
{
    /// <summary>
    /// <see cref="bool"/> extensions.
    /// </summary>
    public static class BoolEx
    {
        #region "New"

        /// <summary>
        /// Convert bool value to display string.
        /// </summary>
        /// <param name="value">The bool value.</param>
        /// <returns>Title case string.</returns>
        public static string ToDisplayString(this bool value)
        {
            // bool.ToString gives "True" or "False". The first letter is upper-cased and the rest
            // lower-cased in the current culture.
            var str = value.ToString();
            return $"{char.ToUpper(str[0], CultureInfo.CurrentCulture)}{str.Substring(1).ToLower(CultureInfo.CurrentCulture)}";
        }

        /// <summary>
        /// Convert to nullable int from nullable bool.
        /// </summary>
        /// <param name="value">Bool value.</param>
        /// <returns>Nyllable int.</returns>
        /// <remarks>True convert to 1, False convert ot 0, Else null.</remarks>
        public static int? ToNullableInt(this bool? value)
        {
            // Null stays null rather than mapping to 0.
            if (value == null)
            {
                return null;
            }

            return value.Value ? 1 : 0;
        }

        #endregion
    }
}
