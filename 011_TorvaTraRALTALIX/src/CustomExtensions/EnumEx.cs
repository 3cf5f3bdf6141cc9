using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaTra.RALTALIX.CustomExtensions
{
    /// <summary>
    /// <see cref="Enum"/> extensions.
    /// </summary>
    public static class EnumEx
    {
        #region "New"

        /// <summary>
        /// Get combined string list from value.
        /// </summary>
        /// <typeparam name="T">Generic type.</typeparam>
        /// <param name="value">Value.</param>
        /// <returns>The string list combined by the value.</returns>
        public static List<string> ToStringList<T>(this T value) where T : struct
        {
            var strings = new List<string>();

            // A struct that is not an enum gives an empty list.
            if (typeof(T).BaseType != typeof(Enum))
            {
                return strings;
            }

            // Lists every member whose bits are all set in the value, and always lists a member
            // equal to 0. Example: with A=1, B=2, C=4, the value 3 gives A and B.
            var inputValue = Convert.ToInt64(value);

            foreach (var enumValue in Enum.GetValues(typeof(T)))
            {
                long intValue = Convert.ToInt64(enumValue);
                if ((intValue & inputValue) == intValue)
                {
                    strings.Add(enumValue.ToString());
                }
            }

            return strings;
        }

        #endregion
    }
}
