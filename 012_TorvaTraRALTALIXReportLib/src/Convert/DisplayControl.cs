/*
 * Turns boolean-like setting strings into display text for a report: Japanese enabled/disabled
 * labels, filled or hollow check box and radio button glyphs, ON/OFF, or a real bool. Most
 * converters accept text that bool.TryParse reads and the integers 1 and 0, and pass other text
 * through unchanged. They differ on null or empty input. ConvertToJPEnabled only supplies fixed
 * labels to ConvertToEnabled, and every glyph and label comes from the private constants.
 */
namespace TorvaTra.RALTALIXReportLib.Convert
{
    using System;

    /// <summary>
    /// Class DisplayControl
    /// </summary>
    public static class DisplayControl
    {
        /// <summary>
        /// Converts to jp enabled.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string ConvertToJPEnabled(string value)
        {
            return ConvertToEnabled(value, JPEnabled, JPDisabled);
        }

        /// <summary>
        /// Converts to enabled.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="enabled">The enabled.</param>
        /// <param name="disabled">The disabled.</param>
        /// <returns>System.String.</returns>
        public static string ConvertToEnabled(string value, string enabled, string disabled)
        {
            // Null or empty input is returned as it is, so null stays null instead of becoming the
            // disabled label.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // bool.TryParse ignores case and surrounding whitespace, so "TRUE" and " false" both
            // match here.
            if (bool.TryParse(value, out bool b))
            {
                return b ? enabled : disabled;
            }

            // Only 1 and 0 map to labels; any other integer such as "2" is returned unchanged, and
            // non-numeric text falls through to the final return.
            if (int.TryParse(value, out int i))
            {
                return i switch
                {
                    1 => enabled,
                    0 => disabled,
                    _ => value,
                };
            }

            return value;
        }

        /// <summary>
        /// Converts to bool.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static bool ConvertToBool(string value)
        {
            // Unlike the string converters, null or empty counts as false.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            if (bool.TryParse(value, out bool b))
            {
                return b;
            }

            // Any integer other than 1 and any unparseable text gives false, e.g. "2" and "abc".
            return int.TryParse(value, out int i) && i == 1;
        }

        /// <summary>
        /// Converts to cb.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string ConvertToCB(string value)
        {
            // A missing value is shown as an unchecked box rather than passed through.
            if (string.IsNullOrEmpty(value))
            {
                return CBFalse;
            }

            if (bool.TryParse(value, out bool b))
            {
                return b ? CBTrue : CBFalse;
            }

            if (int.TryParse(value, out int i))
            {
                return i switch
                {
                    1 => CBTrue,
                    0 => CBFalse,
                    _ => value,
                };
            }

            return value;
        }

        /// <summary>
        /// Converts to rb.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="select">The select.</param>
        /// <returns>System.String.</returns>
        public static string ConvertToRB(string value, string select)
        {
            // Both null or both empty counts as selected, but a mixed pair (null and "") does not,
            // and falls to the next line.
            if ((value == null && select == null) || (value == string.Empty && select == string.Empty))
            {
                return RBTrue;
            }

            // Case-insensitive match, so value "Auto" with select "auto" gives the filled glyph;
            // if either side alone is null or empty the result is the hollow glyph.
            return string.IsNullOrEmpty(value) || string.IsNullOrEmpty(select) || string.Compare(value, select, StringComparison.OrdinalIgnoreCase) != 0 ? RBFalse : RBTrue;
        }

        /// <summary>
        /// Converts to switch.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        public static string ConvertToSwitch(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Trimmed first because the next comparisons are exact, so " 1 " becomes ON; unmatched
            // text comes back trimmed, and whitespace-only input comes back as "".
            value = value.Trim();

            if (value == "0")
            {
                return SwitchOff;
            }
            else if (value == "1")
            {
                return SwitchOn;
            }

            // Text that is neither 0/1 nor bool text is returned as the trimmed value.
            if (!bool.TryParse(value, out bool b))
            {
                return value;
            }

            if (b)
            {
                return SwitchOn;
            }
            else
            {
                return SwitchOff;
            }
        }

        #region private

        /// <summary>
        /// Paired true/false glyphs used by ConvertToCB and ConvertToRB.
        /// </summary>
        private const string CBTrue = "■";

        private const string CBFalse = "□";

        private const string RBTrue = "●";

        private const string RBFalse = "〇";

        private const string JPEnabled = "有効";

        private const string JPDisabled = "無効";

        private const string SwitchOn = "ON";

        private const string SwitchOff = "OFF";

        #endregion
    }
}
